/*
 * Serves Spartan_Module_Object_Characteristic records over HTTP by handing each request to an
 * injected ISpartan_Module_Object_CharacteristicService and sending its result back as JSON. There
 * are four kinds of read: one record by key, all records, records filtered and ordered, and one
 * page plus a total count. Post inserts and Put updates. Every action needs an authenticated
 * caller. Before a write reaches the service, model validation is checked. A ServiceException
 * becomes a 500 carrying its message; otherwise the service's integer result is returned.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using Zalrimex.Services.Spartan_Module_Object_Characteristic;
    using Zalrimex.Core.Classes.Spartan_Module_Object_Characteristic;
    using Zalrimex.Core.Exceptions.Service;
    using System.Web.Http.Description;
    
    /// <summary>
    /// IgnoreApi keeps these routes out of ApiExplorer listings such as generated help pages, but
    /// routing still reaches them.
    /// </summary>
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class Spartan_Module_Object_CharacteristicController : BaseApiController
    {
        /// <summary>
        /// The dependency resolver supplies this service through the constructor, and every action
        /// hands all of its data work to it.
        /// </summary>
        private ISpartan_Module_Object_CharacteristicService service;

        public Spartan_Module_Object_CharacteristicController(ISpartan_Module_Object_CharacteristicService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Module_Object_Characteristic = this.service.GetByKey(id, false);

            // Because the JsonFormatter is passed explicitly, the body is JSON whatever the Accept
            // header asks for. The service's answer goes out with 200 as it is, and there is no
            // separate not-found branch here.
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Characteristic, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Module_Object_Characteristic = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Characteristic, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // where and order default to empty strings, so clients may leave them out of the query
            // string. For startRowIndex 20 and maximumRows 10, the service returns at most that
            // one page.
            Spartan_Module_Object_CharacteristicPagingModel objSpartan_Module_Object_CharacteristicPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // The count is a second service call with the same where but no order, since ordering
            // doesn't change how many rows match. It is the total across all pages: 53 matches
            // with a page size of 10 still give RowCount 53.
            objSpartan_Module_Object_CharacteristicPagingModel.RowCount = this.service.ListaSelAllCount(where);

            return this.Request.CreateResponse(HttpStatusCode.OK, objSpartan_Module_Object_CharacteristicPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Module_Object_Characteristics = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Characteristics, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varSpartan_Module_Object_Characteristic = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varSpartan_Module_Object_Characteristic, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Module_Object_Characteristic varSpartan_Module_Object_Characteristic)
        {
            if (this.ModelState.IsValid)
            {
                int result = -1;
                try
                {
                    result = this.service.Insert(varSpartan_Module_Object_Characteristic);
                }
                catch (ServiceException ex)
                {
                    // Only a ServiceException is caught, and it becomes a 500 with its message as
                    // the body. Any other exception leaves the action unhandled.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the error messages of every bound property into one flat sequence. For
                // example, two invalid fields with one error each produce a two-string list, sent
                // with 400.
                var errors = from v in this.ModelState.Values from error in v.Errors select error.ErrorMessage;

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, Spartan_Module_Object_Characteristic varSpartan_Module_Object_Characteristic)
        {
            if (this.ModelState.IsValid && id == varSpartan_Module_Object_Characteristic.Module_Object_Characteristic_Id)
            {
                int result = -1;
                try
                {
                    result = this.service.Update(varSpartan_Module_Object_Characteristic);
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
