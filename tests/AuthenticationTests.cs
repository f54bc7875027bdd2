namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.IO;
   using System.Linq;
   using System.Web.Security;
   using Lannera.Afx.Security;
   using Xunit;

   public class AuthenticationTests
   {
      private const string Question = "Which framework?";
      private static readonly string Accounts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");

      public AuthenticationTests()
      {
         File.WriteAllText(Accounts, "admin\tsecret\t" + Question + "\tAfx\n");
         Setup.Context();
      }

      [Theory]
      [InlineData("secret", true)]
      [InlineData("wrong", false)]
      public void ValidateUserSignsInOnlyWithRightPassword(string password, bool valid)
      {
         Assert.Equal(valid, DomainAuthenticationProvider.ValidateUser("admin", password, false));
         Assert.Equal(valid, System.Web.HttpContext.Current.Response.Cookies.AllKeys.Contains(FormsAuthentication.FormsCookieName));
      }

      [Theory]
      [InlineData("admin", Question)]
      [InlineData("nobody", null)]
      public void GetResetQuestionGivesTheUsersQuestion(string name, string question)
      {
         Assert.Equal(question, DomainAuthenticationProvider.GetResetQuestion(name));
      }

      [Fact]
      public void ResetPasswordOnRightAnswerSetsAndMailsNewPassword()
      {
         var mail = Directory.CreateDirectory("/tmp/afx-tests-mail");
         Assert.False(DomainAuthenticationProvider.ResetPassword("admin", Question, "wrong"));
         Assert.True(DomainAuthenticationProvider.ResetPassword("admin", Question, "afx"));
         var password = File.ReadAllText(Accounts).Split('\t')[1];
         Assert.NotEqual("secret", password);
         Assert.True(DomainAuthenticationProvider.ValidateUser("admin", password, false));
         Assert.Contains(mail.GetFiles(), f => File.ReadAllText(f.FullName).Contains(password));
      }
   }
}
