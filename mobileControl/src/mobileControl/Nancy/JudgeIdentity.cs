using Nancy.Security;

namespace mobileControl.Nancy
{
    /// <summary>
    /// A judge signed on to the HTTP server.
    /// </summary>
    public class JudgeIdentity : IUserIdentity
    {
        public JudgeIdentity(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; }
    }
}
