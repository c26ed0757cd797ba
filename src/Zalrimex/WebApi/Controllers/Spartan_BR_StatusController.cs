/*
 * Serves Spartan_BR_Status records over HTTP, keyed by a short StatusId. Authorized actions for
 * single and full reads, filtered and paged listing, insert, update and delete forward to the
 * injected status service and answer in JSON. A ServiceException becomes a 500 with its message,
 * and failed model validation becomes a 400 with the collected messages. A second group of tunnel
 * actions performs the same operations by sending HTTP requests to this controller's routes under
 * the DBBaseURL address, joined with the static ApiControllerUrl prefix. Those requests carry
 * headers produced from a user name and password passed in by the caller.
 */
namespace Zalrimex.WebApi.Controllers
{
    using Core.Classes.Spartan_BR_Status;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Web.Http;
    using System.Net.Http;
    using System.Net;
    using System.Web.Http.Description;
    using Zalrimex.Services.Spartan_BR_Status;
    using Zalrimex.Core.Exceptions.Service;
    using System.Data;

    /// <summary>
    /// Spartan_BR_Status Controller
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_StatusController : BaseApiController
    {
        /// <summary>
        /// Status service behind all authorized actions; the tunnel actions bypass it and go over
        /// HTTP.
        /// </summary>
        private ISpartan_BR_StatusService service;
        /// <summary>
        /// Per-instance copy of DBBaseURL, used as the front of every tunnel URL; because
        /// "api/Spartan_BR_Status" is appended with no separator, the setting needs a trailing
        /// slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static and therefore shared across all instances of this class; the constructor sets it
        /// to the same prefix each time, and it is separate from the Scope_Detail controller's own
        /// static.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Spartan_BR_StatusController Constructor
        /// </summary>
        /// <param name="service">Spartan_BR_Status Service</param>
        public Spartan_BR_StatusController(ISpartan_BR_StatusService service)
        {
            this.service = service;
            // A missing DBBaseURL entry makes AppSettings return null, and ToString on it then
            // throws during construction.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Status";
        }

        /// <summary>
        /// Get Spartan_BR_Status By key
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>Spartan_BR_Status Object By id</returns>
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The key is a short, so a query id outside -32768 to 32767 cannot bind as this
            // parameter.
            var response = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get All  Spartan_BR_Status
        /// </summary>
        /// <returns>Spartan_BR_Status Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var response = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get list of Pages Spartan_BR_Status
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="where"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls: first the page for the given window and order, then the total
            // count under the same filter, stored in RowCount so a pager knows how many rows exist
            // beyond this page; e.g. startRowIndex 0 with maximumRows 25 asks for the first page,
            // while RowCount may report 140.
            var response = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            response.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get All  Spartan_BR_Status Complete
        /// </summary>
        /// <returns>Spartan_BR_Status Object Complete</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var response = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get All Spartan_BR_Status with condition and Order expression
        /// </summary>
        /// <param name="where">Where Expression</param>
        /// <param name="order">Order Expression</param>
        /// <returns>Collection of Spartan_BR_Status Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort strings pass unchanged to the service alongside a false flag.
            var response = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Add New Spartan_BR_Status
        /// </summary>
        /// <param name="varSpartan_BR_Status">Spartan_BR_Status</param>
        /// <returns>Spartan_BR_Status Object</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Status varSpartan_BR_Status)
        {
            var message = string.Empty;

            // An invalid body never reaches Insert; execution drops to the 400 reply below.
            if (ModelState.IsValid)
            {
                message = "-1";

                try
                {
                    // The insert result is converted to text and sent as the reply; the "-1" set
                    // just before is replaced whenever Insert returns.
                    message = Convert.ToString(service.Insert(varSpartan_BR_Status));
                }
                catch (ServiceException ex)
                {
                    // Other exception types are not caught and escape the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
            }

            // The validation messages of every property are gathered into one flat sequence for
            // the response body.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Update Spartan_BR_Status
        /// </summary>
        /// <param name="varSpartan_BR_Status">Spartan_BR_Status</param>
        /// <returns>ID</returns>
        [Authorize, HttpPut]
        public HttpResponseMessage Put(short id, Spartan_BR_Status varSpartan_BR_Status)
        {
            var message = string.Empty;

            // Both conditions must hold; if the route id and StatusId disagree on an otherwise
            // valid body, the reply is a 400 with an empty error list.
            if (ModelState.IsValid && id == varSpartan_BR_Status.StatusId)
            {
                message = "-1";

                try
                {
                    message = Convert.ToString(service.Update(varSpartan_BR_Status));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// No validation step: the key goes straight to Delete, with the same outcomes as insert
        /// and update, either 200 with the result as text or 500 with the message.
        /// </summary>
        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
            var message = string.Empty;
            message = "-1";

            try
            {
                message = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
        }

        #region ApiTunnel

        /// <summary>
        /// Tunnel actions have no Authorize attribute; access rests on the credentials sent on to
        /// the remote routes. This one reads the whole remote list, turns it into Spartan_BR_Status
        /// objects and sends them back through the JSON formatter.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            // The returned header collection replaces the client's headers wholesale.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // An unreachable host or an error status makes DownloadString throw WebException,
            // which reaches the caller unhandled.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            List<Spartan_BR_Status> emp = (List<Spartan_BR_Status>)json_serializer.Deserialize(result, typeof(List<Spartan_BR_Status>));
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The short key is written into the query so the remote Get(short id) receives the
            // same value.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_BR_Status emp = (Spartan_BR_Status)json_serializer.Deserialize(result, typeof(Spartan_BR_Status));
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Returns the remote JSON text untouched as text/plain, so callers parse it themselves,
        /// including the RowCount set by the remote listing.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes UTF-8 the encoding the client uses to turn the downloaded bytes into the
            // result string.
            client.Encoding = System.Text.Encoding.UTF8;

            // Null or empty Where and Order are left out of the query; present ones are escaped so
            // text like "Name like 'A%'" arrives intact, with its quotes, spaces and percent sign
            // encoded.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll"
                + "?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where)))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };

            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Status emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Must come after the Headers assignment, which would otherwise wipe it.
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // JavaScriptSerializer produces the JSON body posted below.
            string cI = json_serializer.Serialize(emp);
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", cI);

            // The remote answer is forwarded as a JSON string value without being parsed.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Status emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string cI = json_serializer.Serialize(emp);
            // The id is read from emp.StatusId, which keeps the remote Put's equality check
            // between route id and body key satisfied.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.StatusId), "PUT", cI);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Issues DELETE through UploadString with an empty string body; the remote reply text is
        /// returned as a JSON string.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        #endregion

    }
}
