/*
 * Sets up Web API so that each request passes BearerTokenHandler, which sets its user from a
 * Bearer token, before routing. URLs name the action, as in api/Login/Token.
 */
using System.Web.Http;
using oAuth.WebApi.Providers;

namespace oAuth.WebApi
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Token "Bearer" de la cabecera Authorization -> usuario del request
            config.MessageHandlers.Add(new BearerTokenHandler());

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
