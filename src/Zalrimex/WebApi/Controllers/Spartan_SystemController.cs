/*
 * Exposes system records through authorized Web API actions that delegate to the injected service
 * and return results with the JSON formatter. Records are keyed by a short, and the actions cover
 * reads, a paged listing with a total count, insert and update. Insert and update map a
 * ServiceException to status 500 and an invalid model to 400.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Services.Spartan_System;
using Zalrimex.Core.Classes.Spartan_System;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_SystemController : BaseApiController
    {
        private ISpartan_SystemService service;
        public Spartan_SystemController(ISpartan_SystemService service)
        {
            this.service = service;
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Get(short id)
        {

            // Returns 200 with whatever the service yields for the key, with no not-found check.
            Spartan_System item = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // RowCount comes from a second call with the same filter, so it is the total of
            // matching rows across all pages, e.g. 45, not the size of this page.
            Spartan_SystemPagingModel items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // where and order go to the service unchanged; the parameterless GetAll covers the
            // unfiltered case.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Post(Spartan_System varSpartan_System)
        {
            if (ModelState.IsValid)
            {
                // Insert returns an int here, which is sent as a JSON number; -1 is only the
                // initial value, because a ServiceException returns 500 first.
                int newId = -1;
                try
                {
                    newId = service.Insert(varSpartan_System);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Every field's validation messages are flattened into the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(short id, Spartan_System varSpartan_System)
        {
            // The short route id must equal System_Id; on a mismatch with a valid model, the 400
            // body carries no messages.
            if (ModelState.IsValid && id == varSpartan_System.System_Id)
            {
                int ret = -1;
                try
                {
                    // The int from Update is returned with 200; exceptions other than
                    // ServiceException propagate.
                    ret = service.Update(varSpartan_System);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                } 
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

    }
}
