/*
 * Registers MVC filters that apply to every controller action in the application.
 */
using System.Web.Mvc;
using System.Web.Mvc.Async;

namespace FirstTry
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // HandleErrorAttribute renders the Error view for unhandled exceptions when custom
            // errors are turned on.
            filters.Add(new HandleErrorAttribute());
        }
    }
}
