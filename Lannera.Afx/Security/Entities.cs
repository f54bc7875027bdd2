/*
 * Defines the security schema's records: applications, securables, roles and users, each keyed by
 * the property marked [Key]. Role and User also carry lists of their linked securables or roles,
 * which UserDatabase fills and saves through link tables.
 */
namespace Lannera.Afx.Security
{
   using System.Collections.Generic;
   using System.ComponentModel.DataAnnotations;
   using Lannera.Afx.ComponentModel;

   /// <summary>
   /// These numbers are the values of User.UserStatusID. UserDatabase.UpdateUserStatus casts a
   /// value to short before writing it.
   /// </summary>
   public enum UserStatusEnum
   {
      Active = 1,
      Inactive = 2
   }

   public class Application
   {
      [Key]
      public short ApplicationID { get; set; }

      public string Name { get; set; }

      public bool IsCancelled { get; set; }
   }

   public class Securable
   {
      [Key]
      public short SecurableID { get; set; }

      public string Name { get; set; }

      public string Description { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>A role of an application, with the securables it may use.</summary>
   public class Role : AuditedEntity
   {
      [Key]
      public short RoleID { get; set; }

      public string Name { get; set; }

      public short ApplicationID { get; set; }

      public List<Securable> Securables { get; set; }
   }

   /// <summary>A user, known by the Windows account it signs in with, and its roles.</summary>
   public class User : AuditedEntity
   {
      [Key]
      public long UserID { get; set; }

      public string FirstName { get; set; }

      public string LastName { get; set; }

      public string NTAccount { get; set; }

      public string Email { get; set; }

      public short UserStatusID { get; set; }

      public List<Role> Roles { get; set; }
   }
}
