namespace Lannera.Afx.Mvc
{
   using System.Text;
   using System.Web.Mvc;
   using Lannera.Afx.ComponentModel;

   /// <summary>
   /// The controller that the admin pages stand on: for signed-in users only, with the area's
   /// database and the signed-in user's profile.
   /// </summary>
   [Authorize]
   public abstract class Controller<TDatabase> : Controller
      where TDatabase : Database
   {
      private UserProfile profile;

      protected Controller(TDatabase database)
      {
         this.Database = database;
      }

      public TDatabase Database { get; private set; }

      /// <summary>Gets the profile of the signed-in user.</summary>
      public UserProfile Profile
      {
         get { return this.profile ?? (this.profile = new UserProfile(this.User.Identity.Name)); }
      }

      protected JsonResult Json(object data, JsonSerializerOptions options)
      {
         return new JsonNetResult
         {
            Data = data,
            Options = options,
            JsonRequestBehavior = options.HasFlag(JsonSerializerOptions.AllowGetWithCircularReference) ? JsonRequestBehavior.AllowGet : JsonRequestBehavior.DenyGet
         };
      }

      protected override JsonResult Json(object data, string contentType, Encoding contentEncoding, JsonRequestBehavior behavior)
      {
         return new JsonNetResult { Data = data, ContentType = contentType, ContentEncoding = contentEncoding, JsonRequestBehavior = behavior };
      }

      protected override void Dispose(bool disposing)
      {
         this.Database.Close();
         base.Dispose(disposing);
      }
   }
}
