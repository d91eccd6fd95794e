/*
 * Standard list, create, edit and delete actions for gift vouchers, all running against one EF
 * context owned by the controller instance. GET actions look up by key and answer 404 when nothing
 * is found. POST actions are protected by anti-forgery tokens, require valid model state, and
 * redirect to Index after saving. Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using FirstTry.Models;
using System.Net.Mail;
using System.ComponentModel.DataAnnotations;

namespace FirstTry.Controllers
{
    public class GiftController : Controller
    {
        /// <summary>
        /// Created with the controller and released in Dispose, so it lives for exactly one
        /// request.
        /// </summary>
        Database1Entities3 de = new Database1Entities3();
        //
        // GET: /Gift/

        public ActionResult Index()
        {
            return View(de.GiftVouchers.ToList());
        }

        /// <summary>
        /// With no id in the route, id is 0. Find(0) returns null unless some row has key 0, so the
        /// action answers 404.
        /// </summary>
        public ActionResult Details(int id = 0)
        {
            GiftVoucher g = de.GiftVouchers.Find(id);
            if (g == null)
            {
                return HttpNotFound();
            }
            return View(g);
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(GiftVoucher giftvoucher)
        {
            // If validation fails, the bound voucher is shown again so the form keeps the entered
            // values and displays its errors.
            if (ModelState.IsValid)
            {
                de.GiftVouchers.Add(giftvoucher);
                de.SaveChanges();
                return RedirectToAction("Index");
            }

            return View(giftvoucher);
        }

        public ActionResult Edit(int id = 0)
        {
            GiftVoucher g = de.GiftVouchers.Find(id);
            if (g == null)
            {
                return HttpNotFound();
            }
            return View(g);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(GiftVoucher giftvoucher)
        {
            if (ModelState.IsValid)
            {
                // The posted voucher is not tracked by this context. Marking it Modified attaches
                // it, and SaveChanges then writes every column using its Id as the key.
                de.Entry(giftvoucher).State = EntityState.Modified;
                de.SaveChanges();
                return RedirectToAction("Index");
            }
            else
            {
                return View(giftvoucher);
            }
       }

        public ActionResult Delete(int id = 0)
        {
            GiftVoucher g = de.GiftVouchers.Find(id);
            if (g == null)
            {
                return HttpNotFound();
            }
            return View(g);
        }

        /// <summary>
        /// ActionName maps this method to /Delete for POST. It needs a different C# name because it
        /// has the same signature as the GET Delete(int).
        /// </summary>
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(int id)
        {
            var g = de.GiftVouchers.Find(id);
            if (g == null)
            {
                return HttpNotFound();
            }
            de.GiftVouchers.Remove(g);
            de.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the context before the base cleanup.
            de.Dispose();
            base.Dispose(disposing);
        }
    }
}
