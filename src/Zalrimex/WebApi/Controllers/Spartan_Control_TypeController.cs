/*
 * Exposes Spartan_Control_Type records over HTTP by passing each authorized request to the
 * injected service and wrapping its result in a response. Reads return the service result as JSON
 * with status 200. The paged listing makes two service calls, one for the page and one for the
 * total count under the same filter. Writes check model binding first and answer 400 with the
 * collected validation messages, 500 with the message of a ServiceException, or otherwise 200 with
 * the integer the service returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_Control_Type;
using Zalrimex.Services.Spartan_Control_Type;
using System.Web.Http.Description;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Hidden from the API Explorer description, so generated help pages omit these actions while
	/// routing still reaches them.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_Control_TypeController : BaseApiController
    {
        /// <summary>
        /// Set once by constructor injection and used by every action; the controller keeps no
        /// other state.
        /// </summary>
        private ISpartan_Control_TypeService service;

        public Spartan_Control_TypeController(ISpartan_Control_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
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
            // The page is fetched first, then RowCount is overwritten with the count for the same
            // where filter, so clients get the total of matching rows rather than the size of this
            // page.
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

        /// <summary>
        /// Selected instead of the parameterless GetAll when the request carries both where and
        /// order; the leading false is passed to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Control_Type varSpartan_Control_Type)
        {
            HttpResponseMessage result = null;

            if (ModelState.IsValid)
            {
                // The -1 is only a placeholder: Insert's return value replaces it, and if Insert
                // throws a ServiceException the method returns before the value is used; other
                // exception types are not caught here.
                int i = -1;
                try
                {
                    i = service.Insert(varSpartan_Control_Type);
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
        public HttpResponseMessage Put(int id, Spartan_Control_Type varSpartan_Control_Type)
        {
            HttpResponseMessage result = null;


            // The route id must equal the body's Control_Type_Id; a mismatch with an otherwise
            // valid model also lands in the 400 branch, whose message list is then empty.
            if (ModelState.IsValid && id == varSpartan_Control_Type.Control_Type_Id)
            {
                int i = -1;
                try
                {
                    i = service.Update(varSpartan_Control_Type);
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
