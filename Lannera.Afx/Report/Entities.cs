/*
 * Row types for the report schema, each mapped by Database to report.<lower-cased class name>,
 * with its settable simple-typed properties as columns.
 */
namespace Lannera.Afx.Report
{
   using System.Collections.Generic;
   using System.ComponentModel.DataAnnotations;
   using Lannera.Afx.ComponentModel;

   /// <summary>
   /// Has IsCancelled, so List leaves out cancelled groups.
   /// </summary>
   public class Group
   {
      [Key]
      public int ReportGroupID { get; set; }

      public string Description { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>
   /// Server and ReportDefinition take their created and updated stamps and IsCancelled from
   /// AuditedEntity.
   /// </summary>
   public class Server : AuditedEntity
   {
      [Key]
      public int ReportServerID { get; set; }

      public string Title { get; set; }

      public string ServerUrl { get; set; }

      public short AuthTypeID { get; set; }
   }

   public class ReportDefinition : AuditedEntity
   {
      [Key]
      public int ReportDefinitionID { get; set; }

      public string Title { get; set; }

      public string Description { get; set; }

      public string ReportFolder { get; set; }

      public string ReportName { get; set; }

      public int ReportGroupID { get; set; }

      public int ReportServerID { get; set; }

      public int EntityID { get; set; }

      public long ChecklistTemplateID { get; set; }
   }

   /// <summary>A role that may see a report definition; Roles carries all of them for one definition.</summary>
   public class ReportSecurity
   {
      [Key]
      public long ReportSecurityID { get; set; }

      public int ReportDefinitionID { get; set; }

      public short RoleID { get; set; }

      /// <summary>
      /// This is a plain column here: ReportSecurity is not an AuditedEntity, so Stamp never sets
      /// it.
      /// </summary>
      public long CreatedByID { get; set; }

      /// <summary>
      /// This list is not a column type, so Write skips it and JSON written with
      /// ExcludeAllReferenceEntities leaves it out. ReportSecurity has no IsCancelled, so List
      /// returns every row.
      /// </summary>
      public List<ReportRole> Roles { get; set; }
   }

   /// <summary>A security role, as reports see it.</summary>
   public class ReportRole
   {
      [Key]
      public short RoleID { get; set; }

      public string Name { get; set; }

      public bool IsCancelled { get; set; }
   }
}
