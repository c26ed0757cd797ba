/*
 * Exposes the restriction-detail records over HTTP in two ways. Authorized actions call the
 * injected service directly and wrap its results in JSON responses. The "tunnel" actions take a
 * user and password, get authentication headers from TokenManager, and forward the request to this
 * same controller's routes at the base URL read from the DBBaseURL app setting. Write actions turn
 * a ServiceException into a 500 carrying its message, and model-state failures into a 400 listing
 * the error messages. Every tunnel URL depends on both values the constructor sets.
 */
using Zalrimex.Services.Spartan_BR_Operation_Restrictions_Detail;
using System;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;
using System.Collections.Generic;
using System.Web.Http.Description;
using Newtonsoft.Json;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using System.Net;
using System.Linq;
using System.Text;
using Zalrimex.Core.Classes.Spartan_BR_Operation_Restrictions_Detail;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Operation_Restrictions_DetailController : BaseApiController
    {
        /// <summary>
        /// Supplied through the constructor; every non-tunnel action delegates to it.
        /// </summary>
        private ISpartan_BR_Operation_Restrictions_DetailService service;
        
        /// <summary>
        /// Read from configuration on each construction; if the DBBaseURL key is absent the indexer
        /// yields null and the ToString call throws, so the controller cannot be built.
        /// </summary>
        public string baseApi;

        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Operation_Restrictions_DetailController(ISpartan_BR_Operation_Restrictions_DetailService service)
        {
            this.service = service;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Operation_Restrictions_Detail";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The response is always 200 with whatever the service returns for the key.
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // Fetches one page of rows using the caller's filter and sort strings as given.
            var item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled by a separate count query with the same where filter, so it
            // reports all matching rows rather than the size of the page.
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Operation_Restrictions_Detail varSpartan_BR_Operation_Restrictions_Detail)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";

                try
                {
                    // The service's return value is converted to a string and sent back as a JSON
                    // string.
                    result = Convert.ToString(service.Insert(varSpartan_BR_Operation_Restrictions_Detail));

                }
                catch (ServiceException error)
                {
                    // Only ServiceException is turned into a 500 here; any other exception leaves
                    // the action and is handled by the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every property's validation errors into one sequence of messages for
                // the 400 body.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Operation_Restrictions_Detail varSpartan_BR_Operation_Restrictions_Detail)
        {
            // The route id must equal the body's RestrictionId. With a valid model and a mismatch,
            // for example id=5 and RestrictionId=7, the else branch returns 400 with an empty
            // error list.
            if (ModelState.IsValid && id == varSpartan_BR_Operation_Restrictions_Detail.RestrictionId)
            {
                string result = "-1";

                try
                {
                    result = Convert.ToString(service.Update(varSpartan_BR_Operation_Restrictions_Detail));
                }
                catch (ServiceException error)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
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
            string result = "-1";

            try
            {
                // As with Post and Put, a ServiceException yields 500, and otherwise the
                // stringified service result is returned.
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException error)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnel

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Calls this controller's GetAll over HTTP with the caller's credentials turned into
            // headers, deserializes the list and re-serializes it with the JSON formatter.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var responsebody = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer js = new JavaScriptSerializer();
            var item = js.Deserialize<List<Spartan_BR_Operation_Restrictions_Detail>>(responsebody);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter so it binds to Get(int id).
            var responsebody = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer js = new JavaScriptSerializer();
            var item = js.Deserialize<Spartan_BR_Operation_Restrictions_Detail>(responsebody);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Forces UTF-8 decoding of the downloaded text; the other GET tunnels leave
            // WebClient's default encoding.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are appended only when non-empty and are percent-escaped, so "a = 1"
            // becomes "&Where=a%20%3D%201".
            var responsebody = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote body is returned unchanged as text/plain instead of being deserialized,
            // so RowCount and the rows pass through exactly as sent.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(responsebody, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Operation_Restrictions_Detail emp, string user, string password)
        {
            WebClient client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // Set after the header collection from TokenManager is assigned, so it is added to
            // that collection rather than replaced by it.
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            string data = js.Serialize(emp);
            // The entity is sent as JSON in the POST body, and the remote Post's response text is
            // captured as a string.
            var responsebody = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", data);
            // responsebody is a string, so the formatter sends it as a JSON string literal,
            // wrapping the remote JSON text in quotes.
            return Request.CreateResponse(HttpStatusCode.OK, responsebody, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Operation_Restrictions_Detail emp, string user, string password)
        {
            WebClient client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            string data = js.Serialize(emp);
            // The id in the query comes from the entity's own RestrictionId, so it always passes
            // Put's id-match check.
            var responsebody = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.RestrictionId.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, responsebody, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; the id travels only in the query string.
            var responsebody = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, responsebody, Configuration.Formatters.JsonFormatter);
        }


        #endregion

    }
}
