/*
 * Manages document templates for the admin area: a list page, JSON lookups, saving with an
 * optional uploaded file, and cancelling. A posted save goes through SaveDocument, which writes
 * the Document row in two saves. It then hands the upload to SaveDocumentStore, which keeps the
 * file bytes in a DocumentStore tied to the same DocumentID. All work uses the one DocDatabase the
 * constructor supplies, and each Insert or Update on it is followed by a Save call.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Doc;
using Lannera.Afx.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc;
using Lannera.Afx.Sys;


namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
    public class DocDocumentController : Controller<DocDatabase>
    {


        public DocDocumentController() : base(new DocDatabase()) { }
        


        //Template section

        public ActionResult TemplateList()
        {
            // Entities come from a separate SysDatabase created for this request, while the other
            // three lists come from the controller's DocDatabase, with document types narrowed to
            // those flagged as templates.
            SysDatabase sysDatabase = new SysDatabase();
            
            var model = new DocumentListModel()
            {
                DocumentTemplates = Database.GetTemplateDocuments(),
                DocumentTypes = Database.GetDocumentTypes().Where(r => r.IsDocumentTemplate == true),
                DocumentStoreLocations = Database.GetDocumentStoreLocations(),
                SysEntities = sysDatabase.GetEntities()
            };

            return View("~/Views/AfxAdmin/Doc/DocDocument/TemplateList.cshtml", model);
            
        }
        [HttpPost]
        public ActionResult TemplateList(Document value,HttpPostedFileBase contentBlob)
        {
            string errorMessage = "";
            
            // A failed save is raised as an exception carrying SaveDocument's message. On success
            // the list is rebuilt by calling the GET action, so the same view is rendered again.
            if (!SaveDocument(value, contentBlob, out errorMessage))
            {
                throw new Exception(errorMessage);
            }


            return TemplateList();
        }
        [HttpPost]
        public JsonResult GetList()
        {
            var query = Database.GetTemplateDocuments();
            return Json(query);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // An id equal to Database.NewID asks for a blank Document carrying that same ID
            // instead of a lookup.
            var entity = id != Database.NewID ? Database.GetDocument(id) : new Document { DocumentID = Database.NewID};
            return Json(entity);
            
        }


        /// <summary>
        /// Reports failure through its return value and errorMessage instead of throwing. Updated
        /// stamps are set on every save, and created stamps only when DocumentID is below 1, which
        /// is also the test that picks Insert over Update.
        /// </summary>
        private bool SaveDocument(Document value, HttpPostedFileBase uploadedDocument, out string errorMessage)
        {

            errorMessage = null;

            try
            {
                value.UpdatedDate = DateTime.Now;
                value.UpdatedByID = Profile.UserID;

                if (value.DocumentID < 1)
                {
                    value.CreatedDate = DateTime.Now;
                    value.CreatedByID = Profile.UserID;

                    Database.Insert(value);
                }
                else
                {
                    Database.Update(value);
                }

                if (uploadedDocument != null && uploadedDocument.InputStream.Length > 0)
                {
                    // The MIME type row is looked up by the upload's content type only when a
                    // non-empty file came with the request; otherwise the posted
                    // DocumentMimeTypeID is kept.
                    value.DocumentMimeTypeID = Database.GetDocumentMimeType(uploadedDocument.ContentType).DocumentMimeTypeID;
                }

                Database.Save();

                // ItemID is copied from DocumentID only after the first Save, then written back
                // with a second Update and Save, so it takes the ID as it stands once the row is
                // stored.
                value.ItemID = value.DocumentID;
                Database.Update(value);
                Database.Save();

                // This call sits inside the try, so a failure while storing the file also ends up
                // in errorMessage.
                SaveDocumentStore(value, uploadedDocument);

            }
            catch (Exception oException)
            {
                // For example, a message containing "Cannot insert duplicate key" becomes the
                // fixed "already exists" text; any other message passes through unchanged.
                errorMessage = (oException.Message.Contains("Cannot insert duplicate key")) ? "The document you are trying to save already exists" : oException.Message;
                return false;

            }

            return true;
        }


        /// <summary>
        /// With no upload, or an empty one, it only calls Save. Otherwise it reuses the store found
        /// for the DocumentID, or starts a new one at Version 1 with Database.NewID as its ID.
        /// </summary>
        private void SaveDocumentStore(Document document, HttpPostedFileBase uploadedDocument)
        {



            if (uploadedDocument != null && uploadedDocument.InputStream.Length > 0)
            {
                DocumentStore documentStore;

                documentStore = Database.GetDocumentStore(document.DocumentID);
                if (documentStore == null)
                {
                    documentStore = new DocumentStore() { DocumentStoreID = Database.NewID, Document = document, DocumentID = document.DocumentID, Version = 1 };

                }

                // The whole input stream is read into one array sized by the stream's Length.
                byte[] inputStream = new byte[uploadedDocument.InputStream.Length];
                uploadedDocument.InputStream.Read(inputStream, 0, inputStream.Length);

                documentStore.ContentBLOB = inputStream;
                // Ext is the text after the last dot and Name the text after the last backslash:
                // for C:\docs\plan.v2.docx they are docx and plan.v2.docx. A file name with no dot
                // gives the whole name as Ext.
                documentStore.Ext = uploadedDocument.FileName.Split('.').LastOrDefault();
                documentStore.MimeType = uploadedDocument.ContentType;
                documentStore.Size = uploadedDocument.ContentLength;
                documentStore.Name = uploadedDocument.FileName.Split('\\').LastOrDefault();
                



                // The store's ID picks Insert or Update, using the same below-1 test that
                // SaveDocument uses for the document.
                if (documentStore.DocumentStoreID < 1)
                {


                    Database.Insert(documentStore);
                }
                else
                {
                    Database.Update(documentStore);
                }

            }
            Database.Save();


        }
        [HttpPost]
        public JsonResult Delete(Document value)
        {
            bool success = true;
            string message = null;

            try
            {
                value.IsCancelled = true;

                Database.Update(value);
                Database.Save();
            }
            catch (Exception oException)
            {
                success = false;
                message = oException.Message;
            }

            return Json(new { Success = success, Message = message });

        }

       





    }
}
