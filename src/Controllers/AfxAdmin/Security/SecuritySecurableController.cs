using System.Linq;
using System.Web.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Security;
using Lannera.Afx.Mvc;
using Lannera.Afx.Security;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Security
{
  /// <summary>
  /// This instance represents the server-side business logic that models the service that SecuritySecurable communicates with.
  /// </summary>
  /// <remarks>
  /// Since this class inherits from Lannera.Afx.Mvc.Controller, this class does not need to directly inherit from System.Web.Mvc.Controller
  /// </remarks>
  public class SecuritySecurableController : Controller<UserDatabase>
  {
    /// <summary>
    /// Each controller instance creates its own UserDatabase, which the base class exposes as
    /// Database.
    /// </summary>
    public SecuritySecurableController()
      : base(new UserDatabase())
    {
    }

    public ActionResult List() // this function MUST return a View
    {
      var model = new SecurableListModel();
      model.Securables = Database.GetSecurables();

      return View("~/Views/AfxAdmin/Security/SecuritySecurable/List.cshtml", model);
    }

    /// <summary>
    /// AJAX-POST web service that returns a list of securables.
    /// </summary>
    [HttpPost]
    public JsonResult GetList()
    {
      var results = Database.GetSecurables();
      return Json(results);
    }

    /// <summary>
    /// AJAX-POST web service that returns a securable.
    /// </summary>
    /// <param name="id">The primary key of the securable you would like to retieve.</param>
    [HttpPost]
    public JsonResult Get(long id)
    {
      // Database.NewID marks an unsaved record, so the client gets a blank securable carrying that
      // ID, with empty strings rather than nulls for the text fields.
      var record = id == Database.NewID ? new Securable() { SecurableID = (short)Database.NewID, Name = string.Empty, Description = string.Empty } : Database.GetSecurable(id);

      return Json(record);
    }

    /// <summary>
    /// AJAX-POST web service that saves the properties of a securable to the database.
    /// </summary>
    /// <param name="value">The object type to update.</param>
    [HttpPost] // Only allow HTTP POST.
    public JsonResult Save(Securable value)
    {
      var success = true;
      string message = null;

      try
      {
        // A record still carrying NewID has never been stored, so it is inserted; any other ID
        // updates the existing row.
        if (value.SecurableID == Database.NewID)
        {
          Database.Insert(value);
        }
        else
        {
          Database.Update(value);
        }

        // Insert and Update only stage changes; nothing is written until Save runs, and a failure
        // here is caught below like any other.
        Database.Save();
      }
      catch (global::System.Exception ex)
      {
        success = false;
        // A duplicate-key failure gets a readable message; any other error passes its own message
        // through unchanged.
        message = (ex.Message.Contains("Cannot insert duplicate key")) ? "The securable you are trying to save already exists" : ex.Message;
      }

      return Json(new { Success = success, Message = message });
    }

    [HttpPost] // Only allow HTTP POST.
    public JsonResult Delete(Securable value)
    {
      // Deleting only flags the record as cancelled and saves it through the normal path, so the
      // row stays in the database.
      value.IsCancelled = true;
      return Save(value);
    }
  }
}
