/*
 * Backs the admin page for document store locations: List renders the locations with the store
 * types and auth types, and the POST actions read, save, cancel and connection-test a location as
 * JSON. A location whose ID equals Database.NewID counts as new. Save stamps the created fields
 * only on a new location and the updated fields on every save, then inserts or updates and commits
 * with Database.Save. Errors come back inside the JSON result rather than as HTTP failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Doc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
    public class DocDocumentStoreLocationController : Lannera.Afx.Mvc.Controller<DocDatabase>
    {
        public DocDocumentStoreLocationController() : base(new DocDatabase()) { }

        public ActionResult List()
        {
            // The view gets the store types and auth types alongside the locations.
            var model = new DocumentStoreLocationListModel
            {
                DocumentStoreLocations = Database.GetDocumentStoreLocations(),
                DocumentStoreTypes = Database.GetDocumentStoreTypes(),
                DocAuthTypes = Database.GetDocAuthTypes(),
            };
            return View("~/Views/AfxAdmin/Doc/DocDocumentStoreLocation/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<DocumentStoreLocation> values = Database.GetDocumentStoreLocations();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            DocumentStoreLocation value = (id == Database.NewID)
                ? new DocumentStoreLocation
                {
                    DocumentStoreLocationID = (short)Database.NewID,

                    Title = string.Empty,
                }
                : Database.GetDocumentStoreLocation(id);
            // Uses the AllowGetWithCircularReference option here, while GetList and Save use the
            // plain Json overload.
            return Json(value, Lannera.Afx.Mvc.JsonSerializerOptions.AllowGetWithCircularReference);
        }

        [HttpPost]
        public JsonResult Save(DocumentStoreLocation value)
        {
            bool success = true;
            string message = null;
            try
            {
                // These stamps come before the insert/update branch, so a new location gets both
                // updated and created stamps. They come from two separate DateTime.Now reads of
                // local server time, so the two can differ slightly.
                value.UpdatedDate = DateTime.Now;
                value.UpdatedByID = Profile.UserID;
                if (value.DocumentStoreLocationID == Database.NewID)
                {
                    value.CreatedDate = DateTime.Now;
                    value.CreatedByID = Profile.UserID;
                    Database.Insert(value);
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
                message = (ex.Message.Contains("Cannot insert duplicate key"))
                    ? "The Document Store Location you are trying to save already exists"
                    : ex.Message;
            }
            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(DocumentStoreLocation value)
        {
            value.IsCancelled = true;
            // Because Save chooses insert or update by ID, a value still carrying NewID is
            // inserted already cancelled.
            return Save(value);
        }

        [HttpPost]
        public JsonResult TestConnection(DocumentStoreLocation value)
        {
            string message = "";
            // A store type of 2 is tested as a database connection, and every other store type as
            // a folder.
            short connectionTypeID = (value.DocumentStoreTypeID == 2) ? Afx.ComponentModel.Connection.DatabaseType : Afx.ComponentModel.Connection.FolderType;
            bool success = Afx.ComponentModel.Connection.TryConnect(connectionTypeID, value.ConnectionString, value.AuthTypeID, value.AuthDomain, value.AuthUser, value.AuthPassword, out message);
            // The out message from TryConnect is returned with its success flag, using
            // JsonSerializerOptions.None.
            return Json(new { Success = success, Message = message }, Lannera.Afx.Mvc.JsonSerializerOptions.None);
        }
    }
}
