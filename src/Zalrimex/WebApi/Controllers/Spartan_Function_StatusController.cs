/*
 * Provides an authenticated HTTP surface over an injected status service, with reads by key,
 * complete and filtered lists, paging, and insert and update. Each action calls the service once
 * and returns the result as JSON with status 200, except the paged list, which calls it twice.
 * Failed model binding produces a 400 with the collected error messages. A ServiceException raised
 * by a write produces a 500 with the exception's message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using Zalrimex.Services.Spartan_Function_Status;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Function_Status;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides these actions from the API explorer only; requests still route to them as usual.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Function_StatusController : BaseApiController
    {
        /// <summary>
        /// The single dependency, set by the constructor and shared across all actions.
        /// </summary>
        private ISpartan_Function_StatusService service;

        public Spartan_Function_StatusController(ISpartan_Function_StatusService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The key is a short, so a route value outside the short range fails binding before
            // this line runs; a null result is still sent with status 200.
            Spartan_Function_Status varSpartan_Function_Status = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Function_Status> varSpartan_Function_Status = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Status, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet()]
        [Authorize()]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {  
            // The row count comes from a second call, ListaSelAllCount, which receives only the
            // filter and not the order. It replaces any RowCount the page model already carried,
            // so a model returned with RowCount 0 is sent with the counted figure.
            Spartan_Function_StatusPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            model.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Function_Status> varSpartan_Function_Status = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Status, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Reached in place of the parameterless GetAll when the query supplies both where and
        /// order; both strings go to the service as given.
        /// </summary>
        [Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Function_Status> varSpartan_Function_Status = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage Post(Spartan_Function_Status varSpartan_Function_Status)
        {
            if (ModelState.IsValid)
            {
                // Starts at -1 but is always replaced by Insert's return value before the success
                // response, because a ServiceException returns early.
                int result = -1;

                try
                {
                    result = service.Insert(varSpartan_Function_Status);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers every error message from all model state entries into one flat list; the
                // 400 response is formatted by content negotiation, not forced to JSON.
                var errorss = from v in ModelState.Values
                              from error in v.Errors
                              select error.ErrorMessage;

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorss);
            }
        }

        [System.Web.Http.HttpPut]
        [Authorize()]
        public HttpResponseMessage Put(short id, Spartan_Function_Status varSpartan_Function_Status)
        {
            // Binding must be valid and the route id must equal Function_Status_Id. For example,
            // id 3 with a body Function_Status_Id of 3 proceeds, while 3 against 4 returns 400,
            // possibly with an empty error list.
            if (ModelState.IsValid && id == varSpartan_Function_Status.Function_Status_Id)
            {
                int result = -1;

                try
                {
                    result = service.Update(varSpartan_Function_Status);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is mapped to a 500 with its message; any other failure
                    // from Update propagates out of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errorss = from v in ModelState.Values
                              from error in v.Errors
                              select error.ErrorMessage;

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorss);
            }
        }
    }
}
