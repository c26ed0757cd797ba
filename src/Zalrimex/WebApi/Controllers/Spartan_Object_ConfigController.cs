/*
 * Exposes Spartan_Object_Config records, keyed by an Int16 id, through authenticated Web API
 * actions that forward to the injected ISpartan_Object_ConfigService. Each read sends back the
 * service's result as JSON with status OK. The paged listing asks the service for a page and then
 * overwrites its RowCount with a separate count under the same where filter. Post and Put run only
 * on a valid model and convert a ServiceException into a 500 carrying its message. Other
 * rejections come back as 400 with the model-state messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Spartan_Object_Config;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Object_Config;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from the API explorer, so these actions do not appear in generated descriptions,
    /// though they stay routable.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Object_ConfigController : BaseApiController
    {
        /// <summary>
        /// Set by the constructor and shared by every action for the controller's lifetime.
        /// </summary>
        ISpartan_Object_ConfigService service;

        public Spartan_Object_ConfigController(ISpartan_Object_ConfigService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            // A missing record is not distinguished: GetByKey's result, null included, returns
            // with status OK.
            Spartan_Object_Config Spartan_Object_Config = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_Object_Config, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Object_Config> lstSpartan_Object_Config = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object_Config, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Object_ConfigPagingModel clsSpartan_Object_ConfigPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a count that sees only the where filter, so paging arguments
            // do not affect it.
            clsSpartan_Object_ConfigPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, clsSpartan_Object_ConfigPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Object_Config> lstSpartan_Object_Config = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object_Config, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Chosen over the parameterless GetAll when where and order are both present in the query
        /// string.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Object_Config> lstSpartan_Object_Config = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object_Config, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Object_Config varSpartan_Object_Config)
        {
            // Insert runs only for a valid model; a ServiceException is reported as a 500 with its
            // message, and anything else propagates.
            if (ModelState.IsValid)
            {
                int id = -1;

                try
                {
                    id = service.Insert(varSpartan_Object_Config);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            // Gathers each error message from each model-state entry into the body of the 400
            // response.
            var errorList = (from item in ModelState.Values
                             from error in item.Errors
                             select error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int16 id, Spartan_Object_Config varSpartan_Object_Config)
        {
            // The route id must equal Object_Config_Id in the body. When validation passes but the
            // ids differ, the 400 below lists no messages, because model state is empty of errors.
            if (ModelState.IsValid && id == varSpartan_Object_Config.Object_Config_Id)
            {
                int numRowsAffected = -1;

                try
                {
                    numRowsAffected = service.Update(varSpartan_Object_Config);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Whatever Update returns is sent unchanged with status OK, including 0.
                return Request.CreateResponse(HttpStatusCode.OK, numRowsAffected, Configuration.Formatters.JsonFormatter);
            }
            var errorList = (from item in ModelState.Values
                             from error in item.Errors
                             select error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);

        }

    }
}
