/*
 * Serves the admin list page for CRM message templates: List asks the CrmDatabase given to the
 * base controller for its templates and renders them into a fixed Razor view path.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Crm;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    public class CrmMessageTemplateController : Lannera.Afx.Mvc.Controller<CrmDatabase>
    {
        public CrmMessageTemplateController() : base(new CrmDatabase()) { }

        public ActionResult List()
        {
            var model = new MessageTemplateListModel
            {
                MessageTemplates = Database.GetMessageTemplates(),
            };
            return View("~/Views/AfxAdmin/Crm/CrmMessageTemplate/List.cshtml", model);
        }
    }
}
