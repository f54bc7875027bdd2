/*
 * Lets the admin pages list and edit security applications through the UserDatabase: List renders
 * a view, while the POST actions return JSON for one application or the whole list. Save inserts
 * when the ID equals Database.NewID and updates otherwise, then commits. Delete cancels an
 * application by setting IsCancelled and saving it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Security;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Security;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security
{
    public class SecurityApplicationController : Lannera.Afx.Mvc.Controller<UserDatabase>
    {
        public SecurityApplicationController() : base(new UserDatabase()) { }

        public ActionResult List()
        {
            var model = new ApplicationListModel
            {
                Applications = Database.GetApplications(),
            };
            return View("~/Views/AfxAdmin/Security/SecurityApplication/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<Application> values = Database.GetApplications();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // The NewID branch returns a blank application with an empty name, ready for Save to
            // insert.
            Application value = (id == Database.NewID)
                ? new Application
                {
                    ApplicationID = (short)Database.NewID,

                    Name = string.Empty,
                }
                : Database.GetApplication(id);
            return Json(value);
        }

        [HttpPost]
        public JsonResult Save(Application value)
        {
            bool success = true;
            string message = null;
            try
            {
                if (value.ApplicationID == Database.NewID)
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
                // Failures come back as Success false. Duplicate-key errors are reworded and any
                // other exception message is passed through.
                message = (ex.Message.Contains("Cannot insert duplicate key"))
                    ? "The application you are trying to save already exists"
                    : ex.Message;
            }
            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(Application value)
        {
            value.IsCancelled = true;
            return Save(value);
        }
    }
}
