/*
 * Handles HTTP requests for Spartan_Function_Characteristic_Config records. Each action delegates
 * to an injected ISpartan_Function_Characteristic_ConfigService and packages the result as an
 * HttpResponseMessage. GET variants cover one record by short key, all records, a where/order
 * filtered list, a "complete" list, and a page whose RowCount comes from a second, count-only
 * call. POST and PUT reject invalid models with a 400 listing the validation messages. They
 * convert a ServiceException into a 500 with its message, and on success return the integer the
 * service produced. Authorization is required on every action, and API explorer ignores the
 * controller.
 */
using Zalrimex.Core.Classes.Spartan_Function_Characteristic_Config;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Function_Characteristic_Config;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Function_Characteristic_ConfigController : BaseApiController
    {

        /// <summary>
        /// Injected through the constructor and reused by all actions; nothing else is stored on
        /// the instance.
        /// </summary>
        private ISpartan_Function_Characteristic_ConfigService service;

        public Spartan_Function_Characteristic_ConfigController(ISpartan_Function_Characteristic_ConfigService service)
        {
            this.service = service;
        }

        // GET api/<table>/5
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Function_Characteristic_Config = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristic_Config, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Function_Characteristic_Configs = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristic_Configs, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The explicit attribute makes this a GET action, since its name does not start with Get
        /// and Web API would not infer the verb.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varSpartan_Function_Characteristic_ConfigPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is fetched with a separate call that sees the where filter but no paging
            // values, and it replaces whatever RowCount the page model carried.
            varSpartan_Function_Characteristic_ConfigPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Spartan_Function_Characteristic_ConfigPagingModel>(HttpStatusCode.OK, varSpartan_Function_Characteristic_ConfigPagingModel, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Function_Characteristic_Configs = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristic_Configs, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Chosen over the parameterless GetAll when the request supplies where and order;
            // neither is checked here before reaching SelAll.
            var varSpartan_Function_Characteristic_Configs = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristic_Configs, Configuration.Formatters.JsonFormatter);
        }

        // POST api/<table>
        [Authorize]
        public HttpResponseMessage Post([FromBody]Spartan_Function_Characteristic_Config varSpartan_Function_Characteristic_Config)
        {
            if (ModelState.IsValid)
            {
                // Never reaches the response: Insert either sets id or throws, and the catch
                // returns on ServiceException.
                int id = -1;

                try
                {
                    id = service.Insert(varSpartan_Function_Characteristic_Config);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is translated into a 500 carrying its message, and
                    // that body goes through content negotiation instead of the JSON formatter.
                    // Any other exception escapes the action.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the messages of all model-state errors into one sequence returned as
                // the 400 body.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/<table>/5
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, [FromBody]Spartan_Function_Characteristic_Config varSpartan_Function_Characteristic_Config)
        {
            // The route id has to equal the body's Function_Characteristic_Config_Id, and the
            // model must be valid. A mismatch alone leaves ModelState empty, so the client
            // receives a 400 with an empty error list.
            if (ModelState.IsValid && id == varSpartan_Function_Characteristic_Config.Function_Characteristic_Config_Id)
            {
                int result = -1;

                try
                {
                    result = service.Update(varSpartan_Function_Characteristic_Config);
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Returns the service's Update result as-is, with no check of its value.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
