// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;

namespace Nancy
{
    /// <summary>
    /// The routes of one method: a pattern such as "/GetData/{Pin}" and its handler, which gets
    /// the captured segments as a dynamic object.
    /// </summary>
    public class RouteBuilder
    {
        private readonly List<KeyValuePair<string, Func<dynamic, dynamic>>> routes = new List<KeyValuePair<string, Func<dynamic, dynamic>>>();

        public Func<dynamic, dynamic> this[string path]
        {
            set { routes.Add(new KeyValuePair<string, Func<dynamic, dynamic>>(path, value)); }
        }

        /// <summary>
        /// Runs the handler of the first route that matches the path; false when none does.
        /// </summary>
        internal bool TryInvoke(string path, out object result)
        {
            var segments = path.Trim('/').Split('/');
            foreach (var route in routes)
            {
                var pattern = route.Key.Trim('/').Split('/');
                if (pattern.Length != segments.Length)
                {
                    continue;
                }

                var parameters = new DynamicDictionary();
                var matches = true;
                for (var i = 0; i < pattern.Length && matches; i++)
                {
                    if (pattern[i].StartsWith("{") && pattern[i].EndsWith("}"))
                    {
                        parameters[pattern[i].Substring(1, pattern[i].Length - 2)] = Uri.UnescapeDataString(segments[i]);
                    }
                    else
                    {
                        matches = string.Equals(pattern[i], segments[i], StringComparison.OrdinalIgnoreCase);
                    }
                }

                if (matches)
                {
                    result = route.Value(parameters);
                    return true;
                }
            }

            result = null;
            return false;
        }
    }
}
