// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using Nancy.Bootstrapper;

namespace Nancy.Authentication.Forms
{
    public static class FormsAuthentication
    {
        /// <summary>
        /// Cookie that carries the identifier a user was issued.
        /// </summary>
        public const string CookieName = "formsauth";

        /// <summary>
        /// Gives each request that carries the cookie the user its identifier maps to.
        /// </summary>
        public static void Enable(IPipelines pipelines, FormsAuthenticationConfiguration configuration)
        {
            pipelines.BeforeRequest += context =>
            {
                if (context.Request.Cookies.TryGetValue(CookieName, out var value) && Guid.TryParse(value, out var identifier))
                {
                    context.CurrentUser = configuration.UserMapper.GetUserFromIdentifier(identifier, context);
                }

                return null;
            };
        }
    }
}
