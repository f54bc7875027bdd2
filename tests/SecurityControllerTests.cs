/*
 * Runs the security controllers for applications, securables, roles and users through save, list,
 * load and delete. Records get unique names from NewName. Where setup data must exist first, it is
 * written straight through the controller's Database before the action under test. The role test
 * also checks, by reflection over the controller type, that Save is not found for the signed-in
 * test request.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System.Collections.Generic;
   using System.Linq;
   using System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security;
   using Lannera.Afx.Security;
   using Xunit;
   using static Setup;

   public class SecurityControllerTests
   {
      [Fact]
      public void DuplicateApplicationNameIsAnsweredWithTheApplicationMessage()
      {
         var controller = new SecurityApplicationController();
         // The second save with the same name is expected to answer with the application-specific
         // message.
         Assert.Equal("The application you are trying to save already exists", DuplicateMessage(name => controller.Save(new Application { Name = name })));
      }

      [Fact]
      public void DeletedSecurableLeavesTheList()
      {
         var controller = new SecuritySecurableController();
         var securable = new Securable { Name = NewName() };
         // Save is expected to set SecurableID on the object, which the list checks rely on.
         controller.Save(securable);
         Assert.Contains(((IQueryable<Securable>)controller.GetList().Data), s => s.SecurableID == securable.SecurableID);
         Assert.True((bool)Member(controller.Delete(securable), "Success"));
         Assert.DoesNotContain(((IQueryable<Securable>)controller.GetList().Data), s => s.SecurableID == securable.SecurableID);
      }

      [Fact]
      public void SavingARoleTakesPostOnlyAndReplacesItsSecurables()
      {
         var controller = SignedIn(new SecurityRoleController());
         // A plain GET, as a forged link sends, finds no Save action.
         Assert.Null(new ReflectedControllerDescriptor(typeof(SecurityRoleController)).FindAction(controller.ControllerContext, "Save"));
         var read = new Securable { Name = NewName() };
         var write = new Securable { Name = NewName() };
         // Both securables are stored first, so the role can refer to them by their new IDs.
         controller.Database.Insert(read);
         controller.Database.Insert(write);
         controller.Database.Save();
         var role = new Role { Name = NewName(), Securables = new List<Securable> { read, write } };
         // Role saves answer under "result", not "Success".
         Assert.True((bool)Member(controller.Save(role), "result"));
         // Saving again with a shorter list must replace the stored securables, not add to them,
         // leaving only write.
         role.Securables = new List<Securable> { write };
         Assert.True((bool)Member(controller.Save(role), "result"));
         Assert.Equal(new[] { write.SecurableID }, ((Role)controller.Get(role.RoleID).Data).Securables.Select(s => s.SecurableID));
      }

      [Fact]
      public void SavingAUserReplacesItsRolesAndDeleteLeavesItInactive()
      {
         var controller = SignedIn(new SecurityUserController());
         var clerk = new Role { Name = NewName() };
         var manager = new Role { Name = NewName() };
         // Roles are created through UserDatabase with the same second argument the report test
         // passes.
         controller.Database.SaveRoleAndSecurables(clerk, 1);
         controller.Database.SaveRoleAndSecurables(manager, 1);
         var user = new User { FirstName = "Ann", LastName = "Lee", NTAccount = NewName(), UserStatusID = (short)UserStatusEnum.Active, Roles = new List<Role> { clerk, manager } };
         // The user is saved with both roles, then saved again with manager only. The stored roles
         // must then be exactly manager.
         Assert.True((bool)Member(controller.Save(user), "result"));
         user.Roles = new List<Role> { manager };
         controller.Save(user);
         Assert.Equal(new[] { manager.RoleID }, controller.Database.GetUser(user.UserID).Roles.Select(r => r.RoleID));
         // Delete answers with null Data and keeps the user, setting its status to Inactive
         // instead of removing it.
         Assert.Null(controller.Delete(user.UserID).Data);
         Assert.Equal((short)UserStatusEnum.Inactive, controller.Database.GetUser(user.UserID).UserStatusID);
      }
   }
}
