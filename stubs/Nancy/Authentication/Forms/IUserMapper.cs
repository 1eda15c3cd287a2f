// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using Nancy.Security;

namespace Nancy.Authentication.Forms
{
    /// <summary>
    /// Finds the user an identifier was issued for.
    /// </summary>
    public interface IUserMapper
    {
        IUserIdentity GetUserFromIdentifier(Guid identifier, NancyContext context);
    }
}
