/*
 * Checks the system entity and setting controllers without a signed-in request. Entities are
 * saved, loaded by ID, and loaded with ID 0 for a blank record. A setting saved twice under one
 * name updates that record, and its value is read back HTML-encoded.
 */
namespace Lannera.Afx.Admin.Tests
{
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.System;
   using Lannera.Afx.Sys;
   using Xunit;
   using static Setup;

   public class SystemControllerTests
   {
      [Fact]
      public void EntityIsSavedThenLoadedAndNewIdGivesABlankEntity()
      {
         var controller = new SystemEntityController();
         // The table and key name an existing table and column so the entity describes real data.
         var entity = new Entity { EntityName = NewName(), EntityTableName = "crm.message", EntityKey = "messageid" };
         Assert.True((bool)Member(controller.Save(entity), "Success"));
         Assert.Equal(entity.EntityName, ((Entity)controller.Get(entity.EntityID).Data).EntityName);
         // ID 0 is expected to give a new entity whose name is the empty string, not null.
         Assert.Equal(string.Empty, ((Entity)controller.Get(0).Data).EntityName);
      }

      [Fact]
      public void SettingOfANewNameIsAddedThenUpdatedAndComesBackEncoded()
      {
         var controller = new SystemSettingController();
         var name = NewName();
         Assert.True((bool)Member(controller.Save(new Setting { SettingName = name, SettingValue = "<b>1</b>" }), "Success"));
         // The second save with the same name is expected to update the existing setting and still
         // report success.
         Assert.True((bool)Member(controller.Save(new Setting { SettingName = name, SettingValue = "<b>2</b>" }), "Success"));
         // The stored "<b>2</b>" comes back with its angle brackets HTML-encoded as &lt; and &gt;.
         Assert.Equal("&lt;b&gt;2&lt;/b&gt;", ((Setting)controller.Get(name).Data).SettingValue);
      }
   }
}
