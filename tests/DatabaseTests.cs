/*
 * Checks the staged writes of the Database base class through UserDatabase's applications. Insert
 * and Update only stage changes and Save writes them, a duplicate rolls back the whole save, and a
 * cancelled record drops out of the list. Listed asks a fresh UserDatabase, so it sees only what
 * has been written.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.Linq;
   using Lannera.Afx.Security;
   using Xunit;
   using static Setup;

   public class DatabaseTests
   {
      private static bool Listed(string name)
      {
         return new UserDatabase().GetApplications().Any(a => a.Name == name);
      }

      [Fact]
      public void SaveWritesStagedChangesInOrderWithValuesOfSaveTimeAndWritesKeyBack()
      {
         var database = new UserDatabase();
         var application = new Application { Name = NewName() };
         database.Insert(application);
         // Staging an Update after the Insert, then renaming before Save, expects the row to hold
         // the name as it was at Save time, not at staging time.
         database.Update(application);
         Assert.False(Listed(application.Name));
         application.Name = NewName();
         database.Save();
         Assert.NotEqual(0, application.ApplicationID);
         Assert.Equal(application.Name, new UserDatabase().GetApplication(application.ApplicationID).Name);
      }

      [Fact]
      public void DuplicateRollsBackWholeSaveWithDuplicateKeyMessage()
      {
         var database = new UserDatabase();
         var name = NewName();
         database.Insert(new Application { Name = name });
         database.Insert(new Application { Name = name });
         // Both inserts must fail together, so the name must not be listed after the throw.
         Assert.Contains("Cannot insert duplicate key", Assert.ThrowsAny<Exception>(() => database.Save()).Message);
         Assert.False(Listed(name));
      }

      [Fact]
      public void UpdateOfMissingRowFails()
      {
         var database = new UserDatabase();
         database.Update(new Application { ApplicationID = -1, Name = NewName() });
         Assert.ThrowsAny<Exception>(() => database.Save());
      }

      [Fact]
      public void CancelledRecordLeavesList()
      {
         var database = new UserDatabase();
         var application = new Application { Name = NewName() };
         database.Insert(application);
         database.Save();
         Assert.True(Listed(application.Name));
         application.IsCancelled = true;
         database.Update(application);
         database.Save();
         Assert.False(Listed(application.Name));
      }
   }
}
