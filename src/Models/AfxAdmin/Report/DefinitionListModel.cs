namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Report
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Form;
   using Lannera.Afx.Report;
   using Lannera.Afx.Sys;

   /// <summary>
   /// Defines the DefinitionListModel type.
   /// </summary>
   public class DefinitionListModel
   {
      /// <summary>Gets or sets the ReportDefinition list value</summary>
      public IEnumerable<ReportDefinition> Definitions { get; set; }
      /// <summary>Gets or sets the Group list value from report</summary>
      public IEnumerable<Group> Groups { get; set; }
      /// <summary>Gets or sets the Entity list value from sys</summary>
      public IEnumerable<Entity> Entities { get; set; }
      /// <summary>Gets or sets the Server list value from report</summary>
      public IEnumerable<Server> Servers { get; set; }
      /// <summary>Gets or sets the ChecklistTemplate list value from form</summary>
      public IEnumerable<ChecklistTemplate> ChecklistTemplates { get; set; }
   }
}
