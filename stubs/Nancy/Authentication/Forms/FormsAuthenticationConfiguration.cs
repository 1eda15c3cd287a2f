// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy.Authentication.Forms
{
    public class FormsAuthenticationConfiguration
    {
        /// <summary>
        /// Where a login page would be; no module of the program asks for a login.
        /// </summary>
        public string RedirectUrl { get; set; }

        public IUserMapper UserMapper { get; set; }
    }
}
