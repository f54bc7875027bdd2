/*
 * Reads the doc schema through the shared Database helpers. Methods built on List drop cancelled
 * rows of types that have IsCancelled, while those built on Query or Get return cancelled rows
 * too. Single-row lookups return null when nothing matches.
 */
namespace Lannera.Afx.Doc
{
   using System.Linq;
   using Lannera.Afx.ComponentModel;

   public class DocDatabase : Database
   {
      /// <summary>Gets the documents of a type that IsDocumentTemplate.</summary>
      public IQueryable<Document> GetTemplateDocuments()
      {
         // The subquery does not check whether the document type is cancelled. Cancelled documents
         // themselves are dropped, since Document inherits IsCancelled.
         return this.List<Document>("documenttypeid IN (SELECT documenttypeid FROM doc.documenttype WHERE isdocumenttemplate)");
      }

      public Document GetDocument(long id)
      {
         return this.Get<Document>(id);
      }

      /// <summary>Gets the content of a document, or null.</summary>
      public DocumentStore GetDocumentStore(long documentID)
      {
         // Ordering by version descending and taking the first row gives the newest version; for
         // example, versions 1, 2 and 3 yield 3.
         return this.Query<DocumentStore>("SELECT * FROM doc.documentstore WHERE documentid = @documentID ORDER BY version DESC", new { documentID }).FirstOrDefault();
      }

      public IQueryable<DocumentType> GetDocumentTypes()
      {
         return this.List<DocumentType>();
      }

      /// <summary>Gets every document type, cancelled ones included.</summary>
      public IQueryable<DocumentType> GetAllDocumentTypes()
      {
         return this.Query<DocumentType>("SELECT * FROM doc.documenttype");
      }

      public DocumentType GetDocumentType(long id)
      {
         // Get converts the id to the key's type, so for this short key an id above 32767 makes
         // Convert.ChangeType throw OverflowException.
         return this.Get<DocumentType>(id);
      }

      public IQueryable<DocumentMimeType> GetDocumentMimeTypes()
      {
         return this.List<DocumentMimeType>();
      }

      public DocumentMimeType GetDocumentMimeType(long id)
      {
         return this.Get<DocumentMimeType>(id);
      }

      /// <summary>Gets the mime type of a content type, or null.</summary>
      public DocumentMimeType GetDocumentMimeType(string contentType)
      {
         // This is an exact match on the column, and cancelled mime types never match. When
         // several rows match, the first one the database returns is used.
         return this.List<DocumentMimeType>("mimetype = @contentType", new { contentType }).FirstOrDefault();
      }

      public IQueryable<DocumentStoreType> GetDocumentStoreTypes()
      {
         // DocumentStoreType has no IsCancelled, so every row is listed.
         return this.List<DocumentStoreType>();
      }

      public DocumentStoreType GetDocumentStoreType(long id)
      {
         return this.Get<DocumentStoreType>(id);
      }

      public IQueryable<DocumentStoreLocation> GetDocumentStoreLocations()
      {
         return this.List<DocumentStoreLocation>();
      }

      public DocumentStoreLocation GetDocumentStoreLocation(long id)
      {
         return this.Get<DocumentStoreLocation>(id);
      }

      public IQueryable<DocAuthType> GetDocAuthTypes()
      {
         return this.List<DocAuthType>();
      }
   }
}
