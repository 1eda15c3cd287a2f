// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using Nancy.Security;

namespace Nancy
{
    /// <summary>
    /// One request on its way through the pipelines and the modules.
    /// </summary>
    public class NancyContext
    {
        public Request Request { get; set; }

        /// <summary>
        /// The user forms authentication found for the request, or null.
        /// </summary>
        public IUserIdentity CurrentUser { get; set; }
    }
}
