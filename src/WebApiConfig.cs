/*
 * Sets up Web API routing and request throttling. Attribute routes are mapped before the
 * conventional route, and a throttling handler checks every request against rate limits.
 */
using System.Web.Http;
using WebApiThrottle;

namespace LoginContext
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services

            // Web API routes
            
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
            
            
            // Default limits apply per IP, client and endpoint, and the login endpoint's rule
            // raises them. For example, a third login call in one second passes, while a third
            // call to another endpoint in one second exceeds the limit of two.
            var throttlePolicy = new ThrottlePolicy(perSecond: 2, perMinute: 20, perHour: 200)
            {
                IpThrottling = true,
                ClientThrottling = true,
                EndpointThrottling = true,
                EndpointRules = new System.Collections.Generic.Dictionary<string, RateLimits>
                {
                    { "api/login/user", new RateLimits { PerSecond = 10, PerMinute= 100, PerHour = 1000 } }
                }
            };
            var throttleHandler = new ThrottlingHandler() { Policy = throttlePolicy};
            config.MessageHandlers.Add(throttleHandler);
        }
    }
}
