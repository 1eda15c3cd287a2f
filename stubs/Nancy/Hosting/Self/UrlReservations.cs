// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy.Hosting.Self
{
    public class UrlReservations
    {
        /// <summary>
        /// Kept for the caller; reserving URLs for a non-administrator is left to Windows' netsh,
        /// which this stand-in does not run.
        /// </summary>
        public bool CreateAutomatically { get; set; }
    }
}
