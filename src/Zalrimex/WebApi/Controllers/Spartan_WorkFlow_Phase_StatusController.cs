/*
 * Exposes workflow phase status records over HTTP as direct actions and as tunnel actions. The
 * direct actions require authorization and pass each request to the injected service, returning
 * its result through the JSON formatter. The tunnel actions take a user and password and fetch
 * authentication headers for them from the token manager. They rebuild the matching direct
 * action's URL from baseApi and ApiControllerUrl, call it with WebClient, and relay the answer.
 * Tunnels therefore work only after the constructor has set both values.
 */
using Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Status;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_WorkFlow_Phase_Status;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides every action of this controller from API Explorer descriptions.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Phase_StatusController : BaseApiController
    {
        /// <summary>
        /// Supplied by the constructor; every direct action delegates to it.
        /// </summary>
        readonly ISpartan_WorkFlow_Phase_StatusService service;
        /// <summary>
        /// Tunnel actions join this to ApiControllerUrl with no separator, so the DBBaseURL setting
        /// must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and shared by all instances, but each construction writes the same relative path,
        /// so concurrent requests see a consistent value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_WorkFlow_Phase_StatusController(ISpartan_WorkFlow_Phase_StatusService service)
        {
            //instance of the service is expected to come from IOC
            this.service = service;
            // ToString is called on the setting itself, so construction fails if the DBBaseURL key
            // is absent.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = @"api/Spartan_WorkFlow_Phase_Status";
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The service's result is returned with status 200 as is; this action never produces a
            // not-found status.
            Spartan_WorkFlow_Phase_Status varSpartan_WorkFlow_Phase_Status = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Phase_Status, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_WorkFlow_Phase_Status> varSpartan_WorkFlow_Phase_Status = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Phase_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The paging model holds only the requested slice of rows.
            Spartan_WorkFlow_Phase_StatusPagingModel varSpartan_WorkFlow_Phase_Status = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count is a separate query using the same filter, so RowCount is the total of
            // matching rows, not the size of the returned page.
            varSpartan_WorkFlow_Phase_Status.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Phase_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_WorkFlow_Phase_Status> varSpartan_WorkFlow_Phase_Status = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Phase_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_WorkFlow_Phase_Status> varSpartan_WorkFlow_Phase_Status = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Phase_Status, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Phase_Status varSpartan_WorkFlow_Phase_Status)
        {
            // Binding or validation errors skip the insert entirely.
            if (ModelState.IsValid)
            {
                string results = "-1";
                try
                {
                    // The service's return value is converted to a string, so the client always
                    // receives a JSON string rather than a number.
                    results = Convert.ToString(service.Insert(varSpartan_WorkFlow_Phase_Status));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message; other exceptions
                    // propagate to Web API's default handling.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
            }


            // Flattens the errors of all bound properties into one list of messages for the 400
            // response.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(short id, Spartan_WorkFlow_Phase_Status varSpartan_WorkFlow_Phase_Status)
        {
            // The route id must equal the body's StatusId. A mismatch with otherwise valid input
            // still yields 400, with whatever errors ModelState holds.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Phase_Status.StatusId)
            {
                string results = "-1";
                try
                {
                    // As with Post, the service's result reaches the client as a string.
                    results = Convert.ToString(service.Update(varSpartan_WorkFlow_Phase_Status));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);



        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
            string results = "-1";
            try
            {
                // No model validation here; the id goes straight to the service.
                results = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        #region Cross domain methods

        /// <summary>
        /// Tunnel actions carry no Authorize attribute. Each one authenticates to the target URL
        /// using the credentials passed in the query.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient getClient = new WebClient();
            getClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Receives raw JSON text from GetAll, deserializes it into a list, then re-serializes
            // it through the JSON formatter.
            var resultString = getClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            var result = ser.Deserialize<List<Spartan_WorkFlow_Phase_Status>>(resultString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            WebClient getClient = new WebClient();
            getClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended unescaped; being a short, it contains only digits and an optional
            // minus sign.
            var resultString = getClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            var result = ser.Deserialize<Spartan_WorkFlow_Phase_Status>(resultString);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set explicitly here; the other tunnels use WebClient's default encoding.
            var webClient = new WebClient { Encoding = Encoding.UTF8 };
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are appended only when non-empty and are escaped, so a filter such
            // as a=1 becomes &Where=a%3D1 and cannot break the query string.
            var result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + @"&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downloaded text is relayed as text/plain without being parsed, unlike the other
            // tunnels.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Phase_Status emp, string user, string password)
        {
            // Targets the direct Post action.
            Uri uri = new Uri(baseApi + ApiControllerUrl + "/Post");

            WebClient postClient = new WebClient();
            postClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Assigning Headers replaced the whole collection, so Content-Type must be set after
            // that assignment.
            postClient.Headers["Content-Type"] = "application/json";
            var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            var convertedJSONString = ser.Serialize(emp);
            // UploadString returns the target's response body as text. That body is wrapped again
            // as a JSON string, so the client gets the direct action's reply as a string value.
            var result = postClient.UploadString(uri, "POST", convertedJSONString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Phase_Status emp, string user, string password)
        {
            // The id comes from emp.StatusId, so the direct Put's check that the id matches
            // StatusId passes.
            Uri uri = new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.StatusId);
            WebClient postClient = new WebClient();
            postClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            postClient.Headers["Content-Type"] = "application/json";
            var ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            var convertedJSONString = ser.Serialize(emp);
            // The body is serialized with JavaScriptSerializer, and the direct Put binds it again
            // on the target side.
            var result = postClient.UploadString(uri, "PUT", convertedJSONString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {

            // Delete takes its id from the query string, so the request body is empty.
            Uri uri = new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id);
            WebClient deleteClient = new WebClient();
            deleteClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            deleteClient.Headers["Content-Type"] = "application/json";
            // UploadString sends DELETE with an empty body and returns the target's reply text,
            // which is relayed as a JSON string.
            var result = deleteClient.UploadString(uri, "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
