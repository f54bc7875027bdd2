/*
 * Reads the integration schema and runs data sources. GetData finds a data source by name and
 * opens its connection separately from the Afx database. It binds parameters from a query string
 * and returns the rows as XML.
 */
namespace Lannera.Afx.Integration
{
   using System;
   using System.Data;
   using System.Linq;
   using System.Text.RegularExpressions;
   using System.Web;
   using Lannera.Afx.ComponentModel;
   using Npgsql;
   using NpgsqlTypes;

   public class IntegrationDatabase : Database
   {
      public IQueryable<Connection> GetConnections()
      {
         return this.List<Connection>();
      }

      public Connection GetConnection(long id)
      {
         return this.Get<Connection>(id);
      }

      public IQueryable<ConnectionType> GetConnectionTypes()
      {
         return this.List<ConnectionType>();
      }

      public IQueryable<AuthType> GetAuthTypes()
      {
         return this.List<AuthType>();
      }

      public IQueryable<CommandType> GetCommandTypes()
      {
         return this.List<CommandType>();
      }

      public IQueryable<DataSource> GetDataSources()
      {
         return this.List<DataSource>();
      }

      public DataSource GetDataSource(long id)
      {
         return this.Get<DataSource>(id);
      }

      /// <summary>
      /// Runs the named data source's query on its connection, each @name parameter filled from
      /// the query string's pairs (a=1&amp;b=2), or, for a stored procedure, each pair passed as
      /// one argument in the order given, and returns the rows as XML.
      /// </summary>
      public string GetData(string dataSourceName, string queryString)
      {
         // List skips cancelled data sources, so a cancelled name is reported as missing.
         var dataSource = this.List<DataSource>("datasourcename = @dataSourceName", new { dataSourceName }).FirstOrDefault();
         if (dataSource == null)
         {
            throw new ArgumentException("There is no data source named " + dataSourceName + ".", "dataSourceName");
         }

         var connection = this.GetConnection(dataSource.ConnectionID);
         // Repeated keys come back comma-joined, so a=1&a=2 gives "1,2".
         var pairs = HttpUtility.ParseQueryString(queryString);
         // The stored CommandTypeID is cast straight to System.Data.CommandType, so 1 means Text
         // and 4 means StoredProcedure.
         using (var c = new NpgsqlConnection(ComponentModel.Connection.Build(connection.ConnectionString, connection.AuthTypeID, connection.AuthUser, connection.AuthPassword)))
         using (var command = new NpgsqlCommand(dataSource.RequestQuery, c) { CommandType = (System.Data.CommandType)dataSource.CommandTypeID })
         {
            // For a procedure, parameters follow the query string's key order. Otherwise the regex
            // takes each @name not preceded by another @, once only, so "a = @a OR b = @a" gives
            // one parameter, a.
            var names = command.CommandType == System.Data.CommandType.StoredProcedure ? pairs.AllKeys : Regex.Matches(dataSource.RequestQuery, @"(?<!@)@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
            foreach (var name in names)
            {
               // Unknown leaves the type for the server to infer. A name missing from the query
               // string is sent as NULL; for example, @b with "a=1" binds b to DBNull.
               command.Parameters.Add(new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = (object)pairs[name] ?? DBNull.Value });
            }

            var data = new DataSet(dataSource.DataSourceName);
            new NpgsqlDataAdapter(command).Fill(data);
            // The DataSet's name becomes the XML root element, and the adapter's default table
            // name "Table" names each row element.
            return data.GetXml();
         }
      }
   }
}
