/*
 * Serves HTTP endpoints for Spartan_Object_Status records, keyed by a short id. Every action
 * forwards to the injected ISpartan_Object_StatusService and returns the service result as a JSON
 * response. Listing actions return 200 even for empty or null results. The paged listing fills its
 * row total through a second call that takes only the filter. Post validates model state and
 * returns the new id. Put also requires the route id to equal the body's Object_Status_Id. A
 * ServiceException raised by either write becomes a 500 carrying its message.
 */
using System.Web.Http;
using System.Web.Http.Description;
using System.Net.Http;
using Zalrimex.Core.Classes.Spartan_Object_Status;
using Zalrimex.Services.Spartan_Object_Status;
using Zalrimex.Core.Exceptions.Service;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi = true hides these actions from ApiExplorer, while routing still reaches them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Object_StatusController : BaseApiController
    {
        /// <summary>
        /// The single dependency, assigned once in the constructor and shared by all actions.
        /// </summary>
        private ISpartan_Object_StatusService service;

        public Spartan_Object_StatusController(ISpartan_Object_StatusService service) {
            this.service = service;
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Get(short id) {
            // The key is a short here, matching the Put signature, while Post reports the new id
            // as an int.
            Spartan_Object_Status varSpartan_Object_Status = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Object_Status, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll() {
            IList<Spartan_Object_Status> varListSpartan_Object_Status = service.SelAll();
            
            return Request.CreateResponse(HttpStatusCode.OK, varListSpartan_Object_Status, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The filter and sort strings are passed to the service untouched.
            Spartan_Object_StatusPagingModel varPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count over the same where clause, independent of the
            // page bounds. It reports the total matching rows, not the length of the page.
            varPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, varPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete() {
            // This action differs from GetAll only in calling SelAllComplete; what "complete" adds
            // is decided by the service.
            IList<Spartan_Object_Status> varListSpartan_Object_Status = service.SelAllComplete();
            
            return Request.CreateResponse(HttpStatusCode.OK, varListSpartan_Object_Status, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order) {
            // The false flag goes first, followed by the caller's filter and order strings exactly
            // as received.
            IList<Spartan_Object_Status> ListSpartan_Object_Status = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, ListSpartan_Object_Status, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_Object_Status varSpartan_Object_Status)
        {
            if (ModelState.IsValid)
            {
                // This placeholder is replaced by Insert's return, or the method leaves through
                // the catch before the response is built.
                int id = -1;
                try
                {
                    id = service.Insert(varSpartan_Object_Status);
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Other exception types are not caught here and propagate out of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);                
            }
            else
            {
                // Flattens all model-state errors into a sequence of message strings for the 400
                // response.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }            
        }
        
        [HttpPut]
        [AuthorizeAttribute]
        public HttpResponseMessage Put(short id, Spartan_Object_Status varSpartan_Object_Status)
        {
            // Both conditions must hold. A valid body whose Object_Status_Id differs from the
            // route id, for example route 3 and body 4, gets 400 with no messages, because model
            // state itself has no errors.
            if (ModelState.IsValid && id == varSpartan_Object_Status.Object_Status_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_Object_Status);
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Update's integer result passes straight to the client with 200.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);                
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
