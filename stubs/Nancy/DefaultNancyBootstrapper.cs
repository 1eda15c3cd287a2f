// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.TinyIoc;

namespace Nancy
{
    /// <summary>
    /// Sets the application up and answers its requests: the before-request steps, then the
    /// static contents, then the routes of the NancyModule classes of the program that derives it.
    /// </summary>
    public class DefaultNancyBootstrapper
    {
        private readonly NancyConventions conventions = new NancyConventions();
        private readonly Pipelines pipelines = new Pipelines();
        private List<Type> moduleTypes;

        protected virtual void ConfigureConventions(NancyConventions nancyConventions)
        {
        }

        protected virtual void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
        }

        internal void Initialise()
        {
            moduleTypes = GetType().Assembly.GetTypes()
                                   .Where(t => typeof(NancyModule).IsAssignableFrom(t) && !t.IsAbstract)
                                   .ToList();
            ConfigureConventions(conventions);
            ApplicationStartup(new TinyIoCContainer(), pipelines);
        }

        internal Response Handle(NancyContext context)
        {
            if (pipelines.BeforeRequest != null)
            {
                foreach (Func<NancyContext, Response> step in pipelines.BeforeRequest.GetInvocationList())
                {
                    var response = step(context);
                    if (response != null)
                    {
                        return response;
                    }
                }
            }

            foreach (var convention in conventions.StaticContentsConventions)
            {
                var response = convention(context, AppDomain.CurrentDomain.BaseDirectory);
                if (response != null)
                {
                    return response;
                }
            }

            if (context.Request.Method == "GET")
            {
                foreach (var type in moduleTypes)
                {
                    var module = (NancyModule)Activator.CreateInstance(type);
                    module.Request = context.Request;
                    if (module.Get.TryInvoke(context.Request.Path, out var result))
                    {
                        return Response.FromResult(result);
                    }
                }
            }

            return new Response { StatusCode = HttpStatusCode.NotFound };
        }
    }
}
