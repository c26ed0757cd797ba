/*
 * Serves HTTP endpoints for Spartan_Function records by passing each request to an injected
 * ISpartan_FunctionService and wrapping the service's result in an HttpResponseMessage. Reads
 * answer 200 with a JSON body. The paged list makes two service calls: one for the rows and one
 * for the total count under the same filter. Writes check model state first, turn a
 * ServiceException into a 500 carrying its message, and otherwise return the service's integer
 * result. Every action requires an authenticated caller, and the controller is left out of API
 * explorer output.
 */
using Zalrimex.Core.Classes.Spartan_Function;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Function;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_FunctionController : BaseApiController
    {

        /// <summary>
        /// Assigned once in the constructor and used by every action; the controller keeps no other
        /// state between calls.
        /// </summary>
        private ISpartan_FunctionService service;

        public Spartan_FunctionController(ISpartan_FunctionService service)
        {
            this.service = service;
        }

        // GET api/<table>/5
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Function = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Functions = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Functions, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HttpGet is stated because the name does not begin with Get, so Web API's verb-by-name
        /// convention would not map it to GET.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varSpartan_FunctionPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count call gets the same where filter but none of the paging arguments, so
            // RowCount is set separately from the rows returned for the page.
            varSpartan_FunctionPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Spartan_FunctionPagingModel>(HttpStatusCode.OK, varSpartan_FunctionPagingModel, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Functions = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Functions, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<table>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload over the parameterless GetAll when the query string
            // carries where and order; both strings go to the service unchanged.
            var varSpartan_Functions = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Functions, Configuration.Formatters.JsonFormatter);
        }

        // POST api/<table>
        [Authorize]
        public HttpResponseMessage Post([FromBody]Spartan_Function varSpartan_Function)
        {
            if (ModelState.IsValid)
            {
                // The -1 is never sent: Insert either assigns id or throws, and a ServiceException
                // leaves through the catch.
                int id = -1;

                try
                {
                    id = service.Insert(varSpartan_Function);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is converted; its message becomes the 500 body,
                    // formatted by content negotiation rather than the JSON formatter used on
                    // success. Other exception types propagate out of the action.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects the error messages of every model-state entry into one sequence for the
                // 400 body.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/<table>/5
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, [FromBody]Spartan_Function varSpartan_Function)
        {
            // The route id must match the body's Function_Id, and the model must be valid. If only
            // the ids differ, ModelState holds no errors, so the 400 body is an empty list.
            if (ModelState.IsValid && id == varSpartan_Function.Function_Id)
            {
                int result = -1;

                try
                {
                    result = service.Update(varSpartan_Function);
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // result is whatever integer Update returns, passed back unchanged.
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
