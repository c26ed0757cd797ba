/*
 * Maps HTTP requests for type records onto an injected service, covering reads by key, unfiltered
 * and filtered lists, a paged list, inserts and updates. Every action demands an authenticated
 * caller. Each action returns what the service gives back as JSON with status 200. Both write
 * actions stop at invalid model binding with a 400, and turn a ServiceException into a 500
 * carrying its message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using Zalrimex.Services.Spartan_Function_Type;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Function_Type;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Excludes the controller from API explorer output, such as help pages, without changing how
    /// requests reach it.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Function_TypeController : BaseApiController
    {
        /// <summary>
        /// Holds the service passed to the constructor; every action reads it and none replaces it.
        /// </summary>
        private ISpartan_Function_TypeService service;

        public Spartan_Function_TypeController(ISpartan_Function_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // A null result from GetByKey is not turned into a 404; the caller gets 200 with a
            // null JSON body.
            Spartan_Function_Type varSpartan_Function_Type = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Function_Type> varSpartan_Function_Type = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        [HttpGet()]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {  
            // Two calls fill the model: rows for the requested window first, then RowCount from
            // ListaSelAllCount using only the filter. For instance, startRowIndex 0 and
            // maximumRows 25 with an empty filter return the first window, and RowCount carries
            // the figure the count call reports.
            Spartan_Function_TypePagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            model.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            // Uses SelAllComplete in place of SelAll; the returned list is serialized exactly as
            // the service supplies it.
            IList<Spartan_Function_Type> varSpartan_Function_Type = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Type, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selected over the parameterless GetAll when where and order both arrive in the query;
        /// the service applies them, and this action does not inspect them.
        /// </summary>
        [Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Function_Type> varSpartan_Function_Type = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Function_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage Post(Spartan_Function_Type varSpartan_Function_Type)
        {
            if (ModelState.IsValid)
            {
                int result = -1;

                try
                {
                    // The id or count that Insert returns is sent back as the body; a
                    // ServiceException short-circuits to a 500 instead.
                    result = service.Insert(varSpartan_Function_Type);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Every message from every invalid model state entry is collected into one list,
                // and the response format is left to content negotiation.
                var errorss = from v in ModelState.Values
                              from error in v.Errors
                              select error.ErrorMessage;

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorss);
            }
        }

        [Authorize()]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(short id, Spartan_Function_Type varSpartan_Function_Type)
        {
            // Checks binding first and then requires the route id to match Function_Type_Id. A PUT
            // to id 2 with body id 9 returns 400, and its list may be empty since no model error
            // was recorded.
            if (ModelState.IsValid && id == varSpartan_Function_Type.Function_Type_Id)
            {
                int result = -1;

                try
                {
                    result = service.Update(varSpartan_Function_Type);
                }
                catch (ServiceException ex)
                {
                    // Mirrors Post: only a ServiceException becomes a 500 with its message, and
                    // anything else thrown by Update is left uncaught.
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
