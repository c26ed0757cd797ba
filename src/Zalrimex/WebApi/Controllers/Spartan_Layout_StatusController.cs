/*
 * Provides the Spartan_Layout_Status HTTP actions, each a thin layer over
 * ISpartan_Layout_StatusService: read actions return the service result as JSON with 200, and
 * writes go through model-state validation before Insert or Update. Service failures of type
 * ServiceException become 500 responses carrying their message; invalid input becomes 400 with the
 * validation messages. The key is a short.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Layout_Status;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Layout_Status;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// To use this you have to use a header attribute for accesstoken.
    /// Use the Token.
    /// <code> 
    /// var client = new HttpClient();
    ///     client.BaseAddress = new Uri("http://localhost:28082");
    ///     client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
    ///     client.DefaultRequestHeaders.Add("Authorization", "bearer " + WebApiAccessToken);
    /// </code>
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Layout_StatusController : BaseApiController
    {
        /// <summary>
        /// Injected through the constructor; every action dereferences it, so the constructor must
        /// receive an instance.
        /// </summary>
        private readonly ISpartan_Layout_StatusService service;
        public Spartan_Layout_StatusController(ISpartan_Layout_StatusService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // Returns 200 even when the lookup finds nothing.
            Spartan_Layout_Status varSpartan_Layout_Status = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Layout_Status, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Layout_Status> varSpartan_Layout_Status = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Layout_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Layout_StatusPagingModel pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten with a count over the where filter alone, so for
            // startRowIndex 0 and maximumRows 25 the body can hold 25 rows while RowCount reports
            // 140.
            pagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, pagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // The list from SelAllComplete is returned unchanged with status 200.
            IList<Spartan_Layout_Status> varSpartan_Layout_Status = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Layout_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Runs when the request supplies both where and order; both go to SelAll unchanged.
            IList<Spartan_Layout_Status> varSpartan_Layout_Status = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Layout_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Layout_Status varSpartan_Layout_Status)
        {
            if (ModelState.IsValid)
            {
                // Placeholder for definite assignment; a successful Insert overwrites it before
                // the 200 response is built.
                int id = -1;
                try
                {
                    id = service.Insert(varSpartan_Layout_Status);
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Builds the 400 body from the messages of every model state error.
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Spartan_Layout_Status varSpartan_Layout_Status)
        {
            // The update runs only when binding is valid and the route id equals Layout_Status_Id;
            // a mismatch returns 400, whose list stays empty when binding itself reported nothing.
            if (ModelState.IsValid && id == varSpartan_Layout_Status.Layout_Status_Id)
            {
                int rowsAffected = -1;
                try
                {
                    rowsAffected = service.Update(varSpartan_Layout_Status);
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                // The 200 body is the count Update returned, not the updated record.
                return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
