namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report
{
   using global::System;
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Report;
   using Lannera.Afx.Integration;
   using Lannera.Afx.Report;

   /// <summary>
   /// Defines the ReportServerController type.
   /// </summary>
   public class ReportServerController : Mvc.Controller<ReportDatabase>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ReportServerController"/> class.
      /// </summary>
      public ReportServerController()
         : base(new ReportDatabase())
      {
      }

      /// <summary>
      /// The list view action.
      /// </summary>
      /// <returns>The list view view result.</returns>
      public ActionResult List()
      {
         // Auth types come from the integration database, so this action uses a second database
         // alongside the controller's own.
         var dbInt = new IntegrationDatabase();

         var model = new ServerListModel
         {
            Servers = Database.GetServers(), 
            AuthTypes = dbInt.GetAuthTypes()
         };

         return View("~/Views/AfxAdmin/Report/ReportServer/List.cshtml", model);
      }

      /// <summary>
      /// The get list view action.
      /// </summary>
      /// <returns>The get list view view result.</returns>
      [HttpPost]
      public JsonResult GetList()
      {
         var value = Database.GetServers();
         return Json(value);
      }

      /// <summary>
      /// The get action for a Server.
      /// </summary>
      /// <param name="id">The id used to retrieve the Server.</param>
      /// <returns>The GetById view result.</returns>
      [HttpPost]
      public JsonResult Get(long id)
      {
         var value = id != Database.NewID
                     ? Database.GetServer(id)
                     : new Server
                     {
                        ReportServerID = (int)Database.NewID,
                        Title = string.Empty
                     };

         return Json(value);
      }

      /// <summary>
      /// The save or update action for a Server.
      /// </summary>
      /// <param name="value">The Server to save.</param>
      /// <returns>The Save view result.</returns>
      [HttpPost]
      public JsonResult Save(Server value)
      {
         var result = true;
         string errorMessage = null;

         try
         {
            // Updated stamps are set on every save, including the save that cancels a record.
            value.UpdatedDate = DateTime.Now;
            value.UpdatedByID = Profile.UserID;

            // Creation stamps are set only when inserting; on update the posted CreatedDate and
            // CreatedByID are sent through to Update as they are.
            if (value.ReportServerID == Database.NewID)
            {
               value.CreatedDate = DateTime.Now;
               value.CreatedByID = Profile.UserID;

               Database.Insert(value);
            }
            else
            {
               Database.Update(value);
            }

            Database.Save();
         }
         catch (Exception ex)
         {
            result = false;
            errorMessage = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The Server you are trying to save already exists"
                              : ex.Message;
         }

         return Json(new { result, errorMessage });
      }

      /// <summary>
      /// The delete action for a Server.
      /// </summary>
      /// <param name="value">The Server to delete.</param>
      /// <returns>The Delete view result.</returns>
      [HttpPost]
      public JsonResult Delete(Server value)
      {
         // Cancelling goes through Save, so it also refreshes UpdatedDate and UpdatedByID.
         value.IsCancelled = true;
         return Save(value);
      }
   }
}
