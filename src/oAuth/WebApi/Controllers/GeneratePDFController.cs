/*
 * Serves two authorized GET endpoints. Each call reads the DefaultConnection connection string
 * from configuration. It passes that string, with the format id, record id and image directory, to
 * the injected PDF service. The PDF comes back as bytes and the HTML as a string, and each is
 * returned as JSON with status 200. Any exception becomes a 500 whose body is only the exception
 * message.
 */
using System;
using System.Net;
using System.Web.Http;
using Autofac;
using Zalrimex.WebApi.Controllers;
using Zalrimex.Services.GeneratePDF;
using Zalrimex.Core.Classes.Spartan_User;
using System.Configuration;
using System.Net.Http;

namespace oAuth.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class GeneratePDFController : BaseApiController
    {
        private IGeneratePDFService _IGeneratePDFService;

        public GeneratePDFController(IGeneratePDFService GeneratePDFService)
        {
            _IGeneratePDFService = GeneratePDFService;
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GeneratePdf(int idFormat, string RecordId, string ImgDirectory)
        {
            try
            {
                var connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                // The byte array goes through the JSON formatter, so clients receive the PDF as a
                // base64 string rather than as a raw file stream.
                byte[] obj = _IGeneratePDFService.GeneratePDF(connectionString,idFormat, RecordId, ImgDirectory);

                return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GenerateHtml(int idFormat, string RecordId, string ImgDirectory)
        {
            try
            {
                // If the entry is absent, the indexer returns null and reading ConnectionString
                // throws, so the catch turns that into a 500.
                var connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                string obj = _IGeneratePDFService.GenerateHTML(connectionString, idFormat, RecordId, ImgDirectory);

                return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
    }
}
