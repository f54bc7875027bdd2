/*
 * Administers form layouts. The list page pairs layouts with integration data sources read from a
 * separate IntegrationDatabase, and JSON endpoints fetch, save and cancel one layout. Save hands
 * the layout and the current user ID to SaveLayoutAndDataSources in a single call, and Delete
 * marks the layout cancelled before going through Save.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Form;
using Lannera.Afx.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Form;
using Lannera.Afx.Integration;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Form
{
    public class FormLayoutController : Controller<FormDatabase>
    {
        
        public FormLayoutController() : base(new FormDatabase()) { }

        public ActionResult List()
        {
            IntegrationDatabase integrationDatabase = new IntegrationDatabase(); 

            var model = new LayoutListModel()
            {
                Layouts = Database.GetLayouts(),
                DataSources = integrationDatabase.GetDataSources()
            };

            return View("~/Views/AfxAdmin/Form/FormLayout/List.cshtml", model);

        }

        [HttpPost]
        public JsonResult GetList()
        {
            var query = Database.GetLayouts();
            return Json(query);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            var entity = id != Database.NewID ? Database.GetLayout(id) : new Layout { LayoutID = Database.NewID, Title = string.Empty  };
            
            // The markup and the three script fields are HTML-encoded before serializing, so a
            // stored layout reaches the client with its tags escaped; for example, <div> is sent
            // as &lt;div&gt;.
            entity.Html = HttpUtility.HtmlEncode(entity.Html);
            entity.ScriptUi = HttpUtility.HtmlEncode(entity.ScriptUi);
            entity.ScriptValidation = HttpUtility.HtmlEncode(entity.ScriptValidation);
            entity.ScriptEvents = HttpUtility.HtmlEncode(entity.ScriptEvents);

            return Json(entity);
            
        }

        [HttpPost]
        public JsonResult Save(Layout value)
        {

            bool success = true;
            string message = null;

            try
            {
                Database.SaveLayoutAndDataSources(value, Profile.UserID);
            }
            catch (Exception oException)
            {
                success = false;

                // A duplicate-key failure is reported with a fixed layout message; other errors
                // keep their own message.
                message = (oException.Message.Contains("Cannot insert duplicate key")) ? "The layout you are trying to save already exists" : oException.Message;
            }

            return Json(new { Success = success, Message = message });
           
        }


        [HttpPost]
        public JsonResult Delete(Layout value)
        {
            value.IsCancelled = true;
            return Save(value);
            
        }
    }
}
