namespace Lannera.Afx.Admin.Tests
{
   using System.IO;
   using Lannera.Afx.ComponentModel;
   using Xunit;

   public class ConnectionTests
   {
      private const string Database = "Host=127.0.0.1;Database=afx_test;";

      [Theory]
      [InlineData(1, Database + "Username=afx;Password=afx", 1, null, null, "succeeded")]
      [InlineData(1, Database + "Username=afx;Password=wrong", 1, null, null, "password authentication failed")]
      [InlineData(1, Database, 2, "afx", "afx", "succeeded")]
      [InlineData(5, "/", 1, null, null, "succeeded")]
      [InlineData(5, "/no/such/folder", 1, null, null, "/no/such/folder")]
      public void TryConnectSaysWhetherAndWhatFailed(short type, string connectionString, short authType, string user, string password, string expected)
      {
         string message;
         Assert.Equal(expected == "succeeded", Connection.TryConnect(type, connectionString, authType, null, user, password, out message));
         Assert.Contains(expected, message);
      }
   }
}
