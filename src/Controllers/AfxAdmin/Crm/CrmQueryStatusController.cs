/*
 * Renders a read-only admin page of query statuses, which it fetches from a CrmDatabase that the
 * controller constructs for itself.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;
   using Lannera.Afx.Crm;

   public class CrmQueryStatusController : Mvc.Controller<CrmDatabase>
   {
      public CrmQueryStatusController()
         : base(new CrmDatabase())
      {
      }

      public ActionResult List()
      {
         // Fetches every status on each request, with no filtering or paging.
         var model = new QueryStatusListModel { QueryStatuses = Database.GetQueryStatuses() };
         return View("~/Views/AfxAdmin/Crm/CrmQueryStatus/List.cshtml", model);
      }
   }
}
