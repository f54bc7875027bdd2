namespace Lannera.Afx.Admin.Tests
{
   using System.Linq;
   using Lannera.Afx.Security;
   using Xunit;

   public class DatabaseTests
   {
      [Fact]
      public void SaveWritesStagedInsertAndWritesKeyBack()
      {
         var database = new UserDatabase();
         var application = new Application { Name = "Save test " + System.Guid.NewGuid() };
         database.Insert(application);
         Assert.Equal(0, application.ApplicationID);
         database.Save();
         Assert.NotEqual(0, application.ApplicationID);
         Assert.Equal(application.Name, new UserDatabase().GetApplication(application.ApplicationID).Name);
      }
   }
}
