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
            // MessageTypes is left unset here, so the view receives a null list.
            var model = new MessageTypeListModel
            {
            };
            return View("~/Views/AfxAdmin/Crm/CrmMessageType/List.cshtml", model);
        }
    }
}
