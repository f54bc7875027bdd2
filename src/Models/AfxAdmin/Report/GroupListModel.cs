namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Report
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Report;

   /// <summary>
   /// Defines the GroupListModel type.
   /// </summary>
   public class GroupListModel
   {
      /// <summary>Gets or sets the Group list value</summary>
      public IEnumerable<Group> Groups { get; set; }
   }
}
