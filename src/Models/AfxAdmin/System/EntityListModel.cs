namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.System
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Sys;

   /// <summary>
   /// Defines the EntityListModel type.
   /// </summary>
   public class EntityListModel
   {
      /// <summary>Gets or sets the Entity list value</summary>
      public IEnumerable<Entity> Entities { get; set; }
   }
}
