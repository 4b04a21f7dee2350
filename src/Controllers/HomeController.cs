/*
 * Serves the MVC home page view and sets its title.
 */
using System.Web.Mvc;

namespace FENSATOR.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Title = "Fundo de Arte e Cultura";

            return View();
        }
    }
}
