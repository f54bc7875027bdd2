/*
 * Drives the report controllers through save, load, list and delete against the database behind
 * their Database property. Most answers are read with Setup.Member. The group and server
 * controllers answer under a "result" member, while the security controller uses "Success". The
 * security test builds its roles with UserDatabase and inserts a definition directly. It then
 * checks that security rows are kept per role and are replaced or removed together for one
 * definition.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System.Collections.Generic;
   using System.Linq;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report;
   using Lannera.Afx.Report;
   using Lannera.Afx.Security;
   using Xunit;
   using static Setup;

   public class ReportControllerTests
   {
      [Fact]
      public void DeletedGroupLeavesTheList()
      {
         var controller = new ReportGroupController();
         var group = new Group { Description = NewName() };
         // The group controller is used without SignedIn, so save and delete are expected to work
         // without a request context.
         Assert.True((bool)Member(controller.Save(group), "result"));
         Assert.True((bool)Member(controller.Delete(group), "result"));
         Assert.DoesNotContain((IQueryable<Group>)controller.GetList().Data, g => g.ReportGroupID == group.ReportGroupID);
      }

      [Fact]
      public void ServerIsSavedWithItsAuthTypeAndStampedByTheSignedInUser()
      {
         var controller = SignedIn(new ReportServerController());
         var server = new Server { Title = NewName(), AuthTypeID = 2 };
         Assert.True((bool)Member(controller.Save(server), "result"));
         // Save is expected to set ReportServerID on the object, and Get returns the stored
         // record.
         var saved = (Server)controller.Get(server.ReportServerID).Data;
         Assert.Equal(2, saved.AuthTypeID);
         // CreatedByID is expected to match the profile of the "admin" user that SignedIn puts on
         // the request.
         Assert.Equal(controller.Profile.UserID, saved.CreatedByID);
      }

      [Fact]
      public void DuplicateDefinitionTitleIsAnsweredWithTheDefinitionMessage()
      {
         var controller = SignedIn(new ReportDefinitionController());
         // DuplicateMessage saves the same fresh title twice and returns the second answer's
         // message.
         Assert.Equal("The report definition you are trying to save already exists", DuplicateMessage(title => controller.Save(new ReportDefinition { Title = title })));
      }

      [Fact]
      public void SecurityLoadedByItsKeyCarriesItsDefinitionsRolesWhichSaveReplacesAndDeleteTakesAll()
      {
         var controller = SignedIn(new ReportSecurityController());
         var users = new UserDatabase();
         var clerk = new Role { Name = NewName() };
         var manager = new Role { Name = NewName() };
         users.SaveRoleAndSecurables(clerk, 1);
         users.SaveRoleAndSecurables(manager, 1);
         var definition = new ReportDefinition { Title = NewName() };
         // The definition is inserted straight through the controller's Database so it has an ID
         // before the security references it.
         controller.Database.Insert(definition);
         controller.Database.Save();
         var security = new ReportSecurity { ReportDefinitionID = definition.ReportDefinitionID, Roles = new List<ReportRole> { new ReportRole { RoleID = clerk.RoleID }, new ReportRole { RoleID = manager.RoleID } } };
         // Re-queries on every call, so each assertion sees the rows as they stand now.
         IEnumerable<ReportSecurity> Securities() => ((IQueryable<ReportSecurity>)controller.GetList().Data).Where(s => s.ReportDefinitionID == definition.ReportDefinitionID);
         Assert.True((bool)Member(controller.Save(security), "Success"));
         // Picks a row whose key differs from its definition ID. This way the Get below can only
         // succeed if it looks up by security key.
         var key = Securities().First(s => s.ReportSecurityID != s.ReportDefinitionID).ReportSecurityID;
         // One row loaded by key comes back with the roles of every row of its definition, here
         // clerk and manager.
         Assert.Equal(new[] { clerk.RoleID, manager.RoleID }, ((ReportSecurity)controller.Get(key).Data).Roles.Select(r => r.RoleID).OrderBy(r => r));
         security.Roles.RemoveAt(0);
         // Saving with only manager left is expected to drop the clerk row rather than keep it.
         controller.Save(security);
         Assert.Equal(new[] { manager.RoleID }, Securities().Select(s => s.RoleID));
         security.Roles.Add(new ReportRole { RoleID = clerk.RoleID });
         // Clerk is added back only in memory, and Delete is then expected to remove every row of
         // the definition.
         Assert.True((bool)Member(controller.Delete(security), "Success"));
         Assert.Empty(Securities());
      }
   }
}
