/*
 * Handles HTTP reads and writes of Spartan_Module_Object_Method records, passing each one straight
 * to an ISpartan_Module_Object_MethodService. Get, the GetAll overloads, GetAllComplete and the
 * paged ListaSelAll each make one service call and return the result as JSON with 200. ListaSelAll
 * makes two calls, one for the page and one for the count. Post and Put only reach the service
 * when binding and validation succeed. For Put, the route id must also match the body's key. A
 * service failure becomes a 500 with its message.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using Zalrimex.Services.Spartan_Module_Object_Method;
    using Zalrimex.Core.Classes.Spartan_Module_Object_Method;
    using Zalrimex.Core.Exceptions.Service;
    using System.Web.Http.Description;
    
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class Spartan_Module_Object_MethodController : BaseApiController
    {
        private ISpartan_Module_Object_MethodService service;

        public Spartan_Module_Object_MethodController(ISpartan_Module_Object_MethodService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Module_Object_Method = this.service.GetByKey(id, false);

            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Method, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Module_Object_Method = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Method, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// [HttpGet] is needed because the name ListaSelAll has no verb prefix for Web API's
        /// name-based verb matching. Get, GetAll, Post and Put take their verbs from their names.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service receives the paging arguments and filter strings unchanged and builds
            // the page model.
            Spartan_Module_Object_MethodPagingModel objSpartan_Module_Object_MethodPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // RowCount comes only from this separate count, which uses the same where filter, so
            // it covers every match and not just the returned page.
            objSpartan_Module_Object_MethodPagingModel.RowCount = this.service.ListaSelAllCount(where);

            return this.Request.CreateResponse(HttpStatusCode.OK, objSpartan_Module_Object_MethodPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Module_Object_Methods = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Methods, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Web API chooses this overload over the parameterless GetAll when the query string
        /// supplies both where and order. Both strings go to the service unaltered.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varSpartan_Module_Object_Method = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Method, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Module_Object_Method varSpartan_Module_Object_Method)
        {
            // Binding and data-annotation errors are checked here, so an invalid body never
            // reaches Insert.
            if (this.ModelState.IsValid)
            {
                int result = -1;
                try
                {
                    // Insert's integer result becomes the body of the 200 response.
                    result = this.service.Insert(varSpartan_Module_Object_Method);
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in this.ModelState.Values from error in v.Errors select error.ErrorMessage;

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, Spartan_Module_Object_Method varSpartan_Module_Object_Method)
        {
            // The route id must equal the body's Module_Object_Method_Id. If the model is valid
            // but the ids differ, the else branch still answers 400, and the error list is then
            // empty. For example, PUT with id 5 and a body id of 7 returns 400 and [].
            if (this.ModelState.IsValid && id == varSpartan_Module_Object_Method.Module_Object_Method_Id)
            {
                int result = -1;
                try
                {
                    result = this.service.Update(varSpartan_Module_Object_Method);
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var errors = from v in this.ModelState.Values from error in v.Errors select error.ErrorMessage;

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
