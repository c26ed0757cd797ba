/*
 * Exposes HTTP endpoints for Spartan_Method_Type records by handing each request to the injected
 * ISpartan_Method_TypeService and wrapping the result in an HttpResponseMessage. Reads return 200
 * with a JSON body. ListaSelAll makes two service calls: one for the page and one for the total
 * row count under the same filter. Post and Put validate the bound model first, turn a
 * ServiceException into a 500 with its message, and return the service's integer result as JSON.
 * Every action needs an authorized caller, and the controller is hidden from API description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Method_Type;
using Zalrimex.Services.Spartan_Method_Type;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from ApiExplorer, so help pages and generated API descriptions do not list these
    /// actions; routing is unaffected.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Method_TypeController : BaseApiController
    {
        /// <summary>
        /// The only state the controller keeps; it is set once by the constructor and used by every
        /// action.
        /// </summary>
        private ISpartan_Method_TypeService service;
        public Spartan_Method_TypeController(ISpartan_Method_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            Spartan_Method_Type varSpartan_Method_Type = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Method_Type> varSpartan_Method_TypeList = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_TypeList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Method_TypePagingModel varSpartan_Method_TypePagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a second query that uses only the where filter, so it counts all
            // matching rows, not just the page; for example, startRowIndex 20, maximumRows 10 and
            // 57 matches give up to 10 items with RowCount 57.
            varSpartan_Method_TypePagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_TypePagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Method_Type> varSpartan_Method_TypeList = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_TypeList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Method_Type> varSpartan_Method_TypeList = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_TypeList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Method_Type varSpartan_Method_Type)
        {
            if (ModelState.IsValid)
            {
                // The -1 never reaches the client from here, because either Insert assigns result
                // or the catch returns first.
                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_Method_Type);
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

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int16 id, Spartan_Method_Type varSpartan_Method_Type)
        {
            // The route id must equal the body's Method_Type_Id; with id 5 and a body id of 6, a
            // valid model still falls to the 400 branch, whose message list is then empty.
            if (ModelState.IsValid && id == varSpartan_Method_Type.Method_Type_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_Method_Type);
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
