using System.Web.Http;
using Newtonsoft.Json;

namespace FrameworkWebApi.App_Start
{
    /// <summary>
    /// Web API routes and formatters; the application's Startup derives from it.
    /// </summary>
    public class WebApiConfig
    {
        /// <summary>
        /// Attribute routes, then "api/{controller}/{id}" for the inherited CRUD actions; JSON only.
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });

            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
        }
    }
}
