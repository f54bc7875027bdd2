/*
 * Lets the admin pages list and edit CRM query sources: List renders a Razor page, while the POST
 * actions exchange JSON with that page. Reading and saving share one rule: an ID equal to
 * Database.NewID marks a record not yet stored, so Save inserts it, and any other ID is updated.
 * Save reports failure inside its JSON result rather than as an HTTP error. Delete sets
 * IsCancelled and goes through Save, so the record is kept, not removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Crm;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    public class CrmQuerySourceController : Lannera.Afx.Mvc.Controller<CrmDatabase>
    {
        public CrmQuerySourceController() : base(new CrmDatabase()) { }

        public ActionResult List()
        {
            var model = new QuerySourceListModel
            {
                QuerySources = Database.GetQuerySources(),
            };
            return View("~/Views/AfxAdmin/Crm/CrmQuerySource/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<QuerySource> values = Database.GetQuerySources();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // For the NewID sentinel this returns a blank record that carries that ID, cast to
            // short, so a later Save inserts it. Any other ID is loaded from the database.
            QuerySource value = (id == Database.NewID)
                ? new QuerySource
                {
                    QuerySourceID = (short)Database.NewID,

                    Description = string.Empty,
                }
                : Database.GetQuerySource(id);
            return Json(value);
        }

        [HttpPost]
        public JsonResult Save(QuerySource value)
        {
            bool success = true;
            string message = null;
            try
            {
                if (value.QuerySourceID == Database.NewID)
                {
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
                // An exception whose message contains the duplicate-key text gets a readable
                // message. Any other exception passes its own message through unchanged.
                message = (ex.Message.Contains("Cannot insert duplicate key"))
                    ? "The query source you are trying to save already exists"
                    : ex.Message;
            }
            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(QuerySource value)
        {
            value.IsCancelled = true;
            return Save(value);
        }
    }
}
