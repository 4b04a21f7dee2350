/*
 * Sets MVC routing: requests for .axd handlers skip routing, and all other URLs map to
 * controller/action/id, defaulting to Home/Index with id optional.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace FENSATOR
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
