/*
 * Serves create, read, update, delete and paged-query endpoints for Spartan_BR_Type_History
 * records. The [Authorize] actions go straight to the injected ISpartan_BR_Type_HistoryService and
 * answer with JSON. A ServiceException becomes a 500, and invalid model state becomes a 400
 * listing the error messages. The Tunnel actions take a user and password and turn them into
 * headers via TokenManager.GetAuthenticationHeader. They then repeat the call over HTTP against
 * DBBaseURL plus ApiControllerUrl, so they only work when those actions are reachable at that
 * address.
 */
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
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_BR_Type_History;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Type_History;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi hides the controller from ApiExplorer, so help-page generation skips all of its
    /// actions.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Type_HistoryController : BaseApiController
    {
        /// <summary>
        /// Set once in the constructor, this service handles every non-tunnel action.
        /// </summary>
        private ISpartan_BR_Type_HistoryService service;

        /// <summary>
        /// As a static property it is shared by all instances of this controller. Every
        /// construction assigns the same "api/Spartan_BR_Type_History" value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// The tunnel actions prepend this value directly to ApiControllerUrl, so the configured
        /// base must end with "/" for the URLs to join correctly.
        /// </summary>
        public string baseApi;

        public Spartan_BR_Type_HistoryController(ISpartan_BR_Type_HistoryService service)
        {
            this.service = service;
            // A missing DBBaseURL setting makes ToString throw here, which stops construction and
            // so fails every action.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Type_History";
        }

        // GET api/Spartan_BR_Type_History/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is returned with 200 whatever it holds, including when no record
            // matches the id.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_History/GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_History/ListaSelAll?startRowIndex=1&maximumRows=5&Where=""&Order=
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // Paging comes from startRowIndex and maximumRows. The filter and sort strings are
            // handed to the service untouched.
            var result = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            // RowCount is filled by a count that sees only the filter, so every page for the same
            // filter reports the same total.
            result.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_History/GetAllComplete
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_History/GetAll?Where=""&Order=""
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as the parameterless GetAll except that the caller's filter and sort go on to
            // SelAll.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Spartan_BR_Type_History/Post
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Type_History varSpartan_BR_Type_History)
        {
            // Nothing is inserted unless model binding and validation of the body succeeded.
            if (ModelState.IsValid)
            {
                string insert = "-1";
                try
                {
                    // The service's return value is turned into text before serialization, so a
                    // returned 7 reaches the client as the JSON string "7".
                    insert = Convert.ToString(service.Insert(varSpartan_BR_Type_History));
                }
                catch (ServiceException ex)
                {
                    // A ServiceException becomes a 500 carrying just its message. Other exception
                    // types are not caught in this action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, insert, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // The messages of all model-state errors are gathered into one flat list, which
                // becomes the JSON array in the 400 response.
                var errors = new List<string>();
                foreach (var state in ModelState)
                {
                    foreach (var error in state.Value.Errors)
                        errors.Add(error.ErrorMessage);
                }

                var responseMsg = Request.CreateResponse(HttpStatusCode.BadRequest, errors.AsEnumerable());

                return responseMsg;
            }
        }

        // PUT api/Spartan_BR_Type_History/Put?Id=1
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Type_History varSpartan_BR_Type_History)
        {
            // The update runs only when the model is valid and the route id equals
            // Key_Type_History in the body. A valid body with a different id yields a 400 whose
            // array is empty, since no model error was recorded.
            if (ModelState.IsValid && id == varSpartan_BR_Type_History.Key_Type_History)
            {
                string update = "-1";
                try
                {
                    update = Convert.ToString(service.Update(varSpartan_BR_Type_History));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, update, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = new List<string>();
                foreach (var state in ModelState)
                {
                    foreach (var error in state.Value.Errors)
                        errors.Add(error.ErrorMessage);
                }

                var responseMsg = Request.CreateResponse(HttpStatusCode.BadRequest, errors.AsEnumerable());

                return responseMsg;
            }
        }

        /// <summary>
        /// Deletion by id follows the same pattern: 200 with the service result as a JSON string,
        /// or 500 with the message of a ServiceException.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string update = "-1";
            try
            {
                // Convert.ToString makes the delete result text, so the client always receives a
                // JSON string rather than a number.
                update = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, update, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_HistoryController/GetAllTunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The caller's user and password become the outbound auth headers, and this action has
            // no [Authorize]. A non-success downstream status surfaces as an uncaught WebException
            // from DownloadString.
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // For example, a base of "<base>/" gives "<base>/api/Spartan_BR_Type_History/GetAll".
            var result = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var serializer = new JavaScriptSerializer();
            // The downstream JSON is parsed into typed records and then re-serialized by Web API's
            // JSON formatter.
            var emp = serializer.Deserialize<List<Spartan_BR_Type_History>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_HistoryController/GetTunnel?id=
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // The id is forwarded as a query value to the Get action.
            var result = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var serializer = new JavaScriptSerializer();
            var emp = serializer.Deserialize<Spartan_BR_Type_History>(result);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Type_HistoryController/ListaSelAllTunnel?startRowIndex=1&maximumRows=5&Where=""&Order=""
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 encoding makes DownloadString decode the response body as UTF-8. The other
            // tunnels rely on WebClient's default.
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            };
            // Where and Order are added only when non-empty, and Uri.EscapeDataString escapes
            // them. For example, Where "Key_Type_History > 3" is sent as
            // "Key_Type_History%20%3E%203".
            var result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The text from ListaSelAll is relayed unchanged as text/plain, with no
            // deserialization in between.
            return new HttpResponseMessage(HttpStatusCode.OK)
            { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }

        // POST api/Spartan_BR_Type_HistoryController/PostTunnel
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Type_History emp, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // Content-Type goes into the header collection already filled with the auth headers,
            // so the request carries both.
            webClient.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            var input = serializer.Serialize(emp);
            // The body is the record serialized by JavaScriptSerializer. The reply is the Post
            // action's JSON string, which is serialized again as a string here.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", input);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Spartan_BR_Type_HistoryController/PutTunnel
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Type_History emp, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            var input = serializer.Serialize(emp);
            // The Id query value is taken from emp.Key_Type_History, so Put's check that the route
            // id equals the body key holds.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Key_Type_History.ToString()), "PUT", input);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // DELETE api/Spartan_BR_Type_HistoryController/DeleteTunnel
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE goes out with an empty body, and Delete's textual result is passed back as a
            // JSON string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    }
}
