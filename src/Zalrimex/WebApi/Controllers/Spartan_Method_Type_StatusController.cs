/*
 * Maps HTTP requests for Spartan_Method_Type_Status records onto the injected
 * ISpartan_Method_Type_StatusService, which does all data access; the controller only validates,
 * calls and wraps. Get, GetAll, GetAllComplete and ListaSelAll return service results as JSON with
 * status 200. Post inserts and Put updates, and each returns the service's integer result, a 400
 * with validation messages, or a 500 with a ServiceException's message. The controller is excluded
 * from API description and needs an authorized caller on every action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Method_Type_Status;
using Zalrimex.Services.Spartan_Method_Type_Status;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Method_Type_StatusController : BaseApiController
    {
        /// <summary>
        /// Injected through the constructor; no other field exists, so each request depends only on
        /// this service and the request itself.
        /// </summary>
        private ISpartan_Method_Type_StatusService service;
        public Spartan_Method_Type_StatusController(ISpartan_Method_Type_StatusService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            Spartan_Method_Type_Status varSpartan_Method_Type_Status = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Method_Type_Status> varSpartan_Method_Type_StatusList = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_StatusList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Method_Type_StatusPagingModel varSpartan_Method_Type_StatusPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites whatever RowCount the page call set with the count of all rows matching
            // where, so clients can work out page totals from it.
            varSpartan_Method_Type_StatusPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_StatusPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Uses SelAllComplete instead of SelAll; the controller returns its list unchanged, so
            // any difference in content lies in the service.
            IList<Spartan_Method_Type_Status> varSpartan_Method_Type_StatusList = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_StatusList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Method_Type_Status> varSpartan_Method_Type_StatusList = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_StatusList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Method_Type_Status varSpartan_Method_Type_Status)
        {
            if (ModelState.IsValid)
            {
                // Placeholder only; the success path always overwrites it with Insert's return
                // value.
                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_Method_Type_Status);
                }
                catch (ServiceException ex)
                {
                    // Exceptions other than ServiceException are not caught here and propagate out
                    // of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int16 id, Spartan_Method_Type_Status varSpartan_Method_Type_Status)
        {
            // Both checks must pass before Update runs; a mismatched id, such as route 2 with body
            // 3, yields 400 without calling the service.
            if (ModelState.IsValid && id == varSpartan_Method_Type_Status.Method_Type_Status_Id)
            {
                int result = -1;
                try
                {
                    // Update's integer result is returned unchanged as the 200 body; the
                    // controller does not interpret it.
                    result = service.Update(varSpartan_Method_Type_Status);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }
    }
}
