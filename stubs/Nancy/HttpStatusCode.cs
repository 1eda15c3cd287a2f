// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy
{
    /// <summary>
    /// HTTP status codes a route handler may return.
    /// </summary>
    public enum HttpStatusCode
    {
        OK = 200,
        NotFound = 404,
        InternalServerError = 500
    }
}
