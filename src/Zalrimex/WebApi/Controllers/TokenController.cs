/*
 * Provides an authorized endpoint that simply returns true, so a client can confirm that its token
 * is still accepted; API description output omits this controller.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [Authorize]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class TokenController : BaseApiController
    {
        #region AspNetUsers

        #region RefreshToken
        [HttpGet]
        public HttpResponseMessage RefeshTokenMain()
        {
            return Request.CreateResponse(HttpStatusCode.OK, true);
        }
        #endregion
        #endregion Token
    }
}
