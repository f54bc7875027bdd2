namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report
{
   using global::System;
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Report;
   using Lannera.Afx.Report;

   /// <summary>
   /// Defines the ReportGroupController type.
   /// </summary>
   public class ReportGroupController : Mvc.Controller<ReportDatabase>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ReportGroupController"/> class.
      /// </summary>
      public ReportGroupController()
         : base(new ReportDatabase())
      {
      }

      /// <summary>
      /// The list view action.
      /// </summary>
      /// <returns>The list view view result.</returns>
      public ActionResult List()
      {
         var model = new GroupListModel
         {
            Groups = Database.GetGroups()
         };

         return View("~/Views/AfxAdmin/Report/ReportGroup/List.cshtml", model);
      }

      /// <summary>
      /// The get list view action.
      /// </summary>
      /// <returns>The get list view view result.</returns>
      [HttpPost]
      public JsonResult GetList()
      {
         var value = Database.GetGroups();
         return Json(value);
      }

      /// <summary>
      /// The get action for a Group.
      /// </summary>
      /// <param name="id">The id used to retrieve the Group.</param>
      /// <returns>The GetById view result.</returns>
      [HttpPost]
      public JsonResult Get(long id)
      {
         // ReportGroupID is an int, so NewID is narrowed for the blank group.
         var value = id != Database.NewID
                     ? Database.GetGroup(id)
                     : new Group
                     {
                        ReportGroupID = (int)Database.NewID,
                        Description = string.Empty
                     };

         return Json(value);
      }

      /// <summary>
      /// The save or update action for a Group.
      /// </summary>
      /// <param name="value">The Group to save.</param>
      /// <returns>The Save view result.</returns>
      [HttpPost]
      public JsonResult Save(Group value)
      {
         var result = true;
         string errorMessage = null;

         try
         {
            // The int id is widened to compare with NewID.
            if (value.ReportGroupID == Database.NewID)
            {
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
            // Duplicate keys are recognised only by message text.
            errorMessage = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The Group you are trying to save already exists"
                              : ex.Message;
         }

         return Json(new { result, errorMessage });
      }

      /// <summary>
      /// The delete action for a Group.
      /// </summary>
      /// <param name="value">The Group to delete.</param>
      /// <returns>The Delete view result.</returns>
      [HttpPost]
      public JsonResult Delete(Group value)
      {
         // Soft cancel: the flag is saved together with every other posted field.
         value.IsCancelled = true;
         return Save(value);
      }
   }
}
