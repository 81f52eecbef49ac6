/*
 * Logs in a user from a multipart form POST to api/login/user. It reads Username and Password, and
 * when both are non-empty it passes the trimmed values to the login call through the shared
 * circuit breaker; otherwise it returns null.
 */
using HttpMultipartParser;
using LoginContext.Helper;
using LoginMicroContext.Model;
using System;
using System.IO;
using System.Net.Http;
using System.Web.Http;

namespace LoginContext.Controllers
{
    [RoutePrefix("api/login")]
    public class LoginController : ApiController
    {
        [Route("user")]
        [HttpPost]
        public AuthenticatedUser UserLogin(HttpRequestMessage request)
        {
            Logger.Warning("User Login Started...", "UserLogin");
            Stream stream = request.Content.ReadAsStreamAsync().Result;
            var parser = new MultipartFormDataParser(stream);
            // Find matches names case-sensitively and returns the first match, and a missing field
            // gives null.
            string Username = parser.Parameters.Find(x => x.Name.Equals("Username"))?.Data;
            string Password = parser.Parameters.Find(x => x.Name.Equals("Password"))?.Data;
            if (!String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password))
                return AllPolicy.breaker.Execute(() => LoginMicroContext.Login.UserLogin(Username.Trim(), Password.Trim()));

            return null;
        }
    }
}
