/*
 * Renders the Buy view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class BuyController : Controller
    {
        public ActionResult Buy()
        {
            return View();
        }

    }
}
