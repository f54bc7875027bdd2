using System.Linq;
using System.Web.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Report;
using Lannera.Afx.Mvc;
using Lannera.Afx.Report;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Report
{
  /// <summary>
  /// This instance represents the server-side business logic that models the service that ReportSecurity communicates with.
  /// </summary>
  /// <remarks>
  /// Since this class inherits from Lannera.Afx.Mvc.Controller, this class does not need to directly inherit from System.Web.Mvc.Controller
  /// </remarks>
  public class ReportSecurityController : Controller<ReportDatabase>
  {
    /// <summary>
    /// Each controller instance creates its own ReportDatabase, which the base class exposes as
    /// Database.
    /// </summary>
    public ReportSecurityController()
      : base(new ReportDatabase())
    {
    }

    public ActionResult List() // this function MUST return a View
    {
      var model = new SecurityListModel();
      model.Securities = Database.GetSecurities();
      // The list page needs the roles and report definitions as well as the existing securities,
      // so all three are loaded together.
      model.Roles = Database.GetReportRoles();
      model.ReportDefinitions = Database.GetReportDefinitions();

      return View("~/Views/AfxAdmin/Report/ReportSecurity/List.cshtml", model);
    }

    /// <summary>
    /// AJAX-POST web service that returns a list of report securities.
    /// </summary>
    [HttpPost]
    public JsonResult GetList()
    {
      var results = Database.GetSecurities();
      return Json(results);
    }

    /// <summary>
    /// AJAX-POST web service that returns a report security.
    /// </summary>
    /// <param name="id">The primary key of the report security you would like to retieve.</param>
    [HttpPost]
    public JsonResult Get(long id)
    {
      // For NewID the client gets an empty security whose definition and role IDs both hold NewID.
      var record = id == Database.NewID ? new ReportSecurity()
      {
          ReportDefinitionID = (int)Database.NewID, RoleID = (short)Database.NewID
      } : Database.GetSecurity(id);

      // Roles are attached for the record's report definition in both branches, including a new record.
      record.Roles = Database.GetRoleByDefinition(record.ReportDefinitionID);

      return Json(record);
    }

    /// <summary>
    /// AJAX-POST web service that saves a report security.
    /// </summary>
    /// <param name="value">The object type to update.</param>
    [HttpPost] // Only allow HTTP POST.
    public JsonResult Save(ReportSecurity value)
    {
      var success = true;
      string message = null;
      try
      {
        // The current user's ID is passed with the security so the save is tied to who made it.
        Database.SaveSecurity(value, Profile.UserID);
      }
      catch (global::System.Exception ex)
      {
        success = false;
        // A duplicate-key failure gets a readable message; other errors keep their own message.
        message = (ex.Message.Contains("Cannot insert duplicate key")) ? "The Security you are trying to save already exists" : ex.Message;
      }

      return Json(new { Success = success, Message = message });
    }

    [HttpPost] // Only allow HTTP POST.
    public JsonResult Delete(ReportSecurity value)
    {
      // Delete shares the save path with no roles, so it takes away every role of the report
      // definition and returns the same success flag and message shape.
      value.Roles = null;
      return Save(value);
    }
  }
}
