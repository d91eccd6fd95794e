/*
 * Handles sign-up, login and profile editing for RegUser rows. Verify checks username and
 * password, then stores the user's Id in Session["Id"]. Edit and EditOk compare the requested Id
 * with that session value and redirect to Login when they differ, so Verify must succeed first.
 * VerifyAdmin also requires Role "Admin" but sets no session value. Add creates users. For EF
 * validation errors it throws a chain of exceptions carrying every message.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class Login_SignUpController : Controller
    {

        Database1Entities3 de = new Database1Entities3();
        //
        // GET: /Login_SignUp/

        public ActionResult Login_signUp()
        {
            return View();
        }

        public ActionResult Admin()
        {
            return View();
        }

        public ActionResult Login()
        {
            return View();
        }

        public ActionResult Success()
        {
            return View();
        }

        public ActionResult SuccessAdmin()
        {
            return View();
        }

        public ActionResult error()
        {
            return View();
        }

        public ActionResult Edit(int id)
        {
            // int.Equals(object) is true only when the session holds a boxed int of the same
            // value. With no login, Session["Id"] is null, so the user is redirected.
            if (!id.Equals(Session["Id"])) return RedirectToAction("Login");
            // First throws if no row has this id.
            var rg = de.RegUsers.First(s => s.Id == id);
            return View(rg);
        }


        //Log In for REGUSER
        public ActionResult Verify()
        {
            string name = Request["Username"];
            string pass = Request["Password"];

            // Username and password are both matched exactly inside the query. Any match counts as
            // a successful login.
            var r = de.RegUsers.Where(x => x.Username.Equals(name) && x.Password.Equals(pass)).ToList();

            if (r.Count != 0)
            {
                // Only the first match's Id is kept. This value is what Edit and EditOk later
                // compare against.
                Session["Id"] = r[0].Id;
                return View("Success");
            }
            else
            {

                return RedirectToAction("error");
            }
        }

        //Log In for ADMIN
        public ActionResult VerifyAdmin()
        {
            string name = Request["Username"];
            string pass = Request["Password"];

            // Same check as Verify with the extra condition Role == "Admin". Success shows a view
            // without writing to the session.
            var r = de.RegUsers.Where(x => x.Username.Equals(name) && x.Password.Equals(pass) && x.Role == "Admin").ToList();

            if (r.Count != 0)
            {
                return View("SuccessAdmin");
            }
            else
            {

                return RedirectToAction("error");
            }
        }


        public ActionResult EditOk(RegUser ru)
        {
            // The check uses the bound ru.Id, but every field written below comes straight from
            // Request, not from ru.
            if (!ru.Id.Equals(Session["Id"])) return RedirectToAction("Login");
            // The entity is loaded through this context, so it is tracked. Changing its properties
            // is enough for SaveChanges to issue an update.
            var rg = de.RegUsers.First(s => s.Id == ru.Id);

            rg.FullName = Request["FullName"];
            rg.Username = Request["Username"];
            rg.Email = Request["Email"];
            rg.Password = Request["Password"];
            rg.ConformPassword = Request["ConformPassword"];
            rg.CardType = Request["CardType"];
            rg.CardNumber = Request["CardNumber"];

            de.SaveChanges();
            return RedirectToAction("Login_signUp");
        }

        /// <summary>
        /// Excluding Role stops the model binder from setting it from the request, so a new user
        /// cannot pick its own role.
        /// </summary>
        public ActionResult Add([Bind(Exclude = "Role")] RegUser u)
        {
            try
            {
                u.FullName = Request["FullName"];
                u.Username = Request["Username"];
                u.Email = Request["Email"];
                u.Password = Request["Password"];
                u.ConformPassword = Request["ConformPassword"];
                u.CardType = Request["CardType"];
                u.CardNumber = Request["CardNumber"];

                // ModelState was filled during binding, before the assignments above. Validation
                // therefore reflects the bound values, not the reassigned ones.
                if (ModelState.IsValid)
                {
                    de.RegUsers.Add(u);
                    de.SaveChanges();
                    return RedirectToAction("Login_signUp");
                }

                return View("Login_signUp");
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException EX)
            {
                System.Exception raise = EX;
                // Each validation error wraps the previous exception. With two errors, the outer
                // exception carries the second message, its inner carries the first, and the
                // innermost is the original DbEntityValidationException.
                foreach (var validationErrors in EX.EntityValidationErrors)
                {
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        string error = string.Format("{0}:{1}", validationErrors.Entry.Entity.ToString(),
                          validationError.ErrorMessage);
                        // Raising of exception     
                        raise = new System.InvalidOperationException(error, raise);
                    }
                }
                throw raise;
            }
        }
    }
}
