/*
 * Exposes HTTP endpoints for Spartan_Function_Characteristic records, forwarding each action to an
 * injected ISpartan_Function_CharacteristicService and returning its output. Single-record,
 * full-list, filtered-list and "complete" reads each make one service call and answer 200 with
 * JSON. The paged read makes a second call to fill in the total count. POST and PUT run model
 * validation before touching the service, map ServiceException to a 500 with the exception
 * message, and return the inserted id or the update result on success. All actions carry
 * Authorize, and the class is excluded from API explorer listings.
 */
using Zalrimex.Core.Classes.Spartan_Function_Characteristic;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Function_Characteristic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Function_CharacteristicController : BaseApiController
    {

        /// <summary>
        /// The only state the controller holds; it comes from the constructor and is shared by all
        /// actions.
        /// </summary>
        private ISpartan_Function_CharacteristicService service;

        public Spartan_Function_CharacteristicController(ISpartan_Function_CharacteristicService service)
        {
            this.service = service;
        }

        // GET api/<table>/5
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Function_Characteristic = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristic, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Function_Characteristics = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristics, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Needed because this action's name lacks a Get prefix; without the attribute Web API
        /// would not route GET requests to it.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varSpartan_Function_CharacteristicPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten with the result of a separate count call. That call is given
            // only the where filter, not startRowIndex or maximumRows, so it is not limited to the
            // returned page.
            varSpartan_Function_CharacteristicPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Spartan_Function_CharacteristicPagingModel>(HttpStatusCode.OK, varSpartan_Function_CharacteristicPagingModel, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Function_Characteristics = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristics, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Selected instead of the parameterless GetAll when both where and order are present
            // in the query; they are forwarded to SelAll as-is.
            var varSpartan_Function_Characteristics = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Characteristics, Configuration.Formatters.JsonFormatter);
        }

        // POST api/<table>
        [Authorize]
        public HttpResponseMessage Post([FromBody]Spartan_Function_Characteristic varSpartan_Function_Characteristic)
        {
            if (ModelState.IsValid)
            {
                // Placeholder only: a successful Insert overwrites it, and a ServiceException
                // returns before it could be sent.
                int id = -1;

                try
                {
                    id = service.Insert(varSpartan_Function_Characteristic);
                }
                catch (ServiceException ex)
                {
                    // A ServiceException's message becomes the 500 body, negotiated rather than
                    // forced to JSON. Exceptions of any other type are not caught here.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers error messages from every model-state entry into one flat sequence used
                // as the 400 body.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/<table>/5
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, [FromBody]Spartan_Function_Characteristic varSpartan_Function_Characteristic)
        {
            // Both conditions must hold: a valid model, and a route id equal to the body's
            // Function_Characteristic value. When only the ids disagree there are no model-state
            // errors, and the 400 carries an empty list.
            if (ModelState.IsValid && id == varSpartan_Function_Characteristic.Function_Characteristic)
            {
                int result = -1;

                try
                {
                    result = service.Update(varSpartan_Function_Characteristic);
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // The integer from Update is returned without interpretation.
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
