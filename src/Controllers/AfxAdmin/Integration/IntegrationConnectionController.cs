/*
 * Backs the admin page for integration connections: List renders the connections with the
 * connection types and auth types, and the POST actions read, save, cancel and test a connection
 * as JSON. An ID equal to Database.NewID marks a new connection. On a new connection Save stamps
 * the created fields, and on every save it stamps the updated fields, then commits. Save errors
 * are folded into a Success/Message object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Integration;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Integration
{
    public class IntegrationConnectionController : Lannera.Afx.Mvc.Controller<IntegrationDatabase>
    {
        public IntegrationConnectionController() : base(new IntegrationDatabase()) { }

        public ActionResult List()
        {
            var model = new ConnectionListModel
            {
                Connections = Database.GetConnections(),
                ConnectionTypes = Database.GetConnectionTypes(),
                AuthTypes = Database.GetAuthTypes(),
            };
            return View("~/Views/AfxAdmin/Integration/IntegrationConnection/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<Connection> values = Database.GetConnections();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // A NewID request gets a blank connection with an empty connection string, and its ID
            // stays NewID so that Save inserts it.
            Connection value = (id == Database.NewID)
                ? new Connection
                {
                    ConnectionID = (short)Database.NewID,

                    ConnectionString = string.Empty,
                }
                : Database.GetConnection(id);
            return Json(value, Lannera.Afx.Mvc.JsonSerializerOptions.AllowGetWithCircularReference);
        }

        [HttpPost]
        public JsonResult Save(Connection value)
        {
            bool success = true;
            string message = null;
            try
            {
                // The updated stamps are set on every save, and the created stamps below only on
                // insert. Each stamp reads DateTime.Now separately.
                value.UpdatedDate = DateTime.Now;
                value.UpdatedByID = Profile.UserID;
                if (value.ConnectionID == Database.NewID)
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
                    ? "The connection you are trying to save already exists"
                    : ex.Message;
            }
            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(Connection value)
        {
            value.IsCancelled = true;
            // Delete only flags IsCancelled and saves, so a NewID value would be inserted already
            // cancelled.
            return Save(value);
        }

        [HttpPost]
        public JsonResult TestConnection(Connection value)
        {
            string message = "";
            // Unlike the document store test, this passes the posted ConnectionTypeID straight to
            // TryConnect, along with the posted auth domain, user and password.
            bool success = Afx.ComponentModel.Connection.TryConnect(value.ConnectionTypeID, value.ConnectionString, value.AuthTypeID, value.AuthDomain, value.AuthUser, value.AuthPassword, out message);
            return Json(new { Success = success, Message = message }, Lannera.Afx.Mvc.JsonSerializerOptions.None);
        }
    }
}
