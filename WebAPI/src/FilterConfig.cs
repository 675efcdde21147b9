/*
 * Adds an MVC HandleErrorAttribute to the global filter collection that the caller passes in.
 */
using System.Web;
using System.Web.Mvc;

namespace WebAPI
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
