// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.IO;
using System.Text;

namespace Nancy
{
    /// <summary>
    /// The answer to a request: status, content type and a writer of the body.
    /// </summary>
    public class Response
    {
        public Response()
        {
            StatusCode = HttpStatusCode.OK;
            ContentType = "text/html";
        }

        public HttpStatusCode StatusCode { get; set; }

        public string ContentType { get; set; }

        public Action<Stream> Contents { get; set; }

        /// <summary>
        /// Turns what a route handler returned into a response: a Response as it is, a status code
        /// with no body, anything else as its text.
        /// </summary>
        internal static Response FromResult(object result)
        {
            if (result is Response response)
            {
                return response;
            }

            if (result is HttpStatusCode statusCode)
            {
                return new Response { StatusCode = statusCode };
            }

            var body = Encoding.UTF8.GetBytes(Convert.ToString(result));
            return new Response { Contents = s => s.Write(body, 0, body.Length) };
        }
    }
}
