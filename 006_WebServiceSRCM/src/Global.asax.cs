/*
 * Configures the MVC application at start-up: it registers areas, points Entity Framework's
 * default connection factory at LocalDB, adds a global error filter and maps the routes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Data.Entity;
using System.Web.Mvc;
using System.Web.Routing;
using System.Data.Entity.Infrastructure;
using CadConexion;
using System.Data.SqlClient;

namespace WebServiceSRCM
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // A bare URL resolves to controller Inicio, action Index, with id optional.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Inicio", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );

        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            // Set before any DbContext is created, since contexts without their own connection
            // string use this factory.
            Database.DefaultConnectionFactory = new SqlConnectionFactory(@"Data Source=(localdb)\v11.0; Integrated Security=True; MultipleActiveResultSets=True");
            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
