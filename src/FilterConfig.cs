/*
 * Registers a global MVC filter that handles errors thrown by actions.
 */
using System.Web;
using System.Web.Mvc;

namespace LoginContext
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
