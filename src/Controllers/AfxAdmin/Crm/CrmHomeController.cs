/*
 * Serves the CRM admin home page. The controller is built over a new CrmDatabase, and its Default
 * action returns only the fixed Default view, with no model.
 */
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Crm;
using Lannera.Afx.Mvc;
using Lannera.Afx.Report;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    public class CrmHomeController : Controller<CrmDatabase>
    {
        public CrmHomeController() : base(new CrmDatabase()) { }

        public ActionResult Default()
        {
            
            return View("~/Views/AfxAdmin/Crm/CrmHome/Default.cshtml");
        }

    }
}
