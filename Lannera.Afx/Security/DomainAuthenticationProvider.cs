namespace Lannera.Afx.Security
{
   using System.Configuration;
   using System.Net.Configuration;
   using System.Net.Mail;
   using System.Security.Principal;
   using System.Web;
   using System.Web.Security;

   /// <summary>
   /// Signs users in against the Windows domain, which the site reaches through the membership
   /// provider that Web.config names.
   /// </summary>
   public static class DomainAuthenticationProvider
   {
      public static string DefaultUrl
      {
         get { return FormsAuthentication.DefaultUrl; }
      }

      /// <summary>Signs in the Windows identity that the request already carries, if any.</summary>
      public static bool ValidateWindowsUser()
      {
         var identity = HttpContext.Current.User == null ? null : HttpContext.Current.User.Identity as WindowsIdentity;
         if (identity == null || !identity.IsAuthenticated)
         {
            return false;
         }

         FormsAuthentication.SetAuthCookie(identity.Name, false);
         return true;
      }

      /// <summary>Asks the domain, and on success sets the forms-authentication cookie.</summary>
      public static bool ValidateUser(string userName, string password, bool persistent)
      {
         if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || !Membership.ValidateUser(userName, password))
         {
            return false;
         }

         FormsAuthentication.SetAuthCookie(userName, persistent);
         return true;
      }

      public static void Signout()
      {
         FormsAuthentication.SignOut();
      }

      /// <summary>Gets the user's password reset question, or null for an unknown user.</summary>
      public static string GetResetQuestion(string userName)
      {
         var user = string.IsNullOrEmpty(userName) ? null : Membership.GetUser(userName);
         return user == null ? null : user.PasswordQuestion;
      }

      /// <summary>On the right answer the domain sets a new password, which is mailed to the user's Email.</summary>
      public static bool ResetPassword(string userName, string question, string answer)
      {
         var user = new UserDatabase().GetUserByNTAccount(userName);
         if (user == null || string.IsNullOrEmpty(user.Email) || question != GetResetQuestion(userName))
         {
            return false;
         }

         string password;
         try
         {
            password = Membership.GetUser(userName).ResetPassword(answer);
         }
         catch (MembershipPasswordException)
         {
            return false;
         }

         // Mono's SmtpClient does not read the mail settings by itself.
         var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
         using (var client = new SmtpClient(smtp.Network.Host ?? "localhost") { DeliveryMethod = smtp.DeliveryMethod, PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation })
         {
            client.Send(new MailMessage(smtp.From, user.Email, "Your new password", "Your password has been reset. Your new password is: " + password));
         }

         return true;
      }
   }
}
