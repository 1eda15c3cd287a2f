// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.IO;
using System.Web;

namespace Nancy.Conventions
{
    public static class StaticContentConventionBuilder
    {
        /// <summary>
        /// Serves the files below the named folder of the program's folder at the path of the same
        /// name, as in "/content/site.css".
        /// </summary>
        public static Func<NancyContext, string, Response> AddDirectory(string requestedPath)
        {
            return (context, rootPath) =>
            {
                var prefix = "/" + requestedPath.Trim('/') + "/";
                if (!context.Request.Path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                var file = Path.Combine(rootPath, requestedPath.Trim('/'), Uri.UnescapeDataString(context.Request.Path.Substring(prefix.Length)));
                if (!File.Exists(file))
                {
                    return null;
                }

                return new Response
                {
                    ContentType = MimeMapping.GetMimeMapping(file),
                    Contents = s =>
                    {
                        using (var stream = File.OpenRead(file))
                        {
                            stream.CopyTo(s);
                        }
                    }
                };
            };
        }
    }
}
