/*
 * Administers document MIME types through a list page and the JSON endpoints that page calls. Get
 * fetches one record or builds a blank one, and Save inserts or updates it and turns errors into a
 * Success/Message result. Delete reuses Save after marking the record cancelled, so both answer in
 * the same JSON shape.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Doc;
using Lannera.Afx.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc;



namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
    public class DocDocumentMimeTypeController : Controller<DocDatabase>
    {
        public DocDocumentMimeTypeController() : base(new DocDatabase()) { }

        public ActionResult List()
        {
            var model = new DocumentMimeTypeListModel() { DocumentMimeTypes = Database.GetDocumentMimeTypes() };

            return View("~/Views/AfxAdmin/Doc/DocDocumentMimeType/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            var query = Database.GetDocumentMimeTypes();
            return Json(query);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // The NewID marker is narrowed to short to fit DocumentMimeTypeID, and the blank
            // record gets empty strings for its text fields.
            var entity = id != Database.NewID ? Database.GetDocumentMimeType(id) : new DocumentMimeType { DocumentMimeTypeID = (short)Database.NewID, MimeType = string.Empty, IconFileName = string.Empty };
            return Json(entity);
        }

        [HttpPost]
        public JsonResult Save(DocumentMimeType value)
        {
            bool success = true;
            string message = null;

            try
            {
                // Only an ID equal to Database.NewID is inserted; any other ID is treated as an
                // existing row and updated.
                if (value.DocumentMimeTypeID == Database.NewID)
                {
                    Database.Insert(value);
                }
                else
                {
                    Database.Update(value);
                }

                Database.Save();
            }
            catch (Exception oException)
            {
                success = false;
                message = (oException.Message.Contains("Cannot insert duplicate key")) ? "The mime type you are trying to save already exists" : oException.Message;
            }

            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(DocumentMimeType value)
        {
            // Cancelling is an update of IsCancelled through Save, not a removal of the row.
            value.IsCancelled = true;
            return Save(value);
        }
    }
}
