namespace Lannera.Afx.Mvc
{
   using System.Linq;
   using Lannera.Afx.Security;

   /// <summary>The Afx user behind a signed-in name.</summary>
   public class UserProfile
   {
      public UserProfile(string ntAccount)
      {
         var user = new UserDatabase().GetUserByNTAccount(ntAccount);
         this.UserID = user == null ? 0 : user.UserID;
      }

      /// <summary>Gets the UserID of the User whose NTAccount is the signed-in name.</summary>
      public long UserID { get; private set; }
   }
}
