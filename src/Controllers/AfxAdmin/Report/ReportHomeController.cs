/*
 * Serves the landing page of the report administration area as a fixed view with no model. The
 * ReportDatabase passed to the base controller is never used here.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report
{
    using global::System.Web.Mvc;

    using Lannera.Afx.Mvc;
    using Lannera.Afx.Report;

    public class ReportHomeController : Controller<ReportDatabase>
    {
        public ReportHomeController() : base(new ReportDatabase())
        {
        }

        public ActionResult Default()
        {
            return this.View("~/Views/AfxAdmin/Report/ReportHome/Default.cshtml");
        }

    }
}
