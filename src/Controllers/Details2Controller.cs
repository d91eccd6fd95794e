/*
 * Renders the Details2 view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class Details2Controller : Controller
    {
        public ActionResult Details2()
        {
            return View();
        }

    }
}
