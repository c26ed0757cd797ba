/*
 * Serves Spartan_Object records through authenticated Web API actions, each a thin pass-through to
 * the injected ISpartan_ObjectService. Read actions hand the service result straight to the JSON
 * formatter with status OK. The paged listing makes two service calls: one for the page and one
 * for the count under the same filter. Post and Put check the bound model first. They turn a
 * ServiceException into a 500 carrying its message and otherwise answer 400 with the collected
 * model-state messages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Spartan_Object;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Object;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Excluded from the API explorer, so these actions stay out of generated API descriptions but
    /// remain routable.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_ObjectController : BaseApiController
    {
        /// <summary>
        /// Assigned once by the constructor and used by every action; nothing here checks it for
        /// null.
        /// </summary>
        ISpartan_ObjectService service;

        public Spartan_ObjectController(ISpartan_ObjectService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch: whatever GetByKey returns, null included, goes out
            // with status OK.
            Spartan_Object Spartan_Object = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_Object, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Object> lstSpartan_Object = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_ObjectPagingModel clsSpartan_ObjectPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount on the returned page model is replaced by a separate count that receives
            // only the where filter, so startRowIndex and maximumRows have no influence on it.
            clsSpartan_ObjectPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, clsSpartan_ObjectPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Object> lstSpartan_Object = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Object> lstSpartan_Object = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Object, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Object varSpartan_Object)
        {
            // Only a valid model reaches Insert; a ServiceException becomes a 500 with its
            // message, and any other exception is left to propagate.
            if (ModelState.IsValid)
            {
                int id = -1;

                try
                {
                    id = service.Insert(varSpartan_Object);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every error of every model-state entry into one sequence of messages for
            // the 400 body.
            var errorList = (from item in ModelState.Values
                             from error in item.Errors
                             select error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_Object varSpartan_Object)
        {
            // The route id must equal the body's Object_Id. If the model is valid but the ids
            // differ, the 400 below carries an empty message list, because model state then holds
            // no errors.
            if (ModelState.IsValid && id == varSpartan_Object.Object_Id)
            {
                int numRowsAffected = -1;

                try
                {
                    numRowsAffected = service.Update(varSpartan_Object);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Update's result is returned unchanged, so a value of 0 still comes back with
                // status OK.
                return Request.CreateResponse(HttpStatusCode.OK, numRowsAffected, Configuration.Formatters.JsonFormatter);
            }

            var errorList = (from item in ModelState.Values
                             from error in item.Errors
                             select error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);

        }

    }
}
