/*
 * Starts the MVC application. Application_Start registers decimal model binders and an extra view
 * engine, registers areas, then adds the global error filter and the URL routes, in that order.
 * Requests that match no explicit path fall to the Home controller's Default action.
 */
namespace Lannera.Afx.Admin.Web
{
    using global::System.Web.Mvc;
    using global::System.Web.Routing;

    using Lannera.Afx.Admin.Web.FrameworkExtensions;

    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Skips routing for favicon requests in any folder. The extension is matched
            // case-insensitively, so both images/favicon.ICO and favicon.gif bypass MVC.
            routes.IgnoreRoute("{*favicon}", new { favicon = @"(.*/)?favicon.([iI][cC][oO]|[gG][iI][fF])(/.*)?" });
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", folder = "Home", action = "Default", id = UrlParameter.Optional } // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            // Binders are looked up by exact type, so decimal? needs its own entry for nullable
            // parameters to use DecimalModelBinder.
            ModelBinders.Binders.Add(typeof(decimal), new DecimalModelBinder());
            ModelBinders.Binders.Add(typeof(decimal?), new DecimalModelBinder());

            // Add appends the custom engine after the default engines, so it is consulted only
            // when they find no view.
            ViewEngines.Engines.Add(new CustomViewEngine());

            AreaRegistration.RegisterAllAreas();

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
