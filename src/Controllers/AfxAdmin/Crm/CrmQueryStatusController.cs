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
         // The model is created empty; the view gets no list data from this action.
         var model = new QueryStatusListModel();
         return View("~/Views/AfxAdmin/Crm/CrmQueryStatus/List.cshtml", model);
      }
   }
}
