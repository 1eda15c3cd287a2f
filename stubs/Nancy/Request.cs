// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System.Collections.Generic;

namespace Nancy
{
    /// <summary>
    /// An incoming request.
    /// </summary>
    public class Request
    {
        public Request(string method, string path, DynamicDictionary query, string userHostAddress, IDictionary<string, string> cookies)
        {
            Method = method;
            Path = path;
            Query = query;
            UserHostAddress = userHostAddress;
            Cookies = cookies;
        }

        public string Method { get; }

        public string Path { get; }

        public dynamic Query { get; }

        public string UserHostAddress { get; }

        public IDictionary<string, string> Cookies { get; }
    }
}
