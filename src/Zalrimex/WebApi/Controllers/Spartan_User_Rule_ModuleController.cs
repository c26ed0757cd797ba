/*
 * Exposes one record type over HTTP: each action hands its arguments to the injected service and
 * wraps the answer in an HttpResponseMessage. Reads come back as JSON with status 200. Insert,
 * update and delete map a ServiceException to status 500 with its message. Every action requires
 * an authorized caller, and the only state is the service reference set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Zalrimex.Services.Spartan_User_Rule_Module;
using Zalrimex.Core.Classes.Spartan_User_Rule_Module;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi keeps these actions out of the ApiExplorer description, so generated help pages
    /// omit them while routing still reaches them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Rule_ModuleController : BaseApiController
    {
        private ISpartan_User_Rule_ModuleService service;
        public Spartan_User_Rule_ModuleController(ISpartan_User_Rule_ModuleService service)
        {
            this.service = service;
        }
        /// <summary>
        /// The key parameter is a short, so the id must fit the 16-bit range. Whatever GetByKey
        /// returns is sent with 200, since there is no not-found branch here.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            Spartan_User_Rule_Module spartan_User_Rule_Module = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_Module, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_User_Rule_Module> spartan_User_Rule_ModuleList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_ModuleList, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "") 
        {
            Spartan_User_Rule_ModulePagingModel spartan_User_Rule_ModulePagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount from the page call is replaced by a count over the same where filter
            // without paging, so it reports all matches. With startRowIndex 20, maximumRows 10 and
            // 57 matching rows, the response holds that page and RowCount 57.
            spartan_User_Rule_ModulePagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_ModulePagingModel, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_User_Rule_Module> spartan_User_Rule_ModuleList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_ModuleList, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(String @where, String @order )
        {
            IList<Spartan_User_Rule_Module> spartan_User_Rule_ModuleList = service.SelAll(false, where , order );
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Rule_ModuleList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Rule_Module varSpartan_User_Rule_Module)
        {
            if (ModelState.IsValid)
            {
                // The -1 is never sent: Insert's return value replaces it, or a ServiceException
                // returns 500 first. Exceptions of other types are not caught here.
                int result = -1;
                try
                { 
                    result = service.Insert(varSpartan_User_Rule_Module);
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
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int16 id, Spartan_User_Rule_Module varSpartan_User_Rule_Module)
        {
            // The route id must match the body's User_Rule_Module_Id. A valid body with a
            // different id still falls to the else branch and gets 400 with an empty error list.
            if (ModelState.IsValid && id == varSpartan_User_Rule_Module.User_Rule_Module_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_User_Rule_Module);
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

        /// <summary>
        /// The second argument goes to the service unchanged with the key, and the boolean result
        /// is written through normal content negotiation.
        /// </summary>
        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(Int16 id, Int32 Spartan_User_Role)
        {
            Boolean result = false;
            try
            {
                result = service.Delete(id, Spartan_User_Role );
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
