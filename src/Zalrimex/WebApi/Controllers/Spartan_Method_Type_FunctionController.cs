/*
 * Serves Spartan_Method_Type_Function records over HTTP as a thin layer over
 * ISpartan_Method_Type_FunctionService. Each action makes one service call, or two for the paged
 * listing, and turns the outcome into a response without changing the data. Queries return 200
 * with a JSON body, and the paged one also carries the total match count. Writes check model
 * binding before calling the service and report a ServiceException as 500 with its message. All
 * actions require an authorized user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Method_Type_Function;
using Zalrimex.Services.Spartan_Method_Type_Function;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Method_Type_FunctionController : BaseApiController
    {
        private ISpartan_Method_Type_FunctionService service;
        public Spartan_Method_Type_FunctionController(ISpartan_Method_Type_FunctionService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Callers without an authorized identity get 401 from the Authorize filter before the
        /// action runs.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            Spartan_Method_Type_Function varSpartan_Method_Type_Function = service.GetByKey(id);
            // The JSON formatter is given directly, which bypasses content negotiation; the status
            // is 200 whatever GetByKey returns for the id.
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_Function, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Method_Type_Function> varSpartan_Method_Type_FunctionList = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_FunctionList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings are passed through unchanged and default to empty when
            // omitted; the same where is reused for the count on the next line.
            Spartan_Method_Type_FunctionPagingModel varSpartan_Method_Type_FunctionPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varSpartan_Method_Type_FunctionPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_FunctionPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Method_Type_Function> varSpartan_Method_Type_FunctionList = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_FunctionList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overloads the parameterless GetAll; Web API picks this one when the request supplies
        /// where and order.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Method_Type_Function> varSpartan_Method_Type_FunctionList = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Method_Type_FunctionList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Method_Type_Function varSpartan_Method_Type_Function)
        {
            if (ModelState.IsValid)
            {
                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_Method_Type_Function);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // The 400 body is the list of error messages from every invalid field, not the
                // model itself.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int16 id, Spartan_Method_Type_Function varSpartan_Method_Type_Function)
        {
            // A mismatch between the route id and Method_Type_Function_Id is answered with 400
            // even when ModelState is valid; the message list is then empty because no binding
            // error was recorded.
            if (ModelState.IsValid && id == varSpartan_Method_Type_Function.Method_Type_Function_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_Method_Type_Function);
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
