/*
 * Serves HTTP endpoints for Spartan_Object_Type records, keyed by a short id. Requests flow from
 * the action straight to the injected ISpartan_Object_TypeService, and the result is serialized
 * with the JSON formatter. Reads always answer 200 with whatever the service returned. The paged
 * read combines a page call with a separate count call. Writes first check model state and answer
 * 400 with the validation messages when it fails. Put also demands that the route id equal
 * Object_Type_Id. A ServiceException during a write becomes a 500 with its message.
 */
using System.Web.Http;
using System.Web.Http.Description;
using System.Net.Http;
using Zalrimex.Core.Classes.Spartan_Object_Type;
using Zalrimex.Services.Spartan_Object_Type;
using Zalrimex.Core.Exceptions.Service;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi = true keeps these actions out of ApiExplorer's generated descriptions.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Object_TypeController : BaseApiController
    {
        /// <summary>
        /// Injected service used by every action; the controller holds nothing else.
        /// </summary>
        private ISpartan_Object_TypeService service;

        public Spartan_Object_TypeController(ISpartan_Object_TypeService service) {
            this.service = service;
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Get(short id) {
            // A missing record is not turned into 404; the GetByKey result, even null, goes out
            // with 200.
            Spartan_Object_Type varSpartan_Object_Type = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Object_Type, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll() {
            IList<Spartan_Object_Type> varListSpartan_Object_Type = service.SelAll();
            
            return Request.CreateResponse(HttpStatusCode.OK, varListSpartan_Object_Type, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Paging bounds, filter and order go to the service unchanged.
            Spartan_Object_TypePagingModel varPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count call takes only where, so RowCount is the total matching rows, not the
            // page size. With 57 matches, RowCount is 57 whatever page was requested.
            varPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, varPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete() {
            // Calls SelAllComplete rather than SelAll; the difference is in the service.
            IList<Spartan_Object_Type> varListSpartan_Object_Type = service.SelAllComplete();
            
            return Request.CreateResponse(HttpStatusCode.OK, varListSpartan_Object_Type, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order) {
            // Forwards false and the raw where and order strings; building the query is left to
            // the service.
            IList<Spartan_Object_Type> ListSpartan_Object_Type = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, ListSpartan_Object_Type, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_Object_Type varSpartan_Object_Type)
        {
            if (ModelState.IsValid)
            {
                // Never sent as -1 from this method unless Insert returns -1, since a failure
                // returns from the catch.
                int id = -1;
                try
                {
                    id = service.Insert(varSpartan_Object_Type);
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Catches ServiceException only, replying 500 with its message; other
                    // exceptions propagate.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);                
            }
            else
            {
                // Collects every error message across all model-state entries into one list.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }            
        }
        
        [HttpPut]
        [AuthorizeAttribute]
        public HttpResponseMessage Put(short id, Spartan_Object_Type varSpartan_Object_Type)
        {
            // When the ids differ but the model is valid, the else branch still runs and returns
            // 400 with an empty list.
            if (ModelState.IsValid && id == varSpartan_Object_Type.Object_Type_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_Object_Type);
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Returns Update's int as is, with 200.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);                
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
