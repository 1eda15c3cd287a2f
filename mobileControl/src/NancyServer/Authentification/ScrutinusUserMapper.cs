/*
 * Resolves a Nancy forms-authentication user identifier to an identity by fetching
 * INancyUserManager from the current TinyIoC container on every call.
 */
using System;
using Nancy;
using Nancy.Authentication.Forms;
using Nancy.Security;
using Nancy.TinyIoc;

namespace NancyServer.Authentification
{
    internal class ScrutinusUserMapper : IUserMapper
    {
        public IUserIdentity GetUserFromIdentifier(Guid identifier, NancyContext context)
        {
            var userManager = (INancyUserManager) TinyIoCContainer.Current.Resolve(typeof (INancyUserManager));
            return userManager.GetUserIdentity(identifier);
        }
    }
}
