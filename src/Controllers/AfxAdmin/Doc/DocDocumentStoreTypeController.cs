using System.Linq;
using System.Web.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc;
using Lannera.Afx.Doc;
using Lannera.Afx.Mvc;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
  /// <summary>
  /// This instance represents the server-side business logic that models the service that DocDocumentStoreType communicates with.
  /// </summary>
  /// <remarks>
  /// Since this class inherits from Lannera.Afx.Mvc.Controller, this class does not need to directly inherit from System.Web.Mvc.Controller
  /// </remarks>
  public class DocDocumentStoreTypeController : Controller<DocDatabase>
  {
    /// <summary>
    /// Initializes a new instance of the DocDocumentStoreTypeController class.
    /// </summary>
    public DocDocumentStoreTypeController()
      : base(new DocDatabase())
    {
    }

    public ActionResult List() // this function MUST return a View
    {
      var model = new DocumentStoreTypeListModel();
      // All document store types are loaded up front for the list view.
      model.DocumentStoreTypes = Database.GetDocumentStoreTypes();

      return View("~/Views/AfxAdmin/Doc/DocDocumentStoreType/List.cshtml", model);
    }

    /// <summary>
    /// AJAX-POST web service that returns a list of document store types.
    /// </summary>
    [HttpPost]
    public JsonResult GetList()
    {
      var results = Database.GetDocumentStoreTypes();
      return Json(results);
    }

    /// <summary>
    /// AJAX-POST web service that returns a documentStoreType.
    /// </summary>
    /// <param name="id">The primary key of the documentStoreType you would like to retrieve.</param>
    [HttpPost]
    public JsonResult Get(long id)
    {
      // Database.NewID marks an unsaved record; the client gets a new store type carrying that ID
      // so a later Save inserts it.
      var record = id == Database.NewID ? new DocumentStoreType() { DocumentStoreTypeID = (short)Database.NewID } : Database.GetDocumentStoreType(id);

      return Json(record);
    }

    /// <summary>
    /// AJAX-POST web service that saves the properties of a documentStoreType to the database.
    /// </summary>
    /// <param name="value">The object type to update.</param>
    [HttpPost] // Only allow HTTP POST.
    public JsonResult Save(DocumentStoreType value)
    {
      var success = true;
      string message = null;

      try
      {
        // A record still carrying NewID is inserted; any other ID updates the existing row.
        if (value.DocumentStoreTypeID == Database.NewID)
        {
          Database.Insert(value);
        }
        else
        {
          Database.Update(value);
        }

        // Insert and Update only stage changes; Save writes them, and its failures are reported
        // below.
        Database.Save();
      }
      catch (global::System.Exception ex)
      {
        success = false;
        // A duplicate-key failure gets a readable message; any other error passes its own message
        // through.
        message = (ex.Message.Contains("Cannot insert duplicate key")) ? "The document store type you are trying to save already exists" : ex.Message;
      }

      return Json(new { Success = success, Message = message });
    }
  }
}
