/*
 * Registers Swagger documentation with one API version, v1, titled LoginContext, and its default
 * UI; the assembly attribute runs Register before the application starts.
 */
using System.Web.Http;
using WebActivatorEx;
using LoginContext;
using Swashbuckle.Application;

[assembly: PreApplicationStartMethod(typeof(SwaggerConfig), "Register")]

namespace LoginContext
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            GlobalConfiguration.Configuration.EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "LoginContext");
                })
                .EnableSwaggerUi(c =>
                {
                });
        }
    }
}
