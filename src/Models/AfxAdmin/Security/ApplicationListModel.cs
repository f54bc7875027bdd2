namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Security
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Security;

   /// <summary>
   /// Defines the ApplicationListModel type.
   /// </summary>
   public class ApplicationListModel
   {
      /// <summary>Gets or sets the Application list value</summary>
      public IEnumerable<Application> Applications { get; set; }
   }
}
