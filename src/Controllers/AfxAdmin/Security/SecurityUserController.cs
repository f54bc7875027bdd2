namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security
{
   using global::System;
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Security;
   using Lannera.Afx.Mvc;
   using Lannera.Afx.Security;

   /// <summary>
   /// Defines the SecurityUserController type.
   /// </summary>
   public class SecurityUserController : Mvc.Controller<UserDatabase>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SecurityUserController"/> class.
      /// </summary>
      public SecurityUserController()
         : base(new UserDatabase())
      {
      }

      /// <summary>
      /// The list view action.
      /// </summary>
      /// <returns>The list view view result.</returns>
      public ActionResult List()
      {
         var model = new UserListModel
         {
            Users = Database.GetUsers(), 
            Roles = Database.GetRoles()
         };

         return View("~/Views/AfxAdmin/Security/SecurityUser/List.cshtml", model);
      }
      
      /// <summary>
      /// The get list view action.
      /// </summary>
      /// <returns>The get list view view result.</returns>
      [HttpPost]
      public JsonResult GetList()
      {
         var value = Database.GetUsers();
         return Json(value);
      }

      /// <summary>
      /// The get action for a User.
      /// </summary>
      /// <param name="id">The id used to retrieve the User.</param>
      /// <returns>The GetById view result.</returns>
      [HttpPost]
      public JsonResult Get(long id)
      {
         // A new user starts as Active with empty name, account and email strings rather than
         // nulls.
         var value = id != Database.NewID
                     ? Database.GetUser(id)
                     : new User
                     {
                        UserID = Database.NewID,
                        LastName = string.Empty,
                        FirstName = string.Empty,
                        NTAccount = string.Empty,
                        Email = string.Empty,
                        UserStatusID = (short)UserStatusEnum.Active
                     };

         // Serialized with IsoCulture options, unlike the other Get actions here.
         return Json(value, JsonSerializerOptions.IsoCulture);
      }

      /// <summary>
      /// The save or update action for a User.
      /// </summary>
      /// <param name="value">The User to save.</param>
      /// <returns>The Save view result.</returns>
      [HttpPost]
      public JsonResult Save(User value)
      {
         var result = true;
         string errorMessage = null;

         try
         {
            // User and role assignments are saved together, recording the acting user's id.
            Database.SaveUserAndRoles(value, Profile.UserID);
         }
         catch (Exception ex)
         {
            result = false;
            errorMessage = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The user you are trying to save already exists"
                              : ex.Message;
         }

         return Json(new { result, errorMessage });
      }

      /// <summary>
      /// The delete action for a User.
      /// </summary>
      /// <param name="id">The User id to delete.</param>
      /// <returns>The Delete view result.</returns>
      [HttpPost]
      public JsonResult Delete(long id)
      {
         // Deleting a user only sets the status to Inactive, recording who did it; the row stays.
         // An empty JsonResult is returned, so the client receives no result or errorMessage.
         Database.UpdateUserStatus(Profile.UserID, id, UserStatusEnum.Inactive);
         return new JsonResult();
      }
   }
}
