/*
 * Renders the Details4 view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class Details4Controller : Controller
    {
        public ActionResult Details4()
        {
            return View();
        }

    }
}
