namespace Lannera.Afx.Doc
{
   using System.ComponentModel.DataAnnotations;
   using System.ComponentModel.DataAnnotations.Schema;
   using Lannera.Afx.ComponentModel;

   /// <summary>A document; a template is a document whose type IsDocumentTemplate.</summary>
   public class Document : AuditedEntity
   {
      [Key]
      public long DocumentID { get; set; }

      public string Title { get; set; }

      public short DocumentTypeID { get; set; }

      public short DocumentMimeTypeID { get; set; }

      public short DocumentStoreLocationID { get; set; }

      public int EntityID { get; set; }

      public long ItemID { get; set; }
   }

   /// <summary>The content of a document.</summary>
   public class DocumentStore
   {
      [Key]
      public long DocumentStoreID { get; set; }

      public long DocumentID { get; set; }

      [NotMapped]
      public Document Document { get; set; }

      public int Version { get; set; }

      public byte[] ContentBLOB { get; set; }

      public string Ext { get; set; }

      public string MimeType { get; set; }

      public int Size { get; set; }

      public string Name { get; set; }
   }

   public class DocumentMimeType
   {
      [Key]
      public short DocumentMimeTypeID { get; set; }

      public string MimeType { get; set; }

      public string IconFileName { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>Where documents are kept: 2 is a database, any other a folder.</summary>
   public class DocumentStoreType
   {
      [Key]
      public short DocumentStoreTypeID { get; set; }

      public string Description { get; set; }
   }

   public class DocumentStoreLocation : AuditedEntity
   {
      [Key]
      public short DocumentStoreLocationID { get; set; }

      public string Title { get; set; }

      public short DocumentStoreTypeID { get; set; }

      public string ConnectionString { get; set; }

      public short AuthTypeID { get; set; }

      public string AuthDomain { get; set; }

      public string AuthUser { get; set; }

      public string AuthPassword { get; set; }
   }

   /// <summary>An auth type, as the document store sees the integration auth types.</summary>
   public class DocAuthType
   {
      [Key]
      public short AuthTypeID { get; set; }

      public string Description { get; set; }
   }

   /// <summary>A kind of document; its key is given by the code, not the database.</summary>
   public class DocumentType
   {
      [Key]
      [DatabaseGenerated(DatabaseGeneratedOption.None)]
      public short DocumentTypeID { get; set; }

      public string Description { get; set; }

      public bool IsDocumentTemplate { get; set; }

      public bool IsCancelled { get; set; }
   }
}
