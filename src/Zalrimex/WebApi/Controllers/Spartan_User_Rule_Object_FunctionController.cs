/*
 * Serves one record type keyed by Int32 through HTTP actions that delegate all data work to the
 * injected service. Reads hand the service result straight to the JSON formatter with status 200.
 * The paged read combines one call for the rows with a second call for the matching total. Writes
 * validate the bound body, call Insert, Update or Delete, and answer 500 with the message of any
 * ServiceException. All actions require [Authorize].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Zalrimex.Services.Spartan_User_Rule_Object_Function;
using Zalrimex.Core.Classes.Spartan_User_Rule_Object_Function;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Rule_Object_FunctionController : BaseApiController
    {
        private ISpartan_User_Rule_Object_FunctionService service;
        public Spartan_User_Rule_Object_FunctionController(ISpartan_User_Rule_Object_FunctionService service)
        {
            this.service = service;
        }
        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // A missing record is not turned into 404 here; the response is 200 with whatever
            // GetByKey yields.
            Spartan_User_Rule_Object_Function spartan_User_Rule_Object_Function = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Object_Function, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_User_Rule_Object_Function> spartan_User_Rule_Object_FunctionList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Object_FunctionList, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "") 
        {
            Spartan_User_Rule_Object_FunctionPagingModel spartan_User_Rule_Object_FunctionPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Assigned after the page call, this count overwrites RowCount with the total of rows
            // matching where. For example, maximumRows 25 over 130 matches returns a single page
            // with RowCount 130, which lets a client compute 6 pages.
            spartan_User_Rule_Object_FunctionPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Object_FunctionPagingModel, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_User_Rule_Object_Function> spartan_User_Rule_Object_FunctionList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Object_FunctionList, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(String @where, String @order )
        {
            // Unlike ListaSelAll, this returns the whole filtered list with no paging or count.
            IList<Spartan_User_Rule_Object_Function> spartan_User_Rule_Object_FunctionList = service.SelAll(false, where , order );
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Object_FunctionList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Rule_Object_Function varSpartan_User_Rule_Object_Function)
        {
            if (ModelState.IsValid)
            {
                // result holds Insert's return value, which is sent as JSON with 200. The -1 start
                // value is never used, because a ServiceException returns before it is read.
                int result = -1;
                try
                { 
                    result = service.Insert(varSpartan_User_Rule_Object_Function);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Model-state messages from every property are flattened into one list and sent
                // with 400.
                IEnumerable<string> errors = this.ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int32 id, Spartan_User_Rule_Object_Function varSpartan_User_Rule_Object_Function)
        {
            // The update runs only when the model is valid and the route id equals
            // User_Rule_Object_Function_Id. An id mismatch alone yields 400 with an empty message
            // list, since model state has no errors.
            if (ModelState.IsValid && id == varSpartan_User_Rule_Object_Function.User_Rule_Object_Function_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_User_Rule_Object_Function);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                IEnumerable<string> errors = this.ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(Int32 id, Int32 SpartanUserRule)
        {
            // Delete receives the key and SpartanUserRule unchanged. Its boolean is returned with
            // 200 without naming a formatter, so content negotiation picks the response format.
            Boolean result = false;
            try
            {
                result = service.Delete(id, SpartanUserRule );
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
