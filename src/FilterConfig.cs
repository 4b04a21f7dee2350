/*
 * Registers HandleErrorAttribute as a global MVC filter, so unhandled action exceptions are routed
 * to the error view.
 */
using System.Web;
using System.Web.Mvc;

namespace FENSATOR
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
