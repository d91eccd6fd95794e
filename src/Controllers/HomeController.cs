/*
 * Serves the home pages and saves gift voucher requests through the injected IGift service, which
 * Ninject binds to Gift.
 */
using System;
using System.Net.Mail;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class HomeController : Controller
    {
        private IGift igv;

        Database1Entities3 de = new Database1Entities3();

        public HomeController(IGift igift)
        {
            // Gift.save opens its own context for each call, so the save in GiftIndex does not go
            // through this controller's de field.
            igv = igift; //DI
        }

        public ActionResult GiftIndex(GiftVoucher g)
        {
            // On success the GiftIndex view is rendered without a model. On failure the bound
            // voucher goes back to the view so its errors can be shown.
            if (ModelState.IsValid)
            {
                igv.save(g);
                return View("GiftIndex");
            }

            return View(g);
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }

        public ActionResult ReadMore()
        {
            return View();
        }

        public ActionResult Gift()
        {
            return View();
        }

        public ActionResult ThanksForGiftVoucher()
        {
            return View();
        }

    }
}
