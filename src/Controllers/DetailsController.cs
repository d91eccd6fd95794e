/*
 * Renders the Details view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class DetailsController : Controller
    {
        public ActionResult Details()
        {
            return View();
        }

    }
}
