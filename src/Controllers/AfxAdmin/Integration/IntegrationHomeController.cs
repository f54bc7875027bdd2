/*
 * Serves the integration admin landing page by rendering a fixed view path, with no model and no
 * database query.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Integration
{
   using global::System.Web.Mvc;
   using Lannera.Afx.Integration;

   public class IntegrationHomeController : Mvc.Controller<IntegrationDatabase>
   {
      public IntegrationHomeController() : base(new IntegrationDatabase()) { }

      public ActionResult Default()
      {
         return View("~/Views/AfxAdmin/Integration/IntegrationHome/Default.cshtml");
      }
   }
}
