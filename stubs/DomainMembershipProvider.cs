// Stand-in for the Windows domain (Active Directory) that sign-in asks: these machines have no
// domain, so this MembershipProvider keeps the domain's accounts in a small text file, one a line:
// name, password, reset question and reset answer, separated by tabs. Web.config names it where a
// Windows deployment would name ActiveDirectoryMembershipProvider.
namespace Lannera.Afx.Admin.Web.Stubs
{
   using System;
   using System.Collections.Specialized;
   using System.IO;
   using System.Linq;
   using System.Web.Hosting;
   using System.Web.Security;

   public class DomainMembershipProvider : MembershipProvider
   {
      private string accountsFile;

      public override bool EnablePasswordRetrieval
      {
         get { return false; }
      }

      public override bool EnablePasswordReset
      {
         get { return true; }
      }

      public override bool RequiresQuestionAndAnswer
      {
         get { return true; }
      }

      public override string ApplicationName { get; set; }

      public override int MaxInvalidPasswordAttempts
      {
         get { return int.MaxValue; }
      }

      public override int PasswordAttemptWindow
      {
         get { return 0; }
      }

      public override bool RequiresUniqueEmail
      {
         get { return false; }
      }

      public override MembershipPasswordFormat PasswordFormat
      {
         get { return MembershipPasswordFormat.Clear; }
      }

      public override int MinRequiredPasswordLength
      {
         get { return 1; }
      }

      public override int MinRequiredNonAlphanumericCharacters
      {
         get { return 0; }
      }

      public override string PasswordStrengthRegularExpression
      {
         get { return string.Empty; }
      }

      /// <summary>Reads the accountsFile attribute: a path, or one under the site's root (~/).</summary>
      public override void Initialize(string name, NameValueCollection config)
      {
         base.Initialize(name, config);
         var file = config["accountsFile"];
         this.accountsFile = file.StartsWith("~/") ? (HostingEnvironment.MapPath(file) ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Substring(2))) : file;
      }

      public override bool ValidateUser(string username, string password)
      {
         var account = this.Find(username);
         return account != null && account[1] == password;
      }

      public override MembershipUser GetUser(string username, bool userIsOnline)
      {
         var account = this.Find(username);
         // The user this stub returns has no email and uses the account name as its key. The
         // domain provider instead reads the email from the directory and keys a user by its
         // security identifier.
         return account == null ? null : new MembershipUser(this.Name, account[0], account[0], null, account[2], null, true, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
      }

      /// <summary>On the right answer, sets and returns a new password.</summary>
      public override string ResetPassword(string username, string answer)
      {
         var lines = File.ReadAllLines(this.accountsFile);
         var index = Array.FindIndex(lines, l => string.Equals(l.Split('\t')[0], username, StringComparison.OrdinalIgnoreCase));
         var account = index < 0 ? null : lines[index].Split('\t');
         if (account == null || !string.Equals(account[3], answer, StringComparison.OrdinalIgnoreCase))
         {
            throw new MembershipPasswordException("The answer to the reset question is wrong.");
         }

         account[1] = Guid.NewGuid().ToString("N").Substring(0, 10);
         lines[index] = string.Join("\t", account);
         File.WriteAllLines(this.accountsFile, lines);
         return account[1];
      }

      public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
      {
         // Looking a user up by key always throws in this stub. The domain provider finds a user
         // by its security identifier.
         throw new NotSupportedException();
      }

      public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
      {
         throw new NotSupportedException();
      }

      public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
      {
         throw new NotSupportedException();
      }

      public override string GetPassword(string username, string answer)
      {
         throw new NotSupportedException();
      }

      public override bool ChangePassword(string username, string oldPassword, string newPassword)
      {
         throw new NotSupportedException();
      }

      public override void UpdateUser(MembershipUser user)
      {
         throw new NotSupportedException();
      }

      public override bool UnlockUser(string userName)
      {
         throw new NotSupportedException();
      }

      public override string GetUserNameByEmail(string email)
      {
         throw new NotSupportedException();
      }

      public override bool DeleteUser(string username, bool deleteAllRelatedData)
      {
         throw new NotSupportedException();
      }

      public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
      {
         throw new NotSupportedException();
      }

      public override int GetNumberOfUsersOnline()
      {
         throw new NotSupportedException();
      }

      public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
      {
         throw new NotSupportedException();
      }

      public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
      {
         throw new NotSupportedException();
      }

      private string[] Find(string username)
      {
         return File.ReadAllLines(this.accountsFile).Select(l => l.Split('\t')).FirstOrDefault(a => a.Length == 4 && string.Equals(a[0], username, StringComparison.OrdinalIgnoreCase));
      }
   }
}
