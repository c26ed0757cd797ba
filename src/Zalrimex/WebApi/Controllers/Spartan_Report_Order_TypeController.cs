/*
 * Exposes Spartan_Report_Order_Type records over ASP.NET Web API in two layers. The [Authorize]
 * actions call the injected service directly for key lookup, full and filtered lists, paged lists
 * with a total count, insert, update and delete. They wrap results as JSON with 200, or answer 400
 * on failed validation and 500 on a ServiceException. The Tunnel actions take a user and password
 * instead of a token and get authentication headers from TokenManager. They then repeat the
 * request over HTTP against baseApi plus ApiControllerUrl, using paths named after the authorized
 * actions. Both layers rely on the constructor having read DBBaseURL and set the route prefix.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zalrimex.Core.Classes.Spartan_Report_Order_Type;
using Zalrimex.Services.Spartan_Report_Order_Type;
using Zalrimex.Services.Spartan_User;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Web.Http;
using System.Web.SessionState;
using HttpContext = System.Web.HttpContext;
using HttpResponseMessage = System.Net.Http.HttpResponseMessage;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps all of these actions out of the API description that ApiExplorer builds, such as
    /// generated help pages.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]

    public class Spartan_Report_Order_TypeController : BaseApiController
    {
        /// <summary>
        /// Set once by the constructor from the injected instance; the authorized actions work
        /// through it, while the tunnel actions never touch it.
        /// </summary>
        private ISpartan_Report_Order_TypeService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        public Spartan_Report_Order_TypeController(ISpartan_Report_Order_TypeService service)
        {
            this.service = service;
            // If the DBBaseURL setting is absent, ToString is called on null and construction
            // fails with NullReferenceException. The value is prefixed verbatim to
            // ApiControllerUrl, so it must end with '/' for the tunnel URIs to form.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so one value is shared by every instance of this controller; each
            // construction writes the same string again, and the tunnel actions read it through
            // the class name.
            ApiControllerUrl = "api/Spartan_Report_Order_Type";
        }



        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, null included, goes out with 200; no not-found status is
            // chosen here.
            Spartan_Report_Order_Type spartan_Report_Order_Type = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, spartan_Report_Order_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Report_Order_Type> lst = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }


       [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call and RowCount from a second count with the same
            // where filter. RowCount therefore holds the total of matching rows, not the page
            // size, and it overwrites whatever the page model held.
            Spartan_Report_Order_TypePagingModel lst = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lst.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Differs from GetAll only in the service method called; both pass false as the first
            // argument.
            IList<Spartan_Report_Order_Type> lst = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Filter and sort text go to the service unchanged; Web API selects this overload over
            // the parameterless GetAll when where and order appear in the query.
            IList<Spartan_Report_Order_Type> lst = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Spartan_Report_Order_Type varSpartan_Report_Order_Type)
        {
            if (ModelState.IsValid)
            {
                // The "-1" default is never sent: either Insert returns and replaces it, or the
                // catch returns first.
                String result = "-1";
                try
                {
                    // The service's return value is turned into a string and sent as a JSON
                    // string, so a return of 7 gives the body "7" with its quotes.
                    result = Convert.ToString(service.Insert(varSpartan_Report_Order_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is mapped to 500 with its message; any other exception
                    // escapes the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens every error of every model property into one sequence of messages for
                // the 400 body.
                var message = from modelState in ModelState.Values from error in modelState.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Report_Order_Type varSpartan_Report_Order_Type)
        {
            // The route id must equal the body's OrderTypeId. A mismatch with an otherwise valid
            // model still reaches the 400 branch, where the message list is empty because
            // ModelState holds no errors.
            if (ModelState.IsValid && id == varSpartan_Report_Order_Type.OrderTypeId)
            {
                String result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Report_Order_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var message = from modelState in ModelState.Values from error in modelState.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            String result = "-1";
            try
            {
                // No model validation here: the id goes straight to the service, and its result is
                // stringified as in Post.
                result = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }



        // Tuneles Controller


        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // Carries no [Authorize]. It rebuilds the call as an HTTP GET to baseApi +
            // "api/Spartan_Report_Order_Type/GetAll", authenticated with headers that TokenManager
            // builds from the user and password.
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl  + "/GetAll";
            System.Net.WebClient wc = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection, so any header set on wc earlier
            // would be lost. A non-success reply makes DownloadString throw WebException, which is
            // not caught.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(uri);
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The reply is parsed with JavaScriptSerializer and then serialized again by the Web
            // API JsonFormatter, so the client gets re-formatted JSON rather than the upstream
            // text.
            List<Spartan_Report_Order_Type> lst = js.Deserialize<List<Spartan_Report_Order_Type>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl  + "/Get?id=" + id;
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(uri);
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_Report_Order_Type emp = js.Deserialize<Spartan_Report_Order_Type>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, String password)
        {
            // Where and Order are added only when non-empty, escaped by Uri.EscapeDataString. For
            // example, startRowIndex 0, maximumRows 10, Where "Id > 5" and an empty Order give
            // ".../ListaSelAll?startRowIndex=0&maximumRows=10&Where=Id%20%3E%205".
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl + "/ListaSelAll?" +
                             "startRowIndex=" + startRowIndex + "&" +
                              "maximumRows=" + maximumRows +
                            ((String.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                            ((String.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decodes the reply when its Content-Type names no charset, so non-ASCII text in
            // the page survives.
            wc.Encoding = System.Text.Encoding.UTF8;
            string resp = wc.DownloadString(uri);
            var message = new HttpResponseMessage(HttpStatusCode.OK);
            // Unlike the other tunnels, the upstream JSON is passed on unparsed as text/plain, so
            // the rows and RowCount arrive exactly as the authorized ListaSelAll wrote them.
            message.Content = new StringContent(resp, Encoding.UTF8, "text/plain");
            return message;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Order_Type emp, String user, String password)
        {
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl  + "/Post";
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment, which would otherwise discard it; the upstream
            // Post needs it to bind the JSON body.
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String js = serializer.Serialize(emp);
            // result is the raw upstream body, already a JSON string such as "7" with its quotes.
            // CreateResponse encodes it again, so the client receives a JSON string whose content
            // is that quoted text.
            string result = wc.UploadString(new Uri(uri), "POST", js);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Order_Type emp, String user, String password)
        {
            // The query id is taken from the body's own OrderTypeId, so the upstream Put's
            // id-equals-key check holds by construction.
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl  + "/Put?Id=" + emp.OrderTypeId;
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String js = serializer.Serialize(emp);
            string result = wc.UploadString(new Uri(uri), "PUT", js);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            string uri = baseApi + Spartan_Report_Order_TypeController.ApiControllerUrl  + "/Delete?id=" + id;
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the Content-Type header goes
            // along although no JSON is sent.
            string result = wc.UploadString(new Uri(uri), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
