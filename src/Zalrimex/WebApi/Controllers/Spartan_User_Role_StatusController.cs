/*
 * Serves user-role status records through the same two paths. Local actions hand requests to the
 * injected status service and return its result as JSON. Forwarding actions rebuild each call as
 * an HTTP request to a remote host and pass the reply back. The remote address joins the baseApi
 * setting, read when the controller is built, with the static ApiControllerUrl, so forwarded calls
 * land on this controller's routes on that host. A ServiceException from a write becomes a 500
 * with its message, and nothing else is caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_User_Role_Status;
using Zalrimex.Services.Spartan_User_Role_Status;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;
using System.Net.Mail;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Script.Serialization;
using oAuth.WebApi.Controllers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Excluded from API description output only; requests still route to these actions.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Role_StatusController : BaseApiController
    {
        private readonly ISpartan_User_Role_StatusService service;
        public string baseApi;
        /// <summary>
        /// Shared by every instance of this class and rewritten with the same value by each
        /// constructor run; its lack of a leading slash matters when it is appended to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #region Constructor
        public Spartan_User_Role_StatusController(ISpartan_User_Role_StatusService service)
        {
            this.service = service;
            // Throws during construction if DBBaseURL is absent, since the lookup returns null.
            // Forwarded URLs are plain concatenations, so the setting should end with a slash.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_User_Role_Status";
        }
        #endregion
        #region Local Resource Code

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var emp = service.GetByKey(id, false);
            // A 200 is returned whatever the service gives back; there is no not-found branch
            // here.
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var emp = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            var emp = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count over the same where filter, so it reports all
            // matching rows while the list holds only the requested page.
            emp.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var emp = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Selected over the parameterless GetAll when where and order are supplied; both are
        /// passed to the service as given.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var emp = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Role_Status varSpartan_User_Role_Status)
        {
            if (ModelState.IsValid)
            {
                string var = "-1";
                try
                {
                    // Converted to a string, so clients receive the service's result as a JSON
                    // string value.
                    var = System.Convert.ToString(service.Insert(varSpartan_User_Role_Status));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the messages from all fields' errors into one list for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_User_Role_Status varSpartan_User_Role_Status)
        {
            // Besides a valid model, the route id must match the body's User_Role_Status_Id. A
            // mismatch alone leaves ModelState empty, so the reply is 400 with an empty list; e.g.
            // id 2 against a body keyed 3 yields 400 and [].
            if (ModelState.IsValid && id == varSpartan_User_Role_Status.User_Role_Status_Id)
            {
                var var = "-1";
                try
                {
                    var = System.Convert.ToString(service.Update(varSpartan_User_Role_Status));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var var = "-1";
            try
            {
                var = System.Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                // ServiceException alone is turned into a 500; other exceptions propagate.
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Call API  - Method GET , POST , DELETE
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string json = "";

            // A new WebClient is made per call, and assigning Headers replaces the whole
            // collection with authentication headers derived from the user and password arguments.
            // Non-success replies raise WebException, which is not handled here.
            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            json = _abWebClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // Round-trips through the record type, so the client sees only the fields that type
            // declares, formatted by the Web API JSON formatter.
            var JsonStr = new JavaScriptSerializer().Deserialize<List<Spartan_User_Role_Status>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, JsonStr, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string json = "";

            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is sent as the remote Get action's query value.
            json = _abWebClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var JsonStr = new JavaScriptSerializer().Deserialize<Spartan_User_Role_Status>(json);
            return Request.CreateResponse(HttpStatusCode.OK, JsonStr, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, string user, string password)
        {
            string json = "";

            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8 rather than with WebClient's default
            // encoding.
            _abWebClient.Encoding = System.Text.Encoding.UTF8;
            // Filter and sort text is escaped with Uri.EscapeDataString and left out entirely when
            // null or empty; e.g. Order "Name desc" becomes "&Order=Name%20desc". Omitted
            // parameters take the remote action's "" defaults.
            json = _abWebClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Skips deserialization and returns the remote JSON, RowCount included, as UTF-8
            // text/plain.
            var result = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain") };
            return result;
        }

        // POST: api/Spartan_User_Role_Status
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_User_Role_Status emp, string user, string password)
        {
            string JsonStr = "";

            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set only after Headers is replaced, since that assignment would wipe it; it marks
            // the serialized body as JSON for the remote Post.
            _abWebClient.Headers["Content-Type"] = "application/json";

            JsonStr = new JavaScriptSerializer().Serialize(emp);
            // The remote reply is already JSON text and is wrapped as a string again, so e.g. a
            // remote "7" arrives as a string containing the escaped quotes.
            string result = _abWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JsonStr);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // PUT: api/Spartan_User_Role_Status/5
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_User_Role_Status emp, string user, string password)
        {
            string JsonStr = "";

            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            _abWebClient.Headers["Content-Type"] = "application/json";

            // The query id is taken from the same body, so the remote Put's id-to-key comparison
            // matches by construction.
            JsonStr = new JavaScriptSerializer().Serialize(emp);
            // api/Spartan_User_Role_Status/Put?Id=
            string result = _abWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.User_Role_Status_Id.ToString()), "PUT", JsonStr);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // DELETE: api/Spartan_User_Role_Status/5
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string JsonStr = "";

            WebClient _abWebClient = new WebClient();
            _abWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The Content-Type header goes out with a DELETE whose body is empty; the key is
            // carried only by the query string.
            _abWebClient.Headers["Content-Type"] = "application/json";
            // api/Spartan_User_Role_Status/Delete?id=
            string result = _abWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
