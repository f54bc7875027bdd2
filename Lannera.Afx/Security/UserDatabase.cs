/*
 * Reads and saves the security schema's applications, securables, roles and users through the
 * Database base class. For a single role or user, the getter loads the record first and then fills
 * its link list with a subquery on the link table. The two save methods pass the record, a delete
 * statement and an insert statement for its links to SaveWithLinks. UpdateUserStatus writes one
 * user's status directly and stamps who changed it and when.
 */
namespace Lannera.Afx.Security
{
   using System.Collections.Generic;
   using System.Data;
   using System.Linq;
   using Dapper;
   using Lannera.Afx.ComponentModel;

   public class UserDatabase : Database
   {
      public IQueryable<Application> GetApplications()
      {
         return this.List<Application>();
      }

      public Application GetApplication(long id)
      {
         return this.Get<Application>(id);
      }

      public IQueryable<Securable> GetSecurables()
      {
         return this.List<Securable>();
      }

      public Securable GetSecurable(long id)
      {
         return this.Get<Securable>(id);
      }

      public IQueryable<Role> GetRoles()
      {
         return this.List<Role>();
      }

      /// <summary>Gets a role with its securables.</summary>
      public Role GetRole(long id)
      {
         var role = this.Get<Role>(id);
         // A missing id gives null, and the second query is skipped.
         if (role != null)
         {
            role.Securables = this.List<Securable>("securableid IN (SELECT securableid FROM security.rolesecurable WHERE roleid = @id)", new { id }).ToList();
         }

         return role;
      }

      public IQueryable<User> GetUsers()
      {
         return this.List<User>();
      }

      /// <summary>Gets a user with its roles.</summary>
      public User GetUser(long id)
      {
         var user = this.Get<User>(id);
         if (user != null)
         {
            user.Roles = this.List<Role>("roleid IN (SELECT roleid FROM security.userrole WHERE userid = @id)", new { id }).ToList();
         }

         return user;
      }

      /// <summary>Gets the user whose NTAccount is this name, or null.</summary>
      public User GetUserByNTAccount(string ntAccount)
      {
         // Both sides are lowered, so ADMIN matches admin. If several rows match, only the first
         // is returned.
         return this.List<User>("lower(ntaccount) = lower(@ntAccount)", new { ntAccount }).FirstOrDefault();
      }

      /// <summary>Stamps, inserts or updates a role, and replaces its securables.</summary>
      public void SaveRoleAndSecurables(Role role, long userID)
      {
         // The record counts as new when its key equals NewID. The links come from a function
         // rather than a list, so role.RoleID is read only when SaveWithLinks calls it. Null
         // Securables gives no links.
         this.SaveWithLinks(role, role.RoleID == this.NewID, userID, "DELETE FROM security.rolesecurable WHERE roleid = @RoleID", "INSERT INTO security.rolesecurable (roleid, securableid) VALUES (@RoleID, @SecurableID)", () => (role.Securables ?? new List<Securable>()).Select(s => new { role.RoleID, s.SecurableID }));
      }

      /// <summary>Stamps, inserts or updates a user, and replaces its roles.</summary>
      public void SaveUserAndRoles(User user, long userID)
      {
         this.SaveWithLinks(user, user.UserID == this.NewID, userID, "DELETE FROM security.userrole WHERE userid = @UserID", "INSERT INTO security.userrole (userid, roleid) VALUES (@UserID, @RoleID)", () => (user.Roles ?? new List<Role>()).Select(r => new { user.UserID, r.RoleID }));
      }

      /// <summary>Sets a user's status, stamped by the user who changed it.</summary>
      public void UpdateUserStatus(long byUserID, long userID, UserStatusEnum status)
      {
         // status is cast to short, the type of User.UserStatusID. now() is evaluated by the
         // database.
         this.Run(c => c.Execute("UPDATE security.user SET userstatusid = @status, updateddate = now(), updatedbyid = @byUserID WHERE userid = @userID", new { status = (short)status, byUserID, userID }));
      }
   }
}
