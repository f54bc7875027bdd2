/*
 * Serves the admin list page for CRM message types: List loads the message types from the
 * CrmDatabase passed to the base controller and renders them with a fixed view path.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Crm;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    public class CrmMessageTypeController : Lannera.Afx.Mvc.Controller<CrmDatabase>
    {
        public CrmMessageTypeController() : base(new CrmDatabase()) { }

        public ActionResult List()
        {
            var model = new MessageTypeListModel
            {
                MessageTypes = Database.GetMessageTypes(),
            };
            return View("~/Views/AfxAdmin/Crm/CrmMessageType/List.cshtml", model);
        }
    }
}
