/*
 * Handles sign-in for the admin site through DomainAuthenticationProvider. Login first tries the
 * Windows identity and sends the user to Default, or to the SignIn form if that fails. The form
 * pages post to the JSON endpoints, which check a user name and password or run the reset-question
 * flow. Default is the only action that requires an authenticated user.
 */
namespace Lannera.Afx.Admin.Web.Controllers.Home
{
    using global::System.Web.Mvc;
    using global::System.Web.UI;

    using Lannera.Afx.Security;

    public class HomeController : Controller
    {
        /// <summary>
        /// Output caching is turned off so every request re-runs the Windows check instead of
        /// replaying a cached redirect.
        /// </summary>
        [OutputCache(Location = OutputCacheLocation.None)]
        public ActionResult Login()
        {
            var windowsUserAuthenticated = DomainAuthenticationProvider.ValidateWindowsUser();
            return this.RedirectToAction(windowsUserAuthenticated ? "Default" : "SignIn");
        }

        [OutputCache(Location = OutputCacheLocation.None)]
        public ActionResult SignIn()
        {
            return this.View();
        }

        [OutputCache(Location = OutputCacheLocation.None)]
        public ActionResult SignOut()
        {
            DomainAuthenticationProvider.Signout();
            return this.RedirectToAction("Default");
        }

        [HttpPost]
        public JsonResult SignInUser(string userName, string password)
        {
            // The result goes back together with the provider's DefaultUrl, so the page itself
            // decides where to navigate after a successful sign-in.
            var success = DomainAuthenticationProvider.ValidateUser(userName, password, false);

            return
                this.Json(
                    new { Success = success, DefaultUrl = DomainAuthenticationProvider.DefaultUrl, IsReset = false });
        }

        [Authorize]
        public ActionResult Default()
        {
            return this.View();
        }

        [OutputCache(Location = OutputCacheLocation.None)]
        public ActionResult ForgotPassword()
        {
            return this.View();
        }

        [HttpPost]
        public JsonResult GetResetQuestion(string userName)
        {
            var resetQuestion = DomainAuthenticationProvider.GetResetQuestion(userName);
            // Success is derived from the question text, so a null or empty result tells the page
            // there is no question to show for that user name.
            return this.Json(new { Success = !string.IsNullOrEmpty(resetQuestion), Question = resetQuestion });
        }

        [HttpPost]
        public JsonResult ResetPassword(string userName, string question, string answer)
        {
            var success = DomainAuthenticationProvider.ResetPassword(userName, question, answer);
            return this.Json(new { Success = success });
        }
    }
}
