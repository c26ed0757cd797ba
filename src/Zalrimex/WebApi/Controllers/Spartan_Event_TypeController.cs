/*
 * Serves Spartan_Event_Type records through authorized HTTP actions that delegate straight to the
 * injected service. Each read wraps the service result in a JSON 200 response. The paged list
 * pairs a page query with a count query over the same where filter. Post and Put validate the
 * bound model first and return 400 with the validation messages on failure. A ServiceException
 * from the service becomes a 500 carrying its message, and success returns 200 with the service's
 * integer result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_Event_Type;
using Zalrimex.Services.Spartan_Event_Type;
using System.Web.Http.Description;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Excluded from API Explorer output, so these actions stay reachable but are left out of
	/// generated API descriptions.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_Event_TypeController : BaseApiController
    {
        /// <summary>
        /// The only state held; injected through the constructor and shared by all actions.
        /// </summary>
        private ISpartan_Event_TypeService service;

        public Spartan_Event_TypeController(ISpartan_Event_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            var result = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls with the same where: the first yields the requested page, the
            // second replaces RowCount with the total number of matching rows, which a client can
            // use to compute the page count.
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Used when both where and order are present in the request; the first argument is
            // fixed at false.
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Event_Type varSpartan_Event_Type)
        {
            HttpResponseMessage result = null;

            if (ModelState.IsValid)
            {
                // Stays -1 only until Insert returns; a ServiceException exits early with a 500,
                // and any other exception propagates out of the action.
                int i = -1;
                try
                {
                    i = service.Insert(varSpartan_Event_Type);
                }
                catch (ServiceException e)
                {
                    result = Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                    return result;
                }

                return Request.CreateResponse(HttpStatusCode.OK, i, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                IEnumerable<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, allErrors);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int16 id, Spartan_Event_Type varSpartan_Event_Type)
        {
            HttpResponseMessage result = null;


            // Besides model validity, the Int16 route id must match Event_Type_Id in the body; a
            // mismatch alone yields a 400 with an empty error list, because ModelState holds no
            // errors then.
            if (ModelState.IsValid && id == varSpartan_Event_Type.Event_Type_Id)
            {
                int i = -1;
                try
                {
                    i = service.Update(varSpartan_Event_Type);
                }
                catch (ServiceException e)
                {
                    result = Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                    return result;
                }
                return Request.CreateResponse(HttpStatusCode.OK, i, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                IEnumerable<string> allErrors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, allErrors);
            }
        }

    }
}
