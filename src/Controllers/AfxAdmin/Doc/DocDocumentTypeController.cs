using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Doc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
    /// <summary>
    /// Admin controller for document types, whose keys are assigned here in code.
    /// </summary>
    public class DocDocumentTypeController : Lannera.Afx.Mvc.Controller<DocDatabase>
    {
        // Saves take this lock one at a time, so two new types cannot work out the same key.
        private static readonly object KeyLock = new object();

        public DocDocumentTypeController() : base(new DocDatabase()) { }

        public ActionResult List()
        {
            var model = new DocumentTypeListModel
            {
                DocumentTypes = Database.GetDocumentTypes(),
            };
            return View("~/Views/AfxAdmin/Doc/DocDocumentType/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<DocumentType> values = Database.GetDocumentTypes();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            DocumentType value = (id == Database.NewID)
                ? new DocumentType
                {
                    DocumentTypeID = (short)Database.NewID,

                    Description = string.Empty,
                }
                : Database.GetDocumentType(id);
            return Json(value);
        }

        [HttpPost]
        public JsonResult Save(DocumentType value)
        {
            bool success = true;
            string message = null;
            lock (KeyLock)
            try
            {
                // The new key is assigned after Insert but before Save. It is the highest existing
                // key, cancelled types included, plus one: with keys 1, 4 and 7 the new type gets 8,
                // and with no types it gets 1.
                if (value.DocumentTypeID == Database.NewID)
                {
                    // manual add of documenttype id to work around id not identity

                    Database.Insert(value);
                    var values = Database.GetAllDocumentTypes().OrderBy(d => d.DocumentTypeID);
                    int max = 0;
                    // The ordered loop ends holding the last, and so highest, key.
                    foreach (var item in values)
                    {
                        max = item.DocumentTypeID;
                    }
                    value.DocumentTypeID = (short)(max + 1);
                }
                else
                {
                    Database.Update(value);
                }
                Database.Save();
            }
            catch (Exception ex)
            {
                success = false;
                // Duplicate keys are spotted from the exception text, otherwise the raw message is
                // returned.
                message = (ex.Message.Contains("Cannot insert duplicate key"))
                    ? "The description you are trying to save already exists"
                    : ex.Message;
            }
            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(DocumentType value)
        {
            // Deleting marks the document type cancelled and saves it through the same path.
            value.IsCancelled = true;
            return Save(value);
        }
    }
}
