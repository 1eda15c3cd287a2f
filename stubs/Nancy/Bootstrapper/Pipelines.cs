// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;

namespace Nancy.Bootstrapper
{
    internal class Pipelines : IPipelines
    {
        public Func<NancyContext, Response> BeforeRequest { get; set; }
    }
}
