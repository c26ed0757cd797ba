/*
 * Issues and reads the Bearer tokens. CreateToken packs "Id_User|Username", protects it with
 * MachineKey under a fixed purpose and URL-encodes it. SendAsync reverses those steps on each
 * incoming request and, if they succeed, sets the username as the request, thread and HttpContext
 * user before passing the request on.
 */
using System;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using Zalrimex.Core.Classes.Spartan_User;

namespace oAuth.WebApi.Providers
{
    /// <summary>
    /// Emite y lee los tokens "Bearer": el usuario protegido con la machineKey de Web.config
    /// </summary>
    public class BearerTokenHandler : DelegatingHandler
    {
        /// <summary>
        /// Protect and Unprotect must use the same purpose; changing it makes every token already
        /// issued unreadable.
        /// </summary>
        private const string Purpose = "oAuth.WebApi.Bearer";

        public static string CreateToken(Spartan_User user)
        {
            var datos = Encoding.UTF8.GetBytes(user.Id_User + "|" + user.Username);
            return HttpServerUtility.UrlTokenEncode(MachineKey.Protect(datos, Purpose));
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var auth = request.Headers.Authorization;
            if (auth != null && "Bearer".Equals(auth.Scheme, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(auth.Parameter))
            {
                try
                {
                    var datos = MachineKey.Unprotect(HttpServerUtility.UrlTokenDecode(auth.Parameter) ?? new byte[0], Purpose);
                    // Splitting into at most two parts keeps a username that contains '|' whole;
                    // for example, "7|ana" gives "ana". Only the username is used, and the id is
                    // never read back.
                    var usuario = Encoding.UTF8.GetString(datos).Split(new[] { '|' }, 2)[1];
                    var principal = new GenericPrincipal(new GenericIdentity(usuario, "Bearer"), new string[0]);
                    request.GetRequestContext().Principal = principal;
                    Thread.CurrentPrincipal = principal;
                    if (HttpContext.Current != null)
                        HttpContext.Current.User = principal;
                }
                catch (Exception)
                {
                    // token inválido: el request sigue sin usuario y [Authorize] responde 401
                }
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
