/*
 * Runs once at application start: hands Web API setup to WebApiConfig.Register, then adds the
 * global MVC filters.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;

namespace LoginContext
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }
    }
}
