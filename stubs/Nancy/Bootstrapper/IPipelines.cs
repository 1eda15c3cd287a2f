// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;

namespace Nancy.Bootstrapper
{
    /// <summary>
    /// Steps run before each request; the first to return a Response ends the request with it.
    /// </summary>
    public interface IPipelines
    {
        Func<NancyContext, Response> BeforeRequest { get; set; }
    }
}
