using System.Web.Mvc;
using Lannera.Afx.Mvc;
using Lannera.Afx.Sys;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.System
{
  /// <summary>
  /// This instance represents the server-side business logic that models the service that SystemHome communicates with.
  /// </summary>
  /// <remarks>
  /// Since this class inherits from Lannera.Afx.Mvc.Controller, this class does not need to directly inherit from System.Web.Mvc.Controller
  /// </remarks>
  public class SystemHomeController : Controller<SysDatabase>
  {
    /// <summary>
    /// Initializes a new instance of the SystemHomeController class.
    /// </summary>
    public SystemHomeController()
      : base(new SysDatabase())
    {
    }

    /// <summary>
    /// Web method that loads system Controller/Home.
    /// </summary>
    public ActionResult Default() // this function MUST return a View
    {
      // The full view path is given because the view sits under Views/AfxAdmin/System rather than
      // where default view lookup for this controller would search.
      return View("~/Views/AfxAdmin/System/SystemHome/Default.cshtml");
    }
  }
}
