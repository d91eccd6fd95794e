/*
 * Category pages, plus an action that saves a book category. The ICategory dependency is injected
 * by Ninject (bound to Category), and the static pages only render their views.
 */
using System.Web.Mvc;
using FirstTry.Models;

namespace FirstTry.Controllers
{
    public class CategoriesController : Controller
    {
        private ICategory ic;
        /// <summary>
        /// Ninject fills this parameter, because the controller has no parameterless constructor.
        /// </summary>
        public CategoriesController(ICategory icat) //DI
        {
            this.ic = icat;
        }

        /// <summary>
        /// The model binder fills c from the request. The save runs only when validation passes.
        /// Both branches render the view named AddCategoryIndex, but only the valid branch stores
        /// the category.
        /// </summary>
        public ActionResult AddCategoryIndex(BookCategory c)
        {

            if (ModelState.IsValid)
            {
                ic.save(c);
                return View();
            }
            else
            {
                return View("AddCategoryIndex");
            }
        }


        public ActionResult Religious()
        {
            return View();
        }

        public ActionResult Fiction()
        {
            return View();
        }

        public ActionResult Education()
        {
            return View();
        }

        public ActionResult Health()
        {
            return View();
        }

        public ActionResult Computer()
        {
            return View();
        }

        public ActionResult Politics()
        {
            return View();
        }
    }
}
