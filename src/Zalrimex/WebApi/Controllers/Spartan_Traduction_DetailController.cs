/*
 * Serves Spartan_Traduction_Detail records over HTTP, with the same two paths as the concept-type
 * controller. Authorized actions call the injected ISpartan_Traduction_DetailService. Tunnel
 * actions take a user name and password, get a header from TokenManager, and relay the call with
 * WebClient to the matching action under baseApi. baseApi and the static ApiControllerUrl, set in
 * the constructor, are the only inputs to every relayed URL. In the service-backed actions, a
 * ServiceException is reported as a 500 with its message, and failed validation is reported as a
 * 400 listing the validation messages.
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
using System.Security.Claims;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

using Zalrimex.Services.Spartan_Traduction_Detail;
using Zalrimex.Core.Classes.Spartan_Traduction_Detail;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Spartan_Traduction_DetailController.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi=true)]
    public class Spartan_Traduction_DetailController : BaseApiController
    {
        #region Constructor
        /// <summary>
        /// Provided by the constructor; it is the only data access the authorized actions use.
        /// </summary>
        private ISpartan_Traduction_DetailService service;
        /// <summary>
        /// Base URL of the backend API.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// ApiControllerUrl.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Controller Constructor.
        /// </summary>
        /// <param name="service">Service - ISpartan_Traduction_DetailService.</param>
        public Spartan_Traduction_DetailController(ISpartan_Traduction_DetailService service)
        {
            this.service = service;
            // A missing DBBaseURL key makes the indexer return null, and ToString then throws, so
            // construction fails. Since paths are appended directly, the value must end with a
            // slash: "X/" plus "api/Spartan_Traduction_Detail" plus "/Get?id=3" yields
            // "X/api/Spartan_Traduction_Detail/Get?id=3".
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static property, shared by all instances of this controller and rewritten with the
            // same value by each one.
            ApiControllerUrl = "api/Spartan_Traduction_Detail";
        }
        #endregion      

        #region ControllerMethods
        /// <summary>
        /// Get a Spartan_Traduction_Detail with the given id.
        /// </summary>
        /// <param name="id">Spartan_Traduction_Detail's Integer Id.</param>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service's result goes out with a 200 status, and no not-found check is made
            // here.
            Spartan_Traduction_Detail item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all Spartan_Traduction_Detail.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Traduction_Detail> items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// ListaSelAll Spartan_Traduction_Detail.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total count use the same where text, so RowCount describes the same
            // set the page was cut from. With 101 matches and maximumRows 25, RowCount is 101 and
            // a client can derive 5 pages. order is not passed to the count because it cannot
            // change it.
            var items = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            items.RowCount = service.ListaSelAllCount(@where);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Parameterless like GetAll, but it reads through SelAllComplete and returns that list as
        /// JSON.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Traduction_Detail> items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Get all Spartan_Traduction_Detail.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and ordering strings go to the service untouched; this overload is chosen
            // over the parameterless one when both query values are present.
            IList<Spartan_Traduction_Detail> items = service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Add a new Spartan_Traduction_Detail.
        /// </summary>
        /// <param name="varSpartan_Traduction_Detail">Spartan_Traduction_Detail model.</param>
        [Authorize]
        public HttpResponseMessage Post([FromBody]Spartan_Traduction_Detail varSpartan_Traduction_Detail)
        {
            // When binding or validation has failed, the request is rejected before any service
            // call.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // Insert's return value is turned into a string for a 200 JSON reply. Only
                    // ServiceException is caught; other exceptions propagate out of the action.
                    result = Convert.ToString(service.Insert(varSpartan_Traduction_Detail));
                }
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the error messages of all model entries into one sequence for the 400
                // body.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        /// <summary>
        /// Edit a Spartan_Traduction_Detail.
        /// </summary>
        /// <param name="id">Spartan_Traduction_Detail Integer Id.</param>
        /// <param name="varSpartan_Traduction_Detail">Spartan_Traduction_Detail model.</param>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id,[FromBody]Spartan_Traduction_Detail varSpartan_Traduction_Detail)
        {
            // The route id must equal the body's IdTraductionDetail. A valid model with a
            // different key still reaches the 400 branch, but with no model errors to list: id 4
            // with IdTraductionDetail 5 returns 400 with [].
            if (ModelState.IsValid && id == varSpartan_Traduction_Detail.IdTraductionDetail)
            {
                string result = "-1";
                try
                {
                    // Update's result is stringified like Insert's in Post.
                    result = Convert.ToString(service.Update(varSpartan_Traduction_Detail));
                   
                }
                   
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        /// <summary>
        /// Deletion needs only the id, so there is no model check; a ServiceException becomes a 500
        /// carrying its message.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

            }

            catch (ServiceException e)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// No Authorize attribute here; access to the backend rests on the header TokenManager
        /// builds from user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            var request = new WebClient();
            // This assignment swaps in TokenManager's header collection in place of the client's
            // own.
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // An error status from the backend surfaces as a WebException from DownloadString, and
            // it is not caught.
            var buildResult = request.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // Parsing into entities and re-serializing through the JSON formatter means the caller
            // gets the entity shape rather than the backend's raw text.
            var JSONObj = new JavaScriptSerializer().Deserialize<List<Spartan_Traduction_Detail>>(buildResult);

            return Request.CreateResponse(HttpStatusCode.OK, JSONObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter to reach the backend's Get(int id).
            var buildResult = request.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var JSONObj = new JavaScriptSerializer().Deserialize<Spartan_Traduction_Detail>(buildResult);

            return Request.CreateResponse(HttpStatusCode.OK, JSONObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 makes DownloadString decode the backend response as UTF-8.
            var request = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Each optional part is appended only when non-empty and is escaped with
            // Uri.EscapeDataString, so Order "Id desc" is sent as "&Order=Id%20desc" and cannot
            // break the query string.
            var buildResult = request.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows="
                + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The response text is relayed unparsed as text/plain.
            return new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new StringContent(buildResult, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Traduction_Detail emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Must follow the Headers assignment, which replaces the whole collection; it tells
            // the backend's [FromBody] binding the body is JSON.
            request.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            string jsonStr = serializer.Serialize(emp);
            // Whatever text the backend replies with is wrapped as a JSON string and not parsed.
            string buildResult = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonStr);

            return Request.CreateResponse(HttpStatusCode.OK, buildResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Traduction_Detail emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();

            string jsonStr = serializer.Serialize(emp);

            // The query id is taken from emp.IdTraductionDetail, so it always matches the body key
            // that Put compares against.
            string buildResult = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id="+emp.IdTraductionDetail.ToString()), "PUT", jsonStr);

            return Request.CreateResponse(HttpStatusCode.OK, buildResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            // Lacking a delete method, WebClient sends the DELETE verb through UploadString with
            // an empty body.
            string buildResult = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id="+id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, buildResult, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
