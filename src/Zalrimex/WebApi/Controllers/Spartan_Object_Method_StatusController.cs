/*
 * Routes HTTP requests for Spartan_Object_Method_Status records to
 * ISpartan_Object_Method_StatusService and packages each result as an HttpResponseMessage. Unlike
 * the int-keyed controllers in this document, Get and Put here bind the key as a short. Reads
 * return JSON with status OK. ListaSelAll calls the service twice, first for the page and then for
 * a count that fills the page model's RowCount. Post and Put accept a change only when ModelState
 * is valid, and Put additionally requires the route id to match the body's key. Service failures
 * surface as 500 and validation failures as 400. All actions are behind Authorize, and the
 * controller is hidden from API description listings.
 */
#region

using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Object_Method_Status;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Object_Method_Status;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    ///     Zalrimex.Core.Classes.Spartan_Object_Method_Status Controller class
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Object_Method_StatusController : BaseApiController
    {
        /// <summary>
        /// Held for the controller's lifetime. It is the sole path by which any action reaches
        /// stored data.
        /// </summary>
        private readonly ISpartan_Object_Method_StatusService service;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="service">Spartan_Object_Method_StatusService object</param>
        public Spartan_Object_Method_StatusController(
            ISpartan_Object_Method_StatusService service)
        {
            // Keeps the service handed over at construction, and no action replaces it afterwards.
            this.service = service;
        }


        /// <summary>
        ///     Method to return a given Spartan_Object_Method_Status
        /// </summary>

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The key is a short, so the route value must bind to a short before GetByKey is
            // called.
            Spartan_Object_Method_Status varSpartan_Object_Method_Status = service.GetByKey(id);

            // Answers OK with JSON for any lookup result. There is no not-found branch.
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Object_Method_Status,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///     Method to return all Spartan_Object_Method_Status objects as an IEnumerable
        /// </summary>
        /// <returns>IEnumerable with Spartan_Object_Method_Status objects</returns>

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered listing via SelAll. Requests carrying where and order go to the overload
            // further down.
            var IEnumeradorZalrimex_Object_Method_Status = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, IEnumeradorZalrimex_Object_Method_Status,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Marks the action as GET-capable. Without a leading verb in its name, Web API would
        /// otherwise assume POST.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order ="")
        {
            // Fetches the requested slice first. where and order fall back to empty strings when
            // the query omits them.
            Spartan_Object_Method_StatusPagingModel varSpartan_Object_Method_StatusPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Fills RowCount by a separate count that uses only where, so paging values such as
            // startRowIndex 0 and maximumRows 25 do not change it. The line needs the page model
            // from the previous call to be non-null.
            varSpartan_Object_Method_StatusPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK,varSpartan_Object_Method_StatusPagingModel,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///     Method to return all complete Spartan_Object_Method_Status objects as an IEnumerable
        /// </summary>
        /// <returns>IEnumerable with Spartan_Object_Method_Status objects</returns>

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Delegates to SelAllComplete, which is a separate service call from SelAll.
            var IEnumeradorZalrimex_Object_Method_Status = service.SelAllComplete();

            return Request.CreateResponse(HttpStatusCode.OK, IEnumeradorZalrimex_Object_Method_Status,
                Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Method to return filtered and ordered Spartan_Object_Method_Status objects as an IEnumerable
        /// </summary>
        /// <returns>IEnumerable with Spartan_Object_Method_Status objects</returns>

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Chosen when the query string holds both where and order. The values are passed by
            // name into SelAll.
            var IEnumerator = service.SelAll(where: where, order: order);

            return Request.CreateResponse(HttpStatusCode.OK, IEnumerator,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///     Method to post a new Zalrimex.Core.Classes.Spartan_Object_Method_Status object
        /// </summary>
        /// <param name="varSpartan_Object_Method_Status">Service model Spartan_Object_Method_Status</param>
        /// <returns>Response with status and the new id</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_Object_Method_Status varSpartan_Object_Method_Status)
        {
            // Validation runs before any service call, so an invalid body never triggers an
            // insert.
            if (ModelState.IsValid)
            {
                var id = -1;
                try
                {
                    id = service.Insert(varSpartan_Object_Method_Status);
                }
                catch (ServiceException se)
                {
                    // Turns a ServiceException from Insert into a 500 whose body is the exception
                    // message. Other exceptions are not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id,
                    Configuration.Formatters.JsonFormatter);
            }

            // Gathers every error message from all ModelState entries into the 400 body.
            var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }


        /// <summary>
        ///     Method to put a Zalrimex.Core.Classes.Spartan_Object_Method_Status
        /// </summary>
        /// <param name="varSpartan_Object_Method_Status">Service model Spartan_Object_Method_Status</param>
        /// <returns>Response with status and the update result</returns>
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, Spartan_Object_Method_Status varSpartan_Object_Method_Status)
        {
            // Rejects the request unless the model is valid and the short route id equals
            // Object_Method_Status_Id. For instance, id 2 with a body id of 2 proceeds, while id 2
            // with a body id of 9 gets a 400 with no messages.
            if (ModelState.IsValid && id == varSpartan_Object_Method_Status.Object_Method_Status_Id)
            {
                var id2 = -1;
                try
                {
                    id2 = service.Update(varSpartan_Object_Method_Status);
                }
                catch (ServiceException se)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                // Sends the result of Update as JSON with status OK.
                return Request.CreateResponse(HttpStatusCode.OK, id2,
                    Configuration.Formatters.JsonFormatter);
            }

            // Reached on invalid models and on id mismatches. A mismatch alone leaves this
            // sequence empty.
            var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
    }
}
