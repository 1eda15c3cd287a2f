// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy.Security
{
    public interface IUserIdentity
    {
        string UserName { get; }
    }
}
