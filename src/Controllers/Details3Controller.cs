/*
 * Renders the Details3 view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class Details3Controller : Controller
    {
        public ActionResult Details3()
        {
            return View();
        }

    }
}
