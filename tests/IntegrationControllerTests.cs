namespace Lannera.Afx.Admin.Tests
{
   using System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Integration;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration;
   using Lannera.Afx.Doc;
   using Lannera.Afx.Integration;
   using Npgsql;
   using Xunit;
   using static Setup;

   public class IntegrationControllerTests
   {
      /// <summary>
      /// Base connection string without credentials: tests append Username/Password or
      /// ApplicationName to it. Timeout is Npgsql's connect timeout in seconds, which keeps the
      /// deliberately failing attempts short.
      /// </summary>
      private const string Database = "Host=127.0.0.1;Database=afx_test;Timeout=3;";

      [Fact]
      public void DataSourceOnASavedConnectionPreviewsItsRowsWithTheQueryStringsParameters()
      {
         // CommandTypeID 1 runs the text as a query. Its @a and @b parameters are filled from the
         // name:value pairs given to GetXml, and the ::int casts make the sum numeric.
         var dataSource = new DataSource { DataSourceName = NewName(), ConnectionID = SavedConnectionID(), CommandTypeID = 1, RequestQuery = "SELECT @a::int + @b::int AS sum" };
         var controller = SignedIn(new IntegrationDataSourceController());
         Assert.True((bool)Member(controller.Save(dataSource), "Success"));
         // The second save reuses only the name, with a different query and no connection, and is
         // still rejected, so the duplicate check goes by name.
         Assert.Equal("The data source you are trying to save already exists", Member(controller.Save(new DataSource { DataSourceName = dataSource.DataSourceName, RequestQuery = "SELECT 1" }), "Message"));

         // "a:1,b:2" binds a=1 and b=2, so the single row comes back as the element sum holding 1
         // + 2 = 3.
         var preview = (DataSourceXmlViewerModel)((ViewResult)controller.GetXml(dataSource.DataSourceName, "a:1,b:2")).Model;
         Assert.False(preview.IsError);
         Assert.Contains("<sum>3</sum>", preview.Xml);
         // An unknown name is expected to yield an error model carrying the message, not an
         // exception.
         var error = (DataSourceXmlViewerModel)((ViewResult)controller.GetXml("no such data source", "a:1")).Model;
         Assert.True(error.IsError);
         Assert.Contains("There is no data source named no such data source", error.ErrorMessage);
      }

      [Fact]
      public void StoredProcedureDataSourceTakesEachPairOfTheQueryStringAsAnArgument()
      {
         using (var c = new NpgsqlConnection(Database + "Username=afx;Password=afx"))
         {
            c.Open();
            // CREATE OR REPLACE lets the test run again on the same database. The function returns
            // a one-column table, so its row serializes like a query's.
            new NpgsqlCommand("CREATE OR REPLACE FUNCTION afx_add(a int, b int) RETURNS TABLE(total int) AS 'SELECT a + b' LANGUAGE sql", c).ExecuteNonQuery();
         }

         // CommandTypeID 4 calls RequestQuery by name and passes each pair as an argument: a=40
         // and b=2 give total 42.
         var dataSource = new DataSource { DataSourceName = NewName(), ConnectionID = SavedConnectionID(), CommandTypeID = 4, RequestQuery = "afx_add" };
         var controller = SignedIn(new IntegrationDataSourceController());
         Assert.True((bool)Member(controller.Save(dataSource), "Success"));
         var preview = (DataSourceXmlViewerModel)((ViewResult)controller.GetXml(dataSource.DataSourceName, "a:40,b:2")).Model;
         // On success ErrorMessage is expected to be the empty string, not null.
         Assert.Equal(string.Empty, preview.ErrorMessage);
         Assert.Contains("<total>42</total>", preview.Xml);
      }

      /// <summary>
      /// Rows, in order: a reachable database; port 1, where nothing listens; an existing folder; a
      /// missing folder.
      /// </summary>
      [Theory]
      [InlineData(2, Database + "Username=afx;Password=afx", true)]
      [InlineData(2, "Host=127.0.0.1;Port=1;Database=afx_test;Username=afx", false)]
      [InlineData(1, "/", true)]
      [InlineData(1, "/no/such/folder", false)]
      public void TestConnectionOfAStoreLocationTriesADatabaseForType2AndAFolderOtherwise(short storeType, string connectionString, bool success)
      {
         var answer = new DocDocumentStoreLocationController().TestConnection(new DocumentStoreLocation { DocumentStoreTypeID = storeType, ConnectionString = connectionString, AuthTypeID = 1 });
         Assert.Equal(success, Member(answer, "Success"));
         Assert.StartsWith(success ? "The connection succeeded" : "The connection failed: ", (string)Member(answer, "Message"));
      }

      [Fact]
      public void TestConnectionOfAConnectionUsesTheUserAndPasswordOfItsAuthType()
      {
         // The Database string carries no credentials, so success depends on AuthTypeID 2
         // supplying AuthUser and AuthPassword. With AuthTypeID 1 the same record is expected to
         // fail.
         var connection = new Connection { ConnectionTypeID = 1, ConnectionString = Database, AuthTypeID = 2, AuthUser = "afx", AuthPassword = "afx" };
         Assert.True((bool)Member(new IntegrationConnectionController().TestConnection(connection), "Success"));
         connection.AuthTypeID = 1;
         Assert.False((bool)Member(new IntegrationConnectionController().TestConnection(connection), "Success"));
      }

      private static short SavedConnectionID()
      {
         // The ApplicationName suffix makes each connection string unique, so repeated saves are
         // not rejected as duplicates.
         var connection = new Connection { ConnectionTypeID = 1, ConnectionString = Database + "ApplicationName=" + NewName(), AuthTypeID = 2, AuthUser = "afx", AuthPassword = "afx" };
         Assert.True((bool)Member(SignedIn(new IntegrationConnectionController()).Save(connection), "Success"));
         // Save is expected to set ConnectionID on the passed object.
         return connection.ConnectionID;
      }
   }
}
