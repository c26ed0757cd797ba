/*
 * Exposes one log entity over HTTP in two ways. The authorized actions call the injected service
 * directly and wrap its results in JSON responses. The "Tunnel" actions carry no Authorize
 * attribute; they take a user name and password, get an authentication header from TokenManager,
 * and call the authorized actions of this same controller over HTTP at baseApi plus
 * ApiControllerUrl. The constructor fills both parts of that address, so it must run before any
 * tunnel call. Each write action follows one pattern: validate the model, call the service, and
 * turn a ServiceException into a 500 carrying its message.
 */
using Autofac.Integration.WebApi;
using Newtonsoft.Json;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_BR_Modifications_Log;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Modifications_Log;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Security.Cryptography.X509Certificates;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi keeps every action of this controller out of the ApiExplorer descriptions, so none
    /// of them show up in generated API help.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Modifications_LogController : BaseApiController
    {
        private ISpartan_BR_Modifications_LogService service;
        public string baseApi;

        /// <summary>
        /// Static, so one value is shared by every instance of this controller class; each
        /// constructor call writes the same string again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Modifications_LogController(ISpartan_BR_Modifications_LogService service)
        {
            this.service = service;
            // The tunnel actions append "api/..." straight onto this value, so the setting must
            // end with a slash. If the key is missing, the indexer returns null and the ToString
            // call throws, so the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Spartan_BR_Modifications_Log";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag goes to the service unchanged, and the entity it returns is sent as
            // JSON with status 200.
            Spartan_BR_Modifications_Log spartan_BR_Modifications_Log = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_BR_Modifications_Log, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_BR_Modifications_Log> list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_BR_Modifications_LogPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count is a second service call driven only by the where filter, so RowCount
            // holds all matching rows rather than the size of the page; it replaces whatever
            // RowCount the page call set.
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_BR_Modifications_Log> list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_BR_Modifications_Log> list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Modifications_Log varSpartan_BR_Modifications_Log)
        {
            if (ModelState.IsValid)
            {
                var result = "-1";
                try
                {
                    // The value Insert returns is converted to a string and sent as a JSON string.
                    // The "-1" default is replaced whenever Insert returns; if it throws, the
                    // method exits before using it.
                    result = Convert.ToString(service.Insert(varSpartan_BR_Modifications_Log));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is mapped here, to a 500 with its message; any other
                    // exception leaves the action unhandled.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every error of every model-state entry into one sequence of messages
                // for the 400 body.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Modifications_Log varSpartan_BR_Modifications_Log)
        {
            // Both conditions must hold. A valid body whose ModificationId differs from the id in
            // the URL also lands in the 400 branch, where the error list can then be empty because
            // the model itself had no errors.
            if (ModelState.IsValid && id == varSpartan_BR_Modifications_Log.ModificationId)
            {
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_BR_Modifications_Log));
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string result;
            // The client carries the header built from the caller's user and password. If the
            // inner call fails, DownloadString throws a WebException, and nothing here catches it.
            using (WebClient wc = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
                result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is parsed into entities and then serialized again by the JSON
            // formatter, rather than passed on as received.
            return Request.CreateResponse(HttpStatusCode.OK,
                new JavaScriptSerializer().Deserialize<List<Spartan_BR_Modifications_Log>>(result), Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string result;
            using (WebClient wc = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
                result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            return Request.CreateResponse(HttpStatusCode.OK,
                new JavaScriptSerializer().Deserialize<Spartan_BR_Modifications_Log>(result), Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string result;
            // UTF8 is set so non-ASCII text in the inner response decodes correctly. Where and
            // Order are appended only when non-empty and are escaped first, so a filter "a b & c"
            // is sent as "a%20b%20%26%20c" and its ampersand cannot split the query.
            using (WebClient wc = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
                result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The paging JSON from the inner call is passed through without parsing, so the caller
            // gets that body labelled text/plain.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Modifications_Log emp, string user, string password)
        {
            WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is assigned, because assigning Headers swaps in a whole new
            // collection and would drop a Content-Type set earlier.
            webclient.Headers["Content-Type"] = "application/json";
            var strJSON = (new JavaScriptSerializer()).Serialize(emp);
            // The body of the inner Post reply is kept as raw text and then sent through the JSON
            // formatter, so the caller receives it encoded as a JSON string once more.
            string result = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", strJSON);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Modifications_Log emp, string user, string password)
        {
            WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            var strJSON = (new JavaScriptSerializer()).Serialize(emp);
            // The query id is taken from the entity itself, so the inner Put's check that the id
            // matches ModificationId always passes for the request sent here.
            string result = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ModificationId), "PUT", strJSON);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }
		
		[HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
			WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
			
            // Uploads an empty body with the DELETE verb; the JSON Content-Type set above goes out
            // with it even though there is no content.
            string result = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }
    }

}
