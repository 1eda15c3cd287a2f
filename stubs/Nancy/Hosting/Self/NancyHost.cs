// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace Nancy.Hosting.Self
{
    /// <summary>
    /// Serves the bootstrapper's application on HttpListener at the base addresses.
    /// </summary>
    public class NancyHost
    {
        private readonly DefaultNancyBootstrapper bootstrapper;
        private readonly HostConfiguration configuration;
        private readonly Uri[] baseUris;
        private HttpListener listener;

        public NancyHost(DefaultNancyBootstrapper bootstrapper, HostConfiguration configuration, params Uri[] baseUris)
        {
            this.bootstrapper = bootstrapper;
            this.configuration = configuration;
            this.baseUris = baseUris;
        }

        public void Start()
        {
            bootstrapper.Initialise();
            listener = new HttpListener();
            foreach (var uri in baseUris)
            {
                var host = configuration.RewriteLocalhost && uri.Host == "localhost" ? "+" : uri.Host;
                listener.Prefixes.Add($"{uri.Scheme}://{host}:{uri.Port}/");
            }

            // This stub never reserves URLs. A refused prefix makes Start throw, whereas Nancy,
            // when CreateAutomatically is set, tries to reserve the addresses with netsh and
            // starts again.
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            try
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }
            catch (HttpListenerException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
                // The listener was closed.
            }
        }

        private void Answer(HttpListenerContext httpContext)
        {
            var query = new DynamicDictionary();
            foreach (var key in httpContext.Request.QueryString.AllKeys.Where(k => k != null))
            {
                query[key] = httpContext.Request.QueryString[key];
            }

            var cookies = new Dictionary<string, string>();
            foreach (Cookie cookie in httpContext.Request.Cookies)
            {
                cookies[cookie.Name] = cookie.Value;
            }

            var request = new Request(httpContext.Request.HttpMethod, httpContext.Request.Url.AbsolutePath, query,
                                      httpContext.Request.RemoteEndPoint.Address.ToString(), cookies);

            Response response;
            try
            {
                response = bootstrapper.Handle(new NancyContext { Request = request });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                response = new Response { StatusCode = HttpStatusCode.InternalServerError };
            }

            // The body is buffered whole even when chunked encoding is allowed. Nancy writes it
            // straight to the output stream in that case.
            var body = new MemoryStream();
            response.Contents?.Invoke(body);
            httpContext.Response.StatusCode = (int)response.StatusCode;
            httpContext.Response.ContentType = response.ContentType;
            httpContext.Response.SendChunked = configuration.AllowChunkedEncoding;
            if (!configuration.AllowChunkedEncoding)
            {
                httpContext.Response.ContentLength64 = body.Length;
            }

            body.WriteTo(httpContext.Response.OutputStream);
            httpContext.Response.Close();
        }
    }
}
