// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;

namespace Nancy.Conventions
{
    public class NancyConventions
    {
        /// <summary>
        /// Each convention gets the request and the program's folder and answers with a file's
        /// response, or null when the request is not its own.
        /// </summary>
        public IList<Func<NancyContext, string, Response>> StaticContentsConventions { get; } = new List<Func<NancyContext, string, Response>>();
    }
}
