/*
 * Exposes create, read, update, delete and paged-list endpoints for Spartan_Metadata records under
 * api/Spartan_Metadata. Each authorized action hands the work to the injected service and wraps
 * its result in a JSON response. Write actions turn a ServiceException into a 500 carrying its
 * message, and turn invalid model state into a 400 carrying the joined validation errors. The
 * *Tunnel actions repeat the same operations over HTTP against another instance at the configured
 * DBBaseURL, authenticating with a header built from the caller's user and password. They build
 * their URLs from baseApi and the static ApiControllerUrl, both set in the constructor.
 */
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Spartan_Metadata;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Metadata;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// the Web API Controller Spartan_Metadata" data operations
    /// </summary>
    ///
    /// RUTA CONTROLADOR:  /api/Spartan_Metadata/xxxxx
    /// 
    /// Controlador API generado automáticamente con fecha  de 11/12/2019 22:20:54
    /// 
    /// Se exceptúa de generación automática:  SI
    ///
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_MetadataController : BaseApiController
    {
        private readonly ISpartan_MetadataService service;

        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor. If that key is missing, the
        /// indexer returns null and ToString throws, so the controller cannot be constructed.
        /// Tunnel URLs are plain concatenations such as baseApi + "api/Spartan_Metadata/GetAll", so
        /// the setting needs a trailing slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by every instance, and each construction writes the same value
        /// to it again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Spartan_MetadataController(ISpartan_MetadataService service)
        {
            this.service = service;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Metadata";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200; this action does no not-found
            // check of its own.
            Spartan_Metadata res = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var res = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls use the same where filter. The first returns only the requested
            // page, and the second sets RowCount to the total number of matching rows so the
            // client can page through the results.
            var data = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            data.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
		
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var res = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where,string order)
        {
            // This overload passes false plus the caller's filter and order; the parameterless
            // GetAll calls SelAll with no arguments.
            var res = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Metadata varSpartan_Metadata)
        {
            if (this.ModelState.IsValid)
            {
                // The "-1" is only a placeholder: either Insert's result replaces it, or the catch
                // returns before it is used.
                string operacion_resultado = "-1";
                try
                {
                    // Convert.ToString makes the response a JSON string rather than a number. For
                    // example, an Insert result of 15 is sent as "15". Only ServiceException is
                    // caught; any other exception propagates to the Web API pipeline.
                    operacion_resultado=Convert.ToString(service.Insert(varSpartan_Metadata));
                }
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                
                return Request.CreateResponse(HttpStatusCode.OK,operacion_resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // All validation errors are flattened into one string, for example "Field A
                // required | Field B too long".
                var message = string.Join(" | ", ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }

        }
		
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Metadata varSpartan_Metadata)
        {
            // The route id must equal the body's AttributeId. This prevents a request addressed to
            // one record from updating another.
            if (this.ModelState.IsValid && id == varSpartan_Metadata.AttributeId)
            {
                string operacion_resultado = "-1";
                try
                {
                    operacion_resultado=Convert.ToString(service.Update(varSpartan_Metadata));
                }
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, operacion_resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When the model is valid and only the ids differ, there are no errors to join, so
                // the 400 carries an empty message.
                var message = string.Join(" | ", ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string operacion_resultado = "-1";
            try
            {
                // Unlike Post and Put, there is no model validation here; the id goes straight to
                // the service.
                operacion_resultado=Convert.ToString(service.Delete(id));
            }
            catch (ServiceException e)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, operacion_resultado, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Assigning Headers replaces the client's whole header collection with the one built
            // from the supplied credentials.
            using (WebClient client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                string response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                // The remote JSON is parsed with JavaScriptSerializer and then serialized again by
                // this controller's JSON formatter.
                List<Spartan_Metadata> result = new JavaScriptSerializer().Deserialize<List<Spartan_Metadata>>(response);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (WebClient client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                string response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
                Spartan_Metadata result = new JavaScriptSerializer().Deserialize<Spartan_Metadata>(response);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
           
            // Unlike GetAllTunnel and GetTunnel, this sets UTF8 so the downloaded text decodes as
            // UTF-8.
            using (WebClient client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are escaped and left out when null or empty. For example,
                // startRowIndex 0, maximumRows 10, an empty Where and Order "Name" yield
                // "/ListaSelAll?startRowIndex=0&maximumRows=10&Order=Name".
                string response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The remote body goes back unparsed as text/plain, so the caller receives the
                // remote JSON exactly as it was sent.
                HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(response, Encoding.UTF8, "text/plain")
                };
                return resp;
            }
           
           
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Metadata emp, string user, string password)
        {

            using (WebClient client = new WebClient())
            {
                // The header collection is assigned first because the assignment replaces all
                // existing headers; Content-Type is then added to the new collection.
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";
                var empJson = new JavaScriptSerializer().Serialize(emp);
                string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", empJson);
                // The remote response text is wrapped as a JSON string value, not parsed, so the
                // caller receives it quoted.
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Metadata emp, string user, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";
                var empJson = new JavaScriptSerializer().Serialize(emp);
                // The query id comes from emp.AttributeId so that the remote Put's check that the
                // route id equals the body id passes.
                string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.AttributeId.ToString()), "PUT", empJson);
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";
                // DELETE is sent through UploadString with an empty body; the id travels only in
                // the query string.
                string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }
    }
}
