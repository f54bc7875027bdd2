/*
 * Serves the admin page for CRM query types, together with the JSON endpoints it uses to list,
 * fetch, save and soft-delete them. All writes funnel through Save, which inserts when the key
 * equals the database's NewID and updates otherwise. Errors are reported as a Success/Message pair
 * rather than thrown.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    using global::System;
    using global::System.Linq;
    using global::System.Web.Mvc;

    using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;
    using Lannera.Afx.ComponentModel;
    using Lannera.Afx.Crm;
    using Lannera.Afx.Mvc;
    using Lannera.Afx.Security;

    public class CrmQueryTypeController : Controller<CrmDatabase>
    {
        public CrmQueryTypeController() : base(new CrmDatabase())
        {
        }

        public ActionResult List()
        {
            // Roles come from a separate UserDatabase created for this request, so the list page
            // can show them alongside the query types.
            var userDatabase = new UserDatabase();
            var queryTypes = new QueryTypeListModel
                                 {
                                     QueryTypes = this.Database.GetQueryTypes(), Roles = userDatabase.GetRoles(),
                                 };
            return this.View("~/Views/AfxAdmin/Crm/CrmQueryType/List.cshtml", queryTypes);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            var queryTypes = this.Database.GetQueryTypes();
            return this.Json(queryTypes);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            var queryType = id != this.Database.NewID
                                ? this.Database.GetQueryType(id)
                                : new QueryType { QueryTypeID = (short)this.Database.NewID, Description = string.Empty };

            return this.Json(queryType);
        }

        [HttpPost]
        public JsonResult Save(QueryType value)
        {
            var success = true;
            string message = null;
            try
            {
                if (value.QueryTypeID == this.Database.NewID)
                {
                    this.Database.Insert(value);
                }
                else
                {
                    this.Database.Update(value);
                }
                this.Database.Save();
            }
            catch (Exception ex)
            {
                message = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The query type you are trying to save already exists"
                              : ex.Message;
                success = false;
            }

            return this.Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(QueryType value)
        {
            // Delete only flags the posted record as cancelled and passes it to Save, so the row
            // stays stored and the reply has the same shape as a save.
            value.IsCancelled = true;
            return this.Save(value);
        }
    }
}
