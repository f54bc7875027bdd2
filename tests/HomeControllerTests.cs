/*
 * Drives sign-in, sign-out and password reset through HomeController against an accounts file
 * written before each test. The file holds one account, admin, with the password secret, the reset
 * question and the answer Afx. The reset test reads the mailed new password from the files in
 * /tmp/afx-tests-mail and signs in with it.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.IO;
   using System.Linq;
   using System.Web;
   using System.Web.Mvc;
   using System.Web.Security;
   using Lannera.Afx.Admin.Web.Controllers.Home;
   using Xunit;
   using static Setup;

   public class HomeControllerTests
   {
      private const string Question = "Which framework?";
      private readonly HomeController home = new HomeController();

      public HomeControllerTests()
      {
         // The line follows the tab-separated layout of name, password, question and answer. xUnit
         // builds a new instance for each test, so the file is rewritten every time and a reset
         // password does not carry over to the next test.
         File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt"), "admin\tsecret\t" + Question + "\tAfx\n");
         Setup.Context();
      }

      [Theory]
      [InlineData("secret", true)]
      [InlineData("wrong", false)]
      [InlineData("", false)]
      public void SignInUserSignsInOnlyWithTheRightPassword(string password, bool success)
      {
         Assert.Equal(success, Member(this.home.SignInUser("admin", password), "Success"));
         // The forms cookie must be set exactly when sign-in succeeds.
         Assert.Equal(success, HttpContext.Current.Response.Cookies.AllKeys.Contains(FormsAuthentication.FormsCookieName));
      }

      [Fact]
      public void SignOutEndsTheSession()
      {
         this.home.SignInUser("admin", "secret");
         var result = (RedirectToRouteResult)this.home.SignOut();
         Assert.Equal("Default", result.RouteValues["action"]);
         var cookie = HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName];
         Assert.Empty(cookie.Value);
         Assert.True(cookie.Expires < DateTime.Now);
      }

      [Fact]
      public void ForgotPasswordMailsANewPasswordThatSignsIn()
      {
         var mail = Directory.CreateDirectory("/tmp/afx-tests-mail");
         Array.ForEach(mail.GetFiles(), f => f.Delete());
         Assert.False((bool)Member(this.home.GetResetQuestion("nobody"), "Success"));
         var question = (string)Member(this.home.GetResetQuestion("admin"), "Question");
         Assert.Equal(Question, question);
         Assert.False((bool)Member(this.home.ResetPassword("admin", question, "wrong"), "Success"));
         // The answer afx differs in case from Afx in the file, so the reset is expected to
         // compare answers without regard to case.
         Assert.True((bool)Member(this.home.ResetPassword("admin", question, "afx"), "Success"));
         // The new password is taken as the last space-separated word of the mail.
         var password = File.ReadAllText(mail.GetFiles().Single().FullName).Split(' ').Last().Trim();
         Assert.False((bool)Member(this.home.SignInUser("admin", "secret"), "Success"));
         Assert.True((bool)Member(this.home.SignInUser("admin", password), "Success"));
      }
   }
}
