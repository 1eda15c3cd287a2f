/*
 * Configures the Nancy application. It publishes the given user manager in the global TinyIoC
 * container and serves the content and scripts folders as static files. It also enables forms
 * authentication with a user mapper and logs every request to the console.
 */
using Nancy;
using Nancy.Authentication.Forms;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.TinyIoc;
using NancyServer;
using NancyServer.Authentification;
using System;

namespace mobileControl.Nancy
{
    public class ApplicationBootstrapper : DefaultNancyBootstrapper
    {
        public ApplicationBootstrapper(INancyUserManager userManager)
        {
            TinyIoCContainer.Current.Register<INancyUserManager>(userManager);
        }

        protected override void ConfigureConventions(NancyConventions nancyConventions)
        {
            base.ConfigureConventions(nancyConventions);
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("content"));
            nancyConventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("scripts"));
        }

        protected override void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
            // Create a forms authentication configuration
            container.Register<IUserMapper>(new ScrutinusUserMapper());

            base.ApplicationStartup(container, pipelines);

            var formsAuthConfiguration = 
                new FormsAuthenticationConfiguration()
                {
                    RedirectUrl = "~/Login/login",
                    UserMapper = container.Resolve<IUserMapper>(),
                };

            // Enable the authentication scheme
            FormsAuthentication.Enable(pipelines, formsAuthConfiguration);
            // Returning null lets the request go on to normal routing; returning a response here
            // would end it. Each log line shows the time, the client address and the path.
            pipelines.BeforeRequest += ctx =>
                {
                    Console.WriteLine("[{0}] {1}: {2}", DateTime.Now.ToShortTimeString(), ctx.Request.UserHostAddress, ctx.Request.Path);
                    return null;
                };
        }
    }
}
