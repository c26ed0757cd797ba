/*
 * Serves Spartan_Report_Presentation_Type records through Web API actions that delegate to
 * ISpartan_Report_Presentation_TypeService. Service results are returned as JSON with status 200,
 * service failures as a 500, and model errors as a 400. Tunnel variants rebuild each call as an
 * HTTP request with WebClient, using headers from TokenManager for the supplied credentials. They
 * send it to baseApi plus ApiControllerUrl, and the constructor must set both before those
 * variants can form a URL. Keys here are int, and the Put check compares against
 * PresentationTypeId.
 */
using Zalrimex.Core.Classes.Spartan_Report_Presentation_Type;
using Zalrimex.Services.Spartan_Report_Presentation_Type;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides the controller from API Explorer, so its actions are left out of generated API
    /// descriptions.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Report_Presentation_TypeController : BaseApiController
    {
        /// <summary>
        /// Provided through the constructor; the authorized actions do all data access through it.
        /// </summary>
        ISpartan_Report_Presentation_TypeService service;

        /// <summary>
        /// Tunnel URLs are built by plain concatenation onto this value, so it needs a trailing
        /// slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Shared by all instances because it is static; every constructor call assigns it the same
        /// route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_Report_Presentation_TypeController(ISpartan_Report_Presentation_TypeService service)
            : base()
        {
            this.service = service;
            // The AppSettings indexer yields null for a missing key, so calling ToString on it
            // throws and construction fails without DBBaseURL.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Report_Presentation_Type";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The record returned by GetByKey, even null, is sent with status 200; nothing here
            // turns a missing id into another status.
            Spartan_Report_Presentation_Type item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<controller>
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
            // Two service calls make one response: one page of rows, then a count that uses only
            // where. RowCount thus covers all filtered rows, not just the page. With startRowIndex
            // 0 and maximumRows 5, it still reports every match.
            var item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Chosen by Web API routing when where and order are both supplied; SelAll receives them
        /// unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Report_Presentation_Type varSpartan_Report_Presentation_Type)
        {
            // Overwritten before any success response, which is sent only after Insert returns its
            // value converted to text.
            string result = "-1";
            if (ModelState.IsValid)
            {
                try
                {
                    result = Convert.ToString(service.Insert(varSpartan_Report_Presentation_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is caught here; other exceptions leave the action
                    // unhandled.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the messages of every ModelState entry into one list for the 400
                // response.
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Report_Presentation_Type varSpartan_Report_Presentation_Type)
        {
            string result = "-1";
            // The route id and the body's PresentationTypeId must match. When the model is valid
            // but they differ, the 400 returns an empty error list.
            if (ModelState.IsValid && id == varSpartan_Report_Presentation_Type.PresentationTypeId)
            {
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Report_Presentation_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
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
                // The id goes straight to the service without a lookup here; its return value is
                // sent back as text.
                result = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The headers come from TokenManager for the given user and password; a failed remote
            // call raises a WebException from DownloadString that this action does not catch.
            WebClient wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            var data = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The downloaded JSON is turned into typed objects and then serialized again by the
            // Web API JSON formatter.
            List<Spartan_Report_Presentation_Type> r = serializer.Deserialize<List<Spartan_Report_Presentation_Type>>(data);
            return Request.CreateResponse(HttpStatusCode.OK, r, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // Addresses the remote Get action with the id in the query string, then parses the
            // single returned record.
            var data = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Spartan_Report_Presentation_Type r = serializer.Deserialize<Spartan_Report_Presentation_Type>(data);
            return Request.CreateResponse(HttpStatusCode.OK, r, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this client sets UTF-8, so the paged text is decoded as UTF-8; other tunnels
            // keep the WebClient default.
            WebClient wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            // Empty or null Where and Order are left out. Otherwise they are escaped with
            // EscapeDataString, so "a&b" is sent as a%26b and cannot break the query.
            var data = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // Returned unparsed as text/plain, unlike the other tunnels.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(data, Encoding.UTF8, "text/plain") };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Presentation_Type emp, string user, string password)
        {
            var wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // Added to the header collection that already holds the authentication headers.
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var sntEmp = serializer.Serialize(emp);

            // The remote answer is a string, and returning it through the JSON formatter wraps it
            // in quotes for the caller.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", sntEmp);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Presentation_Type emp, string user, string password)
        {
            var wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var sntEmp = serializer.Serialize(emp);

            // Taking the query Id from the body's PresentationTypeId keeps it equal to the body
            // id, as the remote Put requires.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.PresentationTypeId.ToString()), "PUT", sntEmp);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            wc.Headers["Content-Type"] = "application/json";

            // Issues DELETE with an empty payload, though the JSON content type header is still
            // set.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
    }
}
