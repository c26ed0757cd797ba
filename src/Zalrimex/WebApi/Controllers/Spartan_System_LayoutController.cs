/*
 * Exposes layout records through GET, POST and PUT actions that delegate all data access to a
 * single injected service reference. Read actions return whatever the service yields, serialized
 * as JSON with status 200. The paged listing fills RowCount from a separate count query over the
 * same filter. POST and PUT reject invalid bound models with a 400 listing the binding errors, and
 * report ServiceException failures as 500 with the exception message.
 */
using Zalrimex.Core.Classes.Spartan_System_Layout;
using Zalrimex.Services.Spartan_System_Layout;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// This controller is excluded from API description, so help pages omit it while its actions
    /// stay routable.
    /// </summary>
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class Spartan_System_LayoutController : BaseApiController
    {
        /// <summary>
        /// Assigned once by constructor injection, this reference is used by every action for all
        /// reads and writes.
        /// </summary>
        private ISpartan_System_LayoutService service;

        // Constructor
        public Spartan_System_LayoutController(ISpartan_System_LayoutService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_System_Layout menu = this.service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, menu, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var liSpartan_System_Layout = this.service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_System_Layout, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var liSpartan_System_Layout = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // ListaSelAllCount sees only the where clause, so RowCount reports all matching rows
            // rather than the page size. For example, 57 matches paged 10 at a time from row 20
            // still give RowCount 57.
            liSpartan_System_Layout.RowCount = this.service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_System_Layout, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var liSpartan_System_Layout = this.service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_System_Layout, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var liSpartan_System_Layout = this.service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, liSpartan_System_Layout, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Spartan_System_Layout varSpartan_System_Layout)
        {
            int result;
            if (!ModelState.IsValid)
            {
                // Collects the error messages of every model property into one flat sequence that
                // becomes the 400 body.
                var errors1 = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors1);
            }

            result = -1;
            try
            {
                result = this.service.Insert(varSpartan_System_Layout);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_System_Layout varSpartan_System_Layout)
        {
            // The update runs only when binding succeeded and the URL id matches System_Layout_Id
            // in the body.
            if (ModelState.IsValid && id == varSpartan_System_Layout.System_Layout_Id)
            {
                int result;
                result = -1;
                try
                {
                    result = this.service.Update(varSpartan_System_Layout);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // This line also runs when only the ids differ. In that case ModelState holds no
            // errors, and the 400 body is an empty list.
            var errors2 = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors2);
        }
    }
}
