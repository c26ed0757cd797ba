/*
 * Maps HTTP requests for token type records onto an injected service, holding nothing but that
 * service between calls. GET actions return a record by key, whole lists, a filtered and ordered
 * list, or a paged list whose RowCount comes from a second count call. Each reply is forced to
 * JSON. POST and PUT first require a valid bound model, and PUT also requires a matching key. They
 * then report service failures as 500 and success as 200 with the service's integer result.
 */
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    using Zalrimex.Core.Classes.Spartan_Token_Type;
    using Zalrimex.Services.Spartan_Token_Type;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Results;

    /// <summary>
    /// Hidden from Web API's API explorer, so description and help output skip these routes even
    /// though they stay callable.
    /// </summary>
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class Spartan_Token_TypeController : BaseApiController
    {
        /// <summary>
        /// This field is supplied through the constructor and shared by every action as the only
        /// path to the data.
        /// </summary>
        private ISpartan_Token_TypeService service;

        // Constructor
        public Spartan_Token_TypeController(ISpartan_Token_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            Spartan_Token_Type menu = this.service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, menu, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var liSpartan_Token_Type = this.service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_Token_Type, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The action name lacks a verb prefix, so this attribute is what lets GET requests reach
        /// it.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var liSpartan_Token_Type = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is counted with the same filter but without paging, so a caller can work
            // out the page count. For example, 57 matches with maximumRows 10 make six pages.
            liSpartan_Token_Type.RowCount = this.service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_Token_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var liSpartan_Token_Type = this.service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_Token_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var liSpartan_Token_Type = this.service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_Token_Type, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Spartan_Token_Type varSpartan_Token_Type)
        {
            int result;
            if (!ModelState.IsValid)
            {
                // Flattens every property's binding error messages into one sequence, which is
                // returned as the 400 body.
                var errors1 = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors1);
            }

            result = -1;
            try
            {
                // Only ServiceException is caught below; any other exception from Insert
                // propagates out of this action.
                result = this.service.Insert(varSpartan_Token_Type);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Spartan_Token_Type varSpartan_Token_Type)
        {
            // Both conditions must hold: binding succeeded and the URL id equals Token_Type_Id, so
            // the URL and the payload cannot refer to different records.
            if (ModelState.IsValid && id == varSpartan_Token_Type.Token_Type_Id)
            {
                int result;
                result = -1;
                try
                {
                    result = this.service.Update(varSpartan_Token_Type);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Handles both failed validation and mismatched ids. With valid binding but different
            // ids, the error sequence is empty, so the 400 body is an empty list.
            var errors2 = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors2);
        }
    }
}
