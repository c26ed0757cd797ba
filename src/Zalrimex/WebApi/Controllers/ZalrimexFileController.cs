/*
 * Exposes insert, update and single-record read for ZalrimexFile records through the injected
 * service, and each endpoint requires authorization. The writes check model state first. Put also
 * requires the route id to equal File_Id, and either failure returns 400 with the collected
 * validation messages. A ServiceException becomes a 500 response carrying its message, and results
 * come back as JSON with 200.
 */
using Zalrimex.Core.Classes.ZalrimexFile;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.ZalrimexFile;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ZalrimexFileController : BaseApiController
    {
        private IZalrimexFileService service;

        public ZalrimexFileController(IZalrimexFileService service) { this.service = service; }

        [Authorize]
        public HttpResponseMessage Post(ZalrimexFile varZalrimexFile)
        {
            if (ModelState.IsValid)
            {
                long retVar = -1;

                try
                {
                    // The service returns a long, which is serialized as a JSON number, unlike the
                    // string results of the other controller.
                    retVar = service.Insert(varZalrimexFile);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retVar, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, ZalrimexFile varZalrimexFile)
        {
            // If the ids differ but the model is valid, the 400 branch returns an empty error
            // list.
            if (ModelState.IsValid && id == varZalrimexFile.File_Id)
            {
                long retVar = -1;

                try
                {
                    retVar = service.Update(varZalrimexFile);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retVar, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Get(int id)
        {
            // The lookup result is returned with 200 even when it is null; no not-found response
            // is produced.
            ZalrimexFile val = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, val, Configuration.Formatters.JsonFormatter);
        }
    }
}
