// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy
{
    /// <summary>
    /// Base of the program's modules: a module adds its routes to Get in its constructor. A new
    /// instance answers each request.
    /// </summary>
    public abstract class NancyModule
    {
        protected NancyModule()
        {
            Get = new RouteBuilder();
        }

        public RouteBuilder Get { get; }

        public Request Request { get; internal set; }
    }
}
