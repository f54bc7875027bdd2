/*
 * Administers report definitions. The list page gathers definitions, groups and servers from the
 * report database, entities from a SysDatabase and checklist templates from a FormDatabase, with
 * the last two created for the request. The JSON endpoints fetch one definition, save it with user
 * and time stamps, and cancel it by setting IsCancelled and reusing Save. Save and Delete
 * therefore answer in the same Success/Message shape.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Report;
using Lannera.Afx.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Report;
using Lannera.Afx.Sys;
using Lannera.Afx.Form;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report
{
    public class ReportDefinitionController : Controller<ReportDatabase>
    {
        public ReportDefinitionController() : base(new ReportDatabase()) { }

        public ActionResult List()
        {
            SysDatabase sysDatabase = new SysDatabase();
            FormDatabase formDatabase = new FormDatabase();

            var model = new DefinitionListModel()
            {
               Definitions = Database.GetReportDefinitions(),
               Groups = Database.GetGroups(),
               Servers = Database.GetServers(),
               Entities = sysDatabase.GetEntities(),
               ChecklistTemplates = formDatabase.GetChecklistTemplates()
             };

            return View("~/Views/AfxAdmin/Report/ReportDefinition/List.cshtml", model);
            
        }

        [HttpPost]
        public JsonResult GetList()
        {
            var query = Database.GetReportDefinitions();
            return Json(query);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // A blank definition takes Database.NewID narrowed to int, with empty strings for its
            // title, description, folder and report name.
            var entity = id != Database.NewID ? Database.GetReportDefinition(id) : new Lannera.Afx.Report.ReportDefinition { ReportDefinitionID = (int)Database.NewID, Title = string.Empty, Description = string.Empty, ReportFolder = string.Empty, ReportName = string.Empty };
            return Json(entity);
          
        }

        [HttpPost]
        public JsonResult Save(Lannera.Afx.Report.ReportDefinition value)
        {
            bool success = true;
            string message = null;

            try
            {
                value.UpdatedDate = DateTime.Now;
                value.UpdatedByID = Profile.UserID;

                // Only an ID equal to Database.NewID is inserted and given created stamps; the
                // updated stamps above are set either way.
                if (value.ReportDefinitionID == Database.NewID)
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
            catch (Exception oException)
            {
                success = false;
                // For example, a duplicate-key error returns Success false with the fixed "already
                // exists" text instead of the database message.
                message = (oException.Message.Contains("Cannot insert duplicate key")) ? "The report definition you are trying to save already exists" : oException.Message;
            }

            return Json(new { Success = success, Message = message });
           
        }

        [HttpPost]
        public JsonResult Delete(Lannera.Afx.Report.ReportDefinition value)
        {
            value.IsCancelled = true;
            return Save(value);
        }

        



    }
}
