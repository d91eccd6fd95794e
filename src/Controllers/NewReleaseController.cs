/*
 * Renders the NewRelease view; it has no model and no input.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class NewReleaseController : Controller
    {
        public ActionResult NewRelease()
        {
            return View();
        }

    }
}
