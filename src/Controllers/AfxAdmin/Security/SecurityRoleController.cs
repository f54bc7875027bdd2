namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security
{
   using global::System;
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Security;
   using Lannera.Afx.Security;

   /// <summary>
   /// Defines the SecurityRoleController type.
   /// </summary>
   public class SecurityRoleController : Mvc.Controller<UserDatabase>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SecurityRoleController"/> class.
      /// </summary>
      public SecurityRoleController()
         : base(new UserDatabase())
      {
      }

      /// <summary>
      /// The list view action.
      /// </summary>
      /// <returns>The list view view result.</returns>
      public ActionResult List()
      {
         var model = new RoleListModel
         {
            Roles = Database.GetRoles(), 
            Applications = Database.GetApplications(),
            Securables = Database.GetSecurables()
         };

         return View("~/Views/AfxAdmin/Security/SecurityRole/List.cshtml", model);
      }

      /// <summary>
      /// The get list view action.
      /// </summary>
      /// <returns>The get list view view result.</returns>
      [HttpPost]
      public JsonResult GetList()
      {
         var value = Database.GetRoles();
         return Json(value);
      }

      /// <summary>
      /// The get action for a Role.
      /// </summary>
      /// <param name="id">The id used to retrieve the Role.</param>
      /// <returns>The GetById view result.</returns>
      [HttpPost]
      public JsonResult Get(long id)
      {
         // RoleID is a short, so NewID is narrowed for the blank role; the comparison against id
         // is still done as long.
         var value = id != Database.NewID
                     ? Database.GetRole(id)
                     : new Role
                     {
                        RoleID = (short)Database.NewID,
                        Name = string.Empty
                     };

         return Json(value);
      }

      /// <summary>
      /// The save or update action for a Role.
      /// </summary>
      /// <param name="value">The Role to save.</param>
      /// <returns>The Save view result.</returns>
      [HttpPost]
      public JsonResult Save(Role value)
      {
         var result = true;
         string errorMessage = null;

         try
         {
            // Role and its securables are saved together along with the acting user's id; insert
            // versus update is decided inside SaveRoleAndSecurables.
            Database.SaveRoleAndSecurables(value, Profile.UserID);
         }
         catch (Exception ex)
         {
            result = false;
            errorMessage = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The role you are trying to save already exists"
                              : ex.Message;
         }

         return Json(new { result, errorMessage });
      }

      /// <summary>
      /// The delete action for a Role.
      /// </summary>
      /// <param name="value">The Role to delete.</param>
      /// <returns>The Delete view result.</returns>
      [HttpPost]
      public JsonResult Delete(Role value)
      {
         // Soft cancel through Save, so the posted securables are saved again together with the
         // flag.
         value.IsCancelled = true;
         return Save(value);
      }
   }
}
