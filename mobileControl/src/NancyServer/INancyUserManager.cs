/*
 * Turns a user and password into a Guid, and a Guid into an identity.
 */
using System;
using Nancy.Security;

namespace NancyServer
{
    public interface INancyUserManager
    {
        Guid ValidateUser(string user, string password);
        IUserIdentity GetUserIdentity(Guid guid);
    }
}
