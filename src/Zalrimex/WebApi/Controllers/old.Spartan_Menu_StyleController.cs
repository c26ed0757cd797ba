/*
 * Serves Spartan_Menu_Style records through the injected ISpartan_Menu_StyleService, with one
 * authorized action per read or write. Every read returns 200 with the service result written by
 * the JSON formatter, so the status does not depend on what the service returns. Post and Put
 * check ModelState before calling the service and return 400 with the collected error messages
 * when it fails. They map a ServiceException to 500 and otherwise return the integer the service
 * produced.
 */
using Zalrimex.Core.Classes.Spartan_Menu_Style;
using Zalrimex.Services.Spartan_Menu_Style;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from API explorer output while remaining reachable through routing.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Menu_StyleController : BaseApiController
    {
        private ISpartan_Menu_StyleService service;

        public Spartan_Menu_StyleController(ISpartan_Menu_StyleService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            var varSpartan_Menu_Style = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Menu_Style, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_Menu_Style = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Menu_Style, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Needed because the action name lacks a verb prefix and would otherwise not be matched to
        /// GET requests.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varSpartan_Menu_Style = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second call with only the where filter fills RowCount with the total match count,
            // which the paged list alone cannot report.
            varSpartan_Menu_Style.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Menu_Style, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_Menu_Style = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Menu_Style, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The where and order values are passed unchanged to the service, and this overload is
        /// matched when both appear in the query string.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varSpartan_Menu_Style = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Menu_Style, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Menu_Style varSpartan_Menu_Style)
        {
            if (ModelState.IsValid)
            {
                var index = -1;

                try
                {
                    index = service.Insert(varSpartan_Menu_Style);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    // The exception message becomes the 500 body, and exceptions of other types
                    // are not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, index, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var messages = ModelState.Values
                    .SelectMany(v => v.Errors)
                    .Select(error => error.ErrorMessage);

                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(short id, Spartan_Menu_Style varSpartan_Menu_Style)
        {
            // The id is checked against Menu_Style_Id. For id 3 and a body with Menu_Style_Id 4
            // the request gets a 400, and since ModelState is valid the message list is empty.
            if (ModelState.IsValid && id == varSpartan_Menu_Style.Menu_Style_Id)
            {
                var index = -1;

                try
                {
                    index = service.Update(varSpartan_Menu_Style);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // On success the integer returned by Update is the whole JSON body.
                return Request.CreateResponse(HttpStatusCode.OK, index, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var messages = ModelState.Values
                         .SelectMany(v => v.Errors)
                         .Select(error => error.ErrorMessage);

                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }
    }
}
