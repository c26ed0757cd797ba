/*
 * Returns, as JSON with status 200, the additional menu entries that the injected service lists
 * for a user id and a language id.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Autofac;
using Zalrimex.Core.Classes.Spartan_Additional_Menu;
using Zalrimex.Services.Spartan_Additional_Menu;
using Zalrimex.Core.Classes.Spartan_User;
using Zalrimex.WebApi.Controllers;
using System.Collections.Generic;

namespace oAuth.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class SpartanAdditionalMenuController : BaseApiController
    {
        private ISpartan_Additional_Menu service;

        /// <summary>
        /// Handles all Spartan_Additional_Menu methods.
        /// </summary>
        /// <param name="service"></param>
        public SpartanAdditionalMenuController(ISpartan_Additional_Menu service)
        {
            this.service = service;
        }

        /// <summary>
        /// It has no verb attribute, so Web API's naming convention maps it to GET because its name
        /// starts with Get.
        /// </summary>
        public System.Net.Http.HttpResponseMessage GetMenu(int user, int languageId)
        {
            // There is no try/catch here, so a service failure propagates to the Web API pipeline
            // instead of becoming a handled response.
            IList<Spartan_Additional_Menu> response = service.GetMenu(user, languageId);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
