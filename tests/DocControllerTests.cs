/*
 * Exercises the document admin controllers: uploading a template with a posted file, the numbering
 * of document type keys, and the duplicate message for store types. The private File class fakes
 * an uploaded file from a name, a content type and a text, which it holds as UTF-8 bytes.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.IO;
   using System.Linq;
   using System.Text;
   using System.Web;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc;
   using Lannera.Afx.Doc;
   using Xunit;
   using static Setup;

   public class DocControllerTests
   {
      [Fact]
      public void UploadedTemplateKeepsItsContentAndFileAndAnUnknownContentTypeFailsTheSave()
      {
         // A GUID in the MIME type keeps it unique across runs, so this save cannot hit a
         // duplicate.
         var mimeType = new DocumentMimeType { MimeType = "text/x-" + Guid.NewGuid() };
         Assert.True((bool)Member(new DocDocumentMimeTypeController().Save(mimeType), "Success"));
         var controller = SignedIn(new DocDocumentController());
         var template = new Document { Title = NewName() };
         // The path has a folder and two dots. The store must keep only letter.v2.txt as the name
         // and txt, the part after the last dot, as the extension.
         controller.TemplateList(template, new File(@"C:\letters\letter.v2.txt", mimeType.MimeType, "Dear <name>"));

         Assert.Equal(template.DocumentID, template.ItemID);
         Assert.Equal(mimeType.DocumentMimeTypeID, controller.Database.GetDocument(template.DocumentID).DocumentMimeTypeID);
         var store = controller.Database.GetDocumentStore(template.DocumentID);
         Assert.Equal("Dear <name>", Encoding.UTF8.GetString(store.ContentBLOB));
         // Size 11 is the UTF-8 byte count of "Dear <name>", whose characters are all single-byte.
         Assert.Equal(new object[] { "txt", "letter.v2.txt", 11, mimeType.MimeType }, new object[] { store.Ext, store.Name, store.Size, store.MimeType });
         // No mime type text/x-unknown has been saved, so this save is expected to throw.
         Assert.ThrowsAny<Exception>(() => controller.TemplateList(new Document { Title = NewName() }, new File("a.txt", "text/x-unknown", "a")));
         // Reusing the title, even with no file, must fail with the document duplicate message.
         Assert.Equal("The document you are trying to save already exists", Assert.ThrowsAny<Exception>(() => controller.TemplateList(new Document { Title = template.Title }, null)).Message);
      }

      [Fact]
      public void NewDocumentTypeTakesTheHighestKeyPlusOneCancelledTypesIncluded()
      {
         var controller = new DocDocumentTypeController();
         var first = new DocumentType { Description = NewName() };
         var second = new DocumentType { Description = NewName() };
         var third = new DocumentType { Description = NewName() };
         // The highest existing key is read before saving. The cast to a nullable type makes Max
         // give null on an empty table, which becomes 0.
         var highest = controller.Database.GetDocumentTypes().Max(t => (short?)t.DocumentTypeID) ?? 0;
         Assert.True((bool)Member(controller.Save(first), "Success"));
         Assert.True((bool)Member(controller.Save(second), "Success"));
         Assert.True((bool)Member(controller.Delete(second), "Success"));
         Assert.True((bool)Member(controller.Save(third), "Success"));
         // third gets highest + 3 although second was deleted, so the next key also counts the
         // cancelled type.
         Assert.Equal(new[] { highest + 1, highest + 2, highest + 3 }, new[] { first.DocumentTypeID, second.DocumentTypeID, third.DocumentTypeID }.Select(id => (int)id));
         Assert.Equal(third.Description, controller.Database.GetDocumentType(third.DocumentTypeID).Description);
      }

      [Fact]
      public void DuplicateStoreTypeIsAnsweredWithTheStoreTypeMessage()
      {
         var controller = new DocDocumentStoreTypeController();
         Assert.Equal("The document store type you are trying to save already exists", DuplicateMessage(description => controller.Save(new DocumentStoreType { Description = description })));
      }

      private class File : HttpPostedFileBase
      {
         private readonly string fileName;
         private readonly string contentType;
         private readonly Stream content;

         public File(string fileName, string contentType, string content)
         {
            this.fileName = fileName;
            this.contentType = contentType;
            this.content = new MemoryStream(Encoding.UTF8.GetBytes(content));
         }

         public override string FileName => this.fileName;

         public override string ContentType => this.contentType;

         /// <summary>
         /// A MemoryStream's Length is a long, so it is cast to int. The test contents here are far
         /// below the int range.
         /// </summary>
         public override int ContentLength => (int)this.content.Length;

         public override Stream InputStream => this.content;
      }
   }
}
