/*
 * Exposes create, read, update, delete and paged listing of restriction-detail records over HTTP
 * by delegating each action to the injected service and wrapping its result in a JSON response.
 * The Tunnel actions carry no [Authorize]; they take a user name and password, obtain auth headers
 * from TokenManager, and call the matching authorized action at the configured base URL through
 * WebClient. They then hand back what that call returned. Both groups share the base URL read in
 * the constructor and the static controller path, so the constructor must have run before any
 * Tunnel action builds a request URL.
 */
using Zalrimex.Core.Classes.Spartan_BR_Event_Restrictions_Detail;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Event_Restrictions_Detail;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps every action of this controller out of the Web API explorer listing; routing is
    /// unaffected.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Event_Restrictions_DetailController : BaseApiController
    {
        #region Constructors, Service Declaration
        private ISpartan_BR_Event_Restrictions_DetailService service;
		/// <summary>
		/// Read from the DBBaseURL app setting and joined to ApiControllerUrl with no separator, so
		/// the setting must end with a slash for the URLs built below to be well formed.
		/// </summary>
		public string baseApi;

        /// <summary>
        /// Static, so every instance shares it; each construction assigns the same literal again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Event_Restrictions_DetailController(ISpartan_BR_Event_Restrictions_DetailService service)
        {
            this.service = service;
            // If the DBBaseURL setting is absent the indexer returns null and ToString throws, so
            // the controller cannot be built without it.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Event_Restrictions_Detail";
        }

        #endregion


        #region API Functions

        [Authorize]
        // Get a single Spartan_BR_Event_Restrictions_Detail by Id /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage Get(int id)
        {
            // The status is OK whatever GetByKey returns; this action has no not-found branch.
            var Spartan_BR_Event_Restrictions_Detail = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Event_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // Get all Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage GetAll()
        {
            var Spartan_BR_Event_Restrictions_Details = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Event_Restrictions_Details, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // Get all Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total are fetched by two separate service calls that share the same
            // where filter.
            var Spartan_BR_Event_Restrictions_Details = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount holds the count for the filter alone, not the page size, so a caller can
            // compute how many pages exist, for example a filtered total of 35 with maximumRows 10
            // gives four pages.
            Spartan_BR_Event_Restrictions_Details.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Event_Restrictions_Details, Configuration.Formatters.JsonFormatter);
        }

		/// <summary>
		/// Same JSON response shape as GetAll, but the data comes from the service's SelAllComplete
		/// call.
		/// </summary>
		[Authorize]
        // Get all Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage GetAllComplete()
        {
            var Spartan_BR_Event_Restrictions_Details = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Event_Restrictions_Details, Configuration.Formatters.JsonFormatter);
        }

		[Authorize]
        // Get all Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage GetAll(string where, string order)
        {
            var Spartan_BR_Event_Restrictions_Details = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Event_Restrictions_Details, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        
        // insert a new Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage Post(Spartan_BR_Event_Restrictions_Detail varSpartan_BR_Event_Restrictions_Detail)
        {
            // Only model-binding validation is checked here; any further rules are left to the
            // service.
            if (ModelState.IsValid)
            {
                string strReturn = "-1";
                try
                {
                    // The service result is turned into a string, so the client receives a JSON
                    // string even when Insert returns a number. The "-1" default never reaches the
                    // client, because a thrown exception leaves through the catch or propagates.
                    strReturn = Convert.ToString(service.Insert(varSpartan_BR_Event_Restrictions_Detail));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception type propagates to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strReturn, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every field's errors into one list of message strings for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

		[Authorize]
		[HttpPut]
        // update a new Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage Put(int id, Spartan_BR_Event_Restrictions_Detail varSpartan_BR_Event_Restrictions_Detail)
        {
            // The route id must equal the body's RestrictionId. A valid model with a mismatched id
            // also takes the else branch and gets a 400 whose error list is empty.
            if (ModelState.IsValid && id == varSpartan_BR_Event_Restrictions_Detail.RestrictionId)
            {
                string strReturn = "-1";
                try
                {
                    strReturn = Convert.ToString(service.Update(varSpartan_BR_Event_Restrictions_Detail));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strReturn, Configuration.Formatters.JsonFormatter);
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
            string strReturn = "-1";
            try
            {
                // Whatever Delete returns is sent back as a string with status OK, unless a
                // ServiceException turns the reply into a 500.
                strReturn = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strReturn, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Tunnel API Functions
		[HttpGet]
        // Get all Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage GetAllTunnel(string user, string password )
        {
            // The credentials come from the query string and are exchanged for headers that the
            // authorized GetAll accepts.
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);

            WebClient wc = new WebClient();
            wc.Headers = authHeaders;
            // WebClient throws a WebException on a non-success status, so a failed downstream call
            // surfaces as an exception here rather than as a passed-through status.
            var RetValue = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer js = new JavaScriptSerializer();
            // The downstream JSON is parsed into typed objects and then serialized again by the
            // JSON formatter.
            var obj = js.Deserialize<List<Spartan_BR_Event_Restrictions_Detail>>(RetValue);

            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

		// Get Spartan_BR_Event_Restrictions_Detail by Id /api/Spartan_BR_Event_Restrictions_Detail
		[HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Same round trip as GetAllTunnel, but the id goes into the query string and the
            // result is parsed as a single record.
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);

            WebClient wc = new WebClient();
            wc.Headers = authHeaders;
            var RetValue = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            JavaScriptSerializer js = new JavaScriptSerializer();
            var obj = js.Deserialize<Spartan_BR_Event_Restrictions_Detail>(RetValue);

            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);

        }
		
		// Get Spartan_BR_Event_Restrictions_Detail by Start Row and Max Rows
		[HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            
            System.Net.WebClient myWebClient = new System.Net.WebClient();
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);
            myWebClient.Headers = authHeaders;
            // Decodes the downstream body as UTF-8 before it is passed on unchanged.
            myWebClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty and are percent-encoded. A filter
            // of "a = 1" becomes "&Where=a%20%3D%201", so spaces and operators survive the query
            // string.
            string Retorno =
            myWebClient.DownloadString(
              baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +(string.IsNullOrEmpty(Where) ? "" :"&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" :"&Order=" + Uri.EscapeDataString(Order)));

            // The downstream JSON text is returned as-is with a text/plain content type; it is not
            // parsed, so RowCount and the rows pass through untouched.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(Retorno, Encoding.UTF8, "text/plain")
            };

            return response;
        }

		[HttpPost]
        // insert a new Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage PostTunnel(Spartan_BR_Event_Restrictions_Detail emp, string user, string password)
        {
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = authHeaders;
            // Set after the headers collection is replaced, because assigning Headers would
            // discard it.
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer js = new JavaScriptSerializer();
            var obj = js.Serialize(emp);

            // The body is the record serialized by JavaScriptSerializer; the reply is the
            // authorized Post's body as raw text.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", obj);

            // That raw text is wrapped as a JSON string value, so the client gets the downstream
            // JSON encoded once more rather than parsed.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

		[HttpPut]
        // update a new Spartan_BR_Event_Restrictions_Detail /api/Spartan_BR_Event_Restrictions_Detail
        public HttpResponseMessage PutTunnel(Spartan_BR_Event_Restrictions_Detail emp, string user, string password)
        {
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = authHeaders;
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer js = new JavaScriptSerializer();
            var obj = js.Serialize(emp);

            // The id in the URL is taken from the record itself, so it always matches and passes
            // Put's id check.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.RestrictionId), "PUT", obj);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var authHeaders = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = authHeaders;
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            // Sends DELETE with an empty body; the id travels only in the query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }
        
        #endregion
    }
}
