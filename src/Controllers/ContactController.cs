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
            string name = Request["Name"];
            string email = Request["Email"];
            string phonenumber = Request["Phone"];
            string contactText = Request["Text"];

            ContactU ct = new ContactU();
            ct.Name = name;
            ct.Email = email;
            ct.Phone = phonenumber;
            ct.Text = contactText;
            de.ContactUs.Add(ct);
            de.SaveChanges();
            return RedirectToAction("Contact");
        }
    }
}
