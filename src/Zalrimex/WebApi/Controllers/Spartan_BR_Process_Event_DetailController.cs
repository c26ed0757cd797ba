/*
 * Serves HTTP create, read, update, delete and paged listing for Spartan_BR_Process_Event_Detail
 * records, writing every response with the JSON formatter. The authorized actions call the
 * injected service directly. The Tunnel actions take a user and password, get authentication
 * headers from the token manager, and call this controller's own routes on the server named by the
 * DBBaseURL setting, relaying what comes back. The constructor sets baseApi and ApiControllerUrl,
 * which every Tunnel action needs to build its target address.
 */
using Zalrimex.Core.Classes.Spartan_BR_Process_Event_Detail;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Process_Event_Detail;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps this controller out of the generated API description, so none of its actions show in
    /// help or explorer pages.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Process_Event_DetailController : BaseApiController
    {
        /// <summary>
        /// Handles all data access for the non-Tunnel actions; it is supplied by dependency
        /// injection.
        /// </summary>
        private ISpartan_BR_Process_Event_DetailService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Process_Event_DetailController(ISpartan_BR_Process_Event_DetailService service)
        {
            this.service = service;
            // AppSettings returns null for a missing key, so without DBBaseURL the ToString call
            // throws and the controller cannot be built. The Tunnel actions join this value
            // directly to ApiControllerUrl with no separator, so it has to end in a slash.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The property is static, so every instance shares it; each construction writes the
            // same route prefix again.
            ApiControllerUrl = "api/Spartan_BR_Process_Event_Detail";
        }


        [Authorize]
        // GET api/Spartan_BR_Process_Event_Detail/5
        public HttpResponseMessage Get(int id)
        {
            // Whatever the service returns is sent with status 200, and the JSON formatter is
            // forced whatever the Accept header asks for.
            Spartan_BR_Process_Event_Detail varSpartan_BR_Process_Event_Detail = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET api/Spartan_BR_Process_Event_Detail
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_BR_Process_Event_Detail> varSpartan_BR_Process_Event_Detail = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Method that allows DataObject paging, returning results from a given row and within a range of how many items were requested.
        /// </summary>
        /// <param name="startRowIndex">Row number where pagination should start.</param>
        /// <param name="maximumRows">Total rows to return, starting from startRowIndex.</param>
        /// <param name="where">Used to filter DataObject with string where clause.</param>
        /// <param name="order">Order DataObject with string clause</param>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns the requested page first. The count is then taken separately
            // with the same filter, so RowCount gives the total number of matching rows, not the
            // size of the page. For example, startRowIndex 20 and maximumRows 10 give up to 10
            // rows, and a RowCount of 57 lets the client work out 6 pages.
            Spartan_BR_Process_Event_DetailPagingModel varSpartan_BR_Process_Event_DetailPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varSpartan_BR_Process_Event_DetailPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_DetailPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET api/Spartan_BR_Process_Event_Detail
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_BR_Process_Event_Detail> varSpartan_BR_Process_Event_Detail = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET api/Spartan_BR_Process_Event_Detail
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this GetAll overload over the one without parameters when the request
            // carries both where and order.
            IList<Spartan_BR_Process_Event_Detail> varSpartan_BR_Process_Event_Detail = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // POST api/Spartan_BR_Process_Event_Detail
        public HttpResponseMessage Post(Spartan_BR_Process_Event_Detail varSpartan_BR_Process_Event_Detail)
        {
            // ModelState holds the binding and validation results for the posted body; when it is
            // invalid, the else branch runs and nothing is inserted.
            if (ModelState.IsValid)
            {
                string Retorno = "-1";
                try
                {
                    // The insert result goes back as a string. A ServiceException becomes a 500
                    // response carrying its message, and any other exception passes on to the Web
                    // API pipeline.
                    Retorno = Convert.ToString(service.Insert(varSpartan_BR_Process_Event_Detail));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Retorno, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the error messages from every field into one flat list, which is sent
                // with status 400.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        // PUT api/Spartan_BR_Process_Event_Detail/5
        public HttpResponseMessage Put(int id, Spartan_BR_Process_Event_Detail varSpartan_BR_Process_Event_Detail)
        {
            // The id in the route must equal ProcessEventDetailId in the body. If the model is
            // valid but the ids differ, the else branch still runs, and the 400 response then
            // holds an empty error list.
            if (ModelState.IsValid && id == varSpartan_BR_Process_Event_Detail.ProcessEventDetailId)
            {
                string Retorno = "-1";
                try
                {
                    Retorno = Convert.ToString(service.Update(varSpartan_BR_Process_Event_Detail));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Retorno, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string Retorno = "-1";
            try
            {
                // Unlike Post and Put, Delete does no validation first and passes the id straight
                // to the service.
                Retorno = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Retorno, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel( string user, string password)
        {
            WebClient client = new WebClient();
            // The header collection from the token manager replaces the client's headers entirely;
            // it is built from the user and password passed in the query.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Calls the remote GetAll on this same controller route and reads the whole body as a
            // string.
            string JsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Spartan_BR_Process_Event_Detail> varSpartan_BR_Process_Event_Detail_List = new List<Spartan_BR_Process_Event_Detail>();
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            // The JSON is turned into objects here and then serialized again by the JSON formatter
            // on the way out.
            varSpartan_BR_Process_Event_Detail_List = jsSerializer.Deserialize<List<Spartan_BR_Process_Event_Detail>>(JsonResult);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail_List, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string of the remote Get, which answers with a single
            // record.
            string JsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Spartan_BR_Process_Event_Detail varSpartan_BR_Process_Event_Detail = new Spartan_BR_Process_Event_Detail();
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            varSpartan_BR_Process_Event_Detail = jsSerializer.Deserialize<Spartan_BR_Process_Event_Detail>(JsonResult);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Process_Event_Detail, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user,string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only here among the Tunnel actions, so that non-ASCII characters in the
            // remote body are decoded correctly before being passed on.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are added only when they are not empty. Each is escaped with
            // EscapeDataString, so spaces, quotes and ampersands in a filter clause cannot split
            // the query string.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote paging result is passed on as raw text/plain and is not deserialized, so
            // the client gets the remote JSON exactly as it came.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Process_Event_Detail emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This is set after the token headers are assigned, so it adds to them rather than
            // being overwritten.
            client.Headers["Content-Type"] = "application/json";
            string post_data = new JavaScriptSerializer().Serialize(emp);
            // The remote Post answer is a raw string, and wrapping it through the JSON formatter
            // sends it back as a quoted JSON string value.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", post_data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Process_Event_Detail emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string post_data = new JavaScriptSerializer().Serialize(emp);
            // The id in the query comes from the body's ProcessEventDetailId, so it always matches
            // the id check in Put.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ProcessEventDetailId.ToString()), "PUT", post_data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // The remote Delete takes its id from the query string, so the DELETE request is sent
            // with an empty body.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
