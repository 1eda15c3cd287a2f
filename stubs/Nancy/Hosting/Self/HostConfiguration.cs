// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy.Hosting.Self
{
    public class HostConfiguration
    {
        public UrlReservations UrlReservations { get; set; } = new UrlReservations();

        /// <summary>
        /// Listens on every host name where a base address names localhost.
        /// </summary>
        public bool RewriteLocalhost { get; set; } = true;

        /// <summary>
        /// When false, each response is sent whole with its length.
        /// </summary>
        public bool AllowChunkedEncoding { get; set; } = true;
    }
}
