/*
 * Checks whether a stored connection can be reached and reports the outcome as a flag and a
 * message instead of throwing. A database type is opened through Npgsql, with Build first putting
 * the auth fields' user and password into its connection string when the auth type asks for them.
 * A folder type only needs its path to exist, and every other type fails.
 */
namespace Lannera.Afx.ComponentModel
{
   using System;
   using System.IO;
   using Npgsql;

   /// <summary>
   /// Tests a connection that a record describes: type 1 is a PostgreSQL database, type 5 a folder.
   /// </summary>
   public static class Connection
   {
      public const short DatabaseType = 1;
      public const short FolderType = 5;
      public const short UserAndPasswordAuthType = 2;

      /// <summary>
      /// Every exception, including the two thrown below, becomes a false result with its text in
      /// message; authDomain is never read.
      /// </summary>
      public static bool TryConnect(short connectionTypeID, string connectionString, short authTypeID, string authDomain, string authUser, string authPassword, out string message)
      {
         try
         {
            if (connectionTypeID == DatabaseType)
            {
               using (var connection = new NpgsqlConnection(Build(connectionString, authTypeID, authUser, authPassword)))
               {
                  // Success just means Open did not throw; the connection is disposed at once.
                  connection.Open();
               }
            }
            else if (connectionTypeID != FolderType)
            {
               throw new NotSupportedException("Connection type " + connectionTypeID + " can't be tested.");
            }
            else if (!Directory.Exists(connectionString))
            {
               throw new DirectoryNotFoundException("The folder " + connectionString + " does not exist.");
            }

            message = "The connection succeeded.";
            return true;
         }
         catch (Exception ex)
         {
            message = "The connection failed: " + ex.Message;
            return false;
         }
      }

      /// <summary>Gets the connection string, with the user and password of the auth fields when the auth type asks for them.</summary>
      public static string Build(string connectionString, short authTypeID, string authUser, string authPassword)
      {
         var builder = new NpgsqlConnectionStringBuilder(connectionString);
         // For any other auth type, credentials already written in connectionString are kept as
         // they are.
         if (authTypeID == UserAndPasswordAuthType)
         {
            builder.Username = authUser;
            builder.Password = authPassword;
         }

         return builder.ConnectionString;
      }
   }
}
