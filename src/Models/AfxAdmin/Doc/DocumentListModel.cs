namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Doc;
   using Lannera.Afx.Sys;

   /// <summary>
   /// Defines the DocumentListModel type.
   /// </summary>
   public class DocumentListModel
   {
      /// <summary>Gets or sets the Document list value</summary>
      public IEnumerable<Document> Documents { get; set; }
      /// <summary>Gets or sets the Document list value</summary>
      public IEnumerable<Document> DocumentTemplates { get; set; }
      /// <summary>Gets or sets the DocumentType list value</summary>
      public IEnumerable<DocumentType> DocumentTypes { get; set; }
      /// <summary>Gets or sets the DocumentStoreLocation list value</summary>
      public IEnumerable<DocumentStoreLocation> DocumentStoreLocations { get; set; }
      /// <summary>Gets or sets the Entity list value of sys</summary>
      public IEnumerable<Entity> SysEntities { get; set; }
   }
}
