namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Form
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Form;

   /// <summary>
   /// Defines the ChecklistTemplateListModel type.
   /// </summary>
   public class ChecklistTemplateListModel
   {
      /// <summary>Gets or sets the ChecklistTemplate list value</summary>
      public IEnumerable<ChecklistTemplate> ChecklistTemplates { get; set; }
      /// <summary>Gets or sets the ChecklistTemplateStatus list value</summary>
      public IEnumerable<ChecklistTemplateStatus> ChecklistTemplateStatuses { get; set; }
      /// <summary>Gets or sets the ChecklistEntity list value</summary>
      public IEnumerable<ChecklistEntity> ChecklistEntities { get; set; }
   }
}
