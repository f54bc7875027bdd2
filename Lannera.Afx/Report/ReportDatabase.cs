/*
 * Reads the report module's groups, servers, report definitions, report roles and securities
 * through the Database base class, and rewrites which roles may see a report definition. Each
 * getter passes its type to the base List or Get, so filtering and mapping happen there.
 * GetRoleByDefinition and SaveSecurity work on the report.reportsecurity link table directly.
 */
namespace Lannera.Afx.Report
{
   using System.Collections.Generic;
   using System.Linq;
   using Dapper;
   using Lannera.Afx.ComponentModel;

   public class ReportDatabase : Database
   {
      public IQueryable<Group> GetGroups()
      {
         return this.List<Group>();
      }

      public Group GetGroup(long id)
      {
         return this.Get<Group>(id);
      }

      public IQueryable<Server> GetServers()
      {
         return this.List<Server>();
      }

      public Server GetServer(long id)
      {
         return this.Get<Server>(id);
      }

      public IQueryable<ReportDefinition> GetReportDefinitions()
      {
         return this.List<ReportDefinition>();
      }

      public ReportDefinition GetReportDefinition(long id)
      {
         return this.Get<ReportDefinition>(id);
      }

      public IQueryable<ReportRole> GetReportRoles()
      {
         return this.List<ReportRole>();
      }

      public IQueryable<ReportSecurity> GetSecurities()
      {
         return this.List<ReportSecurity>();
      }

      /// <summary>Gets a report security by its key.</summary>
      public ReportSecurity GetSecurity(long id)
      {
         return this.Get<ReportSecurity>(id);
      }

      /// <summary>Gets the roles that may see a report definition.</summary>
      public List<ReportRole> GetRoleByDefinition(long reportDefinitionID)
      {
         // Roles are picked through a subquery on the link table, so a role linked twice to the
         // same definition still comes back once. An unknown definition gives an empty list.
         return this.List<ReportRole>("roleid IN (SELECT roleid FROM report.reportsecurity WHERE reportdefinitionid = @reportDefinitionID)", new { reportDefinitionID }).ToList();
      }

      /// <summary>Replaces the roles that may see the security's report definition with its Roles.</summary>
      public void SaveSecurity(ReportSecurity security, long userID)
      {
         // The delete and the insert run on the same transaction t, so the saved Roles replace the
         // old links as one set rather than being added to them.
         this.InTransaction((c, t) =>
         {
            c.Execute("DELETE FROM report.reportsecurity WHERE reportdefinitionid = @ReportDefinitionID", security, t);
            // Dapper runs the insert once for each element of the sequence. Null or empty Roles
            // inserts nothing, which leaves the definition with no roles. CreatedByID comes from
            // the userID argument, not from the security object.
            c.Execute("INSERT INTO report.reportsecurity (reportdefinitionid, roleid, createdbyid) VALUES (@ReportDefinitionID, @RoleID, @CreatedByID)", (security.Roles ?? new List<ReportRole>()).Select(r => new { security.ReportDefinitionID, r.RoleID, CreatedByID = userID }), t);
         });
      }
   }
}
