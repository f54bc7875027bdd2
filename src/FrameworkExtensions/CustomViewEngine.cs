/*
 * Adds the admin area folders to Razor's partial view search, so partials can be found under the
 * per-area folders beneath AfxAdmin.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Lannera.Afx.Admin.Web.FrameworkExtensions
{
    public class CustomViewEngine : RazorViewEngine
    {
        public CustomViewEngine()
        {
            // Union keeps the built-in formats first and drops duplicates. Only partial views get
            // these paths.
            this.PartialViewLocationFormats = this.PartialViewLocationFormats.Union(CustomViewLocationFormats).ToArray();
        }

        public static string[] CustomViewLocationFormats
        {
            get
            {
                // {1} is the controller name and {0} the view name, so controller CrmQuerySource
                // and view Row give ~/Views/AfxAdmin/Crm/CrmQuerySource/Row.cshtml.
                return new[]
                {
                    "~/Views/AfxAdmin/Crm/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/Doc/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/Form/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/Integration/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/Report/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/Security/{1}/{0}.cshtml",
                    "~/Views/AfxAdmin/System/{1}/{0}.cshtml"
                };
            }
        }
    }
}
