/*
 * Routes create, read, update and delete requests for one record type, whose key is an Int32, to
 * the injected service and returns each result as an HttpResponseMessage. Lookups and list queries
 * pass straight through and answer 200 in JSON. The write actions check model state first, then
 * call the service and report a ServiceException as 500 carrying its message. Every action carries
 * [Authorize], and the controller holds nothing but the service reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Zalrimex.Services.Spartan_User_Rule_Module_Object;
using Zalrimex.Core.Classes.Spartan_User_Rule_Module_Object;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Rule_Module_ObjectController : BaseApiController
    {
        /// <summary>
        /// Set only in the constructor from the injected interface, so how records are stored and
        /// filtered depends on whichever implementation is passed in.
        /// </summary>
        private ISpartan_User_Rule_Module_ObjectService service;
        public Spartan_User_Rule_Module_ObjectController(ISpartan_User_Rule_Module_ObjectService service)
        {
            this.service = service;
        }
        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            Spartan_User_Rule_Module_Object spartan_User_Rule_Module_Object = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module_Object, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_User_Rule_Module_Object> spartan_User_Rule_Module_ObjectList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module_ObjectList, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// The same where string feeds both service calls, so the page and its RowCount describe
        /// one filtered set. Order only affects the page, and empty strings are passed when the
        /// query omits where or order.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "") 
        {
            Spartan_User_Rule_Module_ObjectPagingModel spartan_User_Rule_Module_ObjectPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            spartan_User_Rule_Module_ObjectPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module_ObjectPagingModel, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_User_Rule_Module_Object> spartan_User_Rule_Module_ObjectList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module_ObjectList, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Action selection picks this overload over the parameterless GetAll when the query string
        /// carries where and order. Both values pass to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(String @where, String @order )
        {
            IList<Spartan_User_Rule_Module_Object> spartan_User_Rule_Module_ObjectList = service.SelAll(false, where , order );
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module_ObjectList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Rule_Module_Object varSpartan_User_Rule_Module_Object)
        {
            // A body that fails binding or validation skips the service entirely and gets 400. The
            // response content is every error message from all model-state entries, flattened into
            // one sequence.
            if (ModelState.IsValid)
            {
                int result = -1;
                try
                { 
                    result = service.Insert(varSpartan_User_Rule_Module_Object);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 with its message. Any other
                    // exception is left unhandled by this action.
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
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int32 id, Spartan_User_Rule_Module_Object varSpartan_User_Rule_Module_Object)
        {
            // Both conditions gate the update: an invalid body or a route id that differs from
            // User_Rule_Module_Object_Id returns 400, the latter with no error messages.
            if (ModelState.IsValid && id == varSpartan_User_Rule_Module_Object.User_Rule_Module_Object_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_User_Rule_Module_Object);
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
        public HttpResponseMessage Delete(Int32 id, Int32 spartanUserRole)
        {
            // The false is overwritten by Delete's answer or bypassed by the 500 return, so the
            // initial value never reaches the response.
            Boolean result = false;
            try
            {
                result = service.Delete(id, spartanUserRole);
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
