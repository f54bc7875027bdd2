using System.Web.Mvc;
using Lannera.Afx.Doc;
using Lannera.Afx.Mvc;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Doc
{
  /// <summary>
  /// This instance represents the server-side business logic that models the service that DocHome communicates with.
  /// </summary>
  /// <remarks>
  /// Since this class inherits from Lannera.Afx.Mvc.Controller, this class does not need to directly inherit from System.Web.Mvc.Controller
  /// </remarks>
  public class DocHomeController : Controller<DocDatabase>
  {
    /// <summary>
    /// Initializes a new instance of the DocHomeController class.
    /// </summary>
    public DocHomeController()
      : base(new DocDatabase())
    {
    }

    /// <summary>
    /// Web method that loads doc Controller/Home.
    /// </summary>
    public ActionResult Default() // this function MUST return a View
    {
      // The full view path is given because the view sits under Views/AfxAdmin/Doc rather than
      // where default view lookup for this controller would search.
      return View("~/Views/AfxAdmin/Doc/DocHome/Default.cshtml");
    }
  }
}
