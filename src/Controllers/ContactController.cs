/*
 * Shows the contact page and stores submitted contact messages through its own per-controller EF
 * context.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using FirstTry.Models;
using System.Net.Mail;

namespace FirstTry.Controllers
{
    public class ContactController : Controller
    {
        Database1Entities3 de = new Database1Entities3();
        //
        // GET: /Contact/

        public ActionResult Contact()
        {
            return View();
        }

        public ActionResult Add()
        {
            // Request[...] searches query string, form, cookies and server variables, and yields
            // null for any key that is absent.
            ContactU ct = new ContactU();
            ct.Name = Request["Name"];
            ct.Email = Request["Email"];
            ct.Phone = Request["Phone"];
            ct.Text = Request["Text"];
            de.ContactUs.Add(ct);
            de.SaveChanges();
            // Redirecting after the save means a browser refresh does not resubmit the message.
            return RedirectToAction("Contact");
        }
    }
}
