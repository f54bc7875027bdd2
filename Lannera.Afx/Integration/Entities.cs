namespace Lannera.Afx.Integration
{
   using System.ComponentModel.DataAnnotations;
   using System.Web.Mvc;
   using Lannera.Afx.ComponentModel;

   /// <summary>A connection to a database (type 1) or a folder (type 5).</summary>
   public class Connection : AuditedEntity
   {
      [Key]
      public short ConnectionID { get; set; }

      public short ConnectionTypeID { get; set; }

      public string ConnectionString { get; set; }

      public short AuthTypeID { get; set; }

      public string AuthDomain { get; set; }

      public string AuthUser { get; set; }

      public string AuthPassword { get; set; }
   }

   public class ConnectionType
   {
      [Key]
      public short ConnectionTypeID { get; set; }

      public string Description { get; set; }
   }

   public class AuthType
   {
      [Key]
      public short AuthTypeID { get; set; }

      public string Description { get; set; }
   }

   /// <summary>How a data source's query runs (System.Data.CommandType's values).</summary>
   public class CommandType
   {
      [Key]
      public short CommandTypeID { get; set; }

      public string Description { get; set; }
   }

   /// <summary>A named query on a connection, whose @name parameters come from a query string.</summary>
   public class DataSource : AuditedEntity
   {
      [Key]
      public int DataSourceID { get; set; }

      public string DataSourceName { get; set; }

      public short ConnectionID { get; set; }

      public short CommandTypeID { get; set; }

      [AllowHtml]
      public string RequestQuery { get; set; }

      [AllowHtml]
      public string RequestHeaders { get; set; }

      [AllowHtml]
      public string EntitySchema { get; set; }
   }
}
