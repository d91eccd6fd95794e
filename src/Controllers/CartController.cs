/*
 * Renders the Cart view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class CartController : Controller
    {
        public ActionResult Cart()
        {
            return View();
        }

    }
}
