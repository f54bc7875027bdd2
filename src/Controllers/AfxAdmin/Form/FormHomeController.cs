/*
 * Serves the landing page of the form administration area as a fixed view with no model. The
 * FormDatabase given to the base controller is not read here.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Form
{
    using global::System.Web.Mvc;

    using Lannera.Afx.Form;
    using Lannera.Afx.Mvc;

    public class FormHomeController : Controller<FormDatabase>
    {
        public FormHomeController() : base(new FormDatabase())
        {
        }

        public ActionResult Default()
        {
            return this.View("~/Views/AfxAdmin/Form/FormHome/Default.cshtml");
        }

    }
}
