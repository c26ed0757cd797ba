/*
 * Offers HTTP access to Spartan_Module_Object records, keyed by int rather than short. Each action
 * forwards its arguments to an injected ISpartan_Module_ObjectService and wraps the outcome in a
 * JSON response. The paged listing makes a second service call to fill in the total row count.
 * Post and Put run model validation before calling the service, return a ServiceException's
 * message with a 500, and return validation messages with a 400.
 */
using Zalrimex.Core.Classes.Spartan_Module_Object;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Module_Object;
using Zalrimex.WebApi;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.WebApi.Controllers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Excluded from the API description that ApiExplorer produces; the endpoints stay reachable.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Module_ObjectController : BaseApiController
    {
        /// <summary>
        /// The only collaborator; it is assigned in the constructor and read by every action.
        /// </summary>
        private ISpartan_Module_ObjectService service;
        public Spartan_Module_ObjectController(ISpartan_Module_ObjectService service) {
            this.service = service;
        }
        [Authorize]
        public System.Net.Http.HttpResponseMessage Get(int id)
        {

            // The key is an int here, and the status is 200 for any value the service returns.
            var itemObj = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, itemObj, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]

        public HttpResponseMessage GetAll()
        {
            var itemObj = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, itemObj, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        [Authorize]
        public System.Net.Http.HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes first and is then given its RowCount from a count over the same where
            // filter, so a client can compute the page total from it, for example 57 rows at 10
            // per page gives 6 pages.
            Spartan_Module_ObjectPagingModel itemObj = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            itemObj.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, itemObj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]

        public HttpResponseMessage GetAllComplete()
        {
            var itemObj = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, itemObj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]

        public HttpResponseMessage GetAll(string where, string order)
        {
            // Both parameters lack defaults, so this overload is matched only when where and order
            // are both present in the request.
            var itemObj = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, itemObj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Module_Object varSpartan_Module_Object)
        {
            if (ModelState.IsValid)
            {

                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_Module_Object);
                }
                catch (ServiceException ex)
                {
                    // A ServiceException from Insert ends the request with a 500 carrying the
                    // exception text; other exception types are not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {

                // Gathers the error messages of every invalid field into one flat sequence, which
                // forms the 400 body.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);

            }

        }

        [System.Web.Http.HttpPut]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_Module_Object varSpartan_Module_Object )
        {
            // The int route id must equal Module_Object_Id in the body before Update runs. If they
            // differ while validation passed, the 400 returned has an empty message list.
            if (ModelState.IsValid && id == varSpartan_Module_Object.Module_Object_Id)
            {

                int result = -1;
                try
                {
                    result = service.Update(varSpartan_Module_Object);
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
