/*
 * Renders the landing page of the security admin area from a fixed view path, with no model.
 */
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Security;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Security;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security
{
    public class SecurityHomeController : Lannera.Afx.Mvc.Controller<UserDatabase>
    {
        public SecurityHomeController() : base(new UserDatabase()) { }

        public ActionResult Default()
        {
            return View("~/Views/AfxAdmin/Security/SecurityHome/Default.cshtml");
        }
    }
}
