/*
 * Issues tokens: the posted username and password go to the authentication service, and a matching
 * user comes back as a token made by BearerTokenHandler.CreateToken. A missing body or a failed
 * match answers 401.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebApi.Providers;
using Zalrimex.Services.CustomAuthentication;

namespace oAuth.WebApi.Controllers
{
    /// <summary>
    /// Endpoint del token: POST api/Login/Token con SpartanUserLogin {username, password}
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class LoginController : ApiController
    {
        private readonly ICustomAuthenticationService service;

        public LoginController(ICustomAuthenticationService service)
        {
            this.service = service;
        }

        [HttpPost]
        public HttpResponseMessage Token(SpartanUserLogin login)
        {
            var user = login == null ? null : service.Authenticate(login.username, login.password);
            if (user == null)
                return Request.CreateResponse(HttpStatusCode.Unauthorized, "Usuario o contraseña incorrectos");
            // The JSON formatter writes the token as a quoted JSON string, which callers read back
            // with a string deserialize.
            return Request.CreateResponse(HttpStatusCode.OK, BearerTokenHandler.CreateToken(user), Configuration.Formatters.JsonFormatter);
        }
    }
}
