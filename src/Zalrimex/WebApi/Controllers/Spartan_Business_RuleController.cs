/*
 * Exposes create, read, update, delete and paging endpoints for business-rule records over ASP.NET
 * Web API. Each authorized action hands its work to the injected ISpartan_Business_RuleService and
 * answers with JSON. A second group of tunnel actions takes a user name and password, gets
 * authentication headers from TokenManager and replays the request through WebClient against the
 * authorized actions. The target URL is the DBBaseURL setting plus ApiControllerUrl, so the
 * constructor must set both before any tunnel call. A ServiceException becomes a 500 response
 * carrying its message, and an invalid model becomes a 400 response listing the binding errors.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Zalrimex.Services.Spartan_Business_Rule;
using Zalrimex.Core.Classes.Spartan_Business_Rule;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebAPI.Consumer;
using System.Net.Http.Headers;
using System.Text;
using System.Configuration;


namespace Zalrimex.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Business_RuleController : BaseApiController
    {
        private ISpartan_Business_RuleService service;
        /// <summary>
        /// Tunnel URLs are built by appending ApiControllerUrl directly to this value with no
        /// separator, so the DBBaseURL setting must end with a slash for the path to form.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so every controller instance shares one value; each construction reassigns the
        /// same string.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_Business_RuleController(ISpartan_Business_RuleService service)
        {
            this.service = service;
            // If the DBBaseURL key is absent, AppSettings yields null and ToString throws, so the
            // controller cannot be constructed without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Business_Rule";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Business_Rule varSpartan_Business_Rule = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Business_Rule,
                   Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Business_Rule>  varSpartan_Business_RuleList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Business_RuleList,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call and RowCount from a second call that receives
            // only the filter, so the count covers every row matching where regardless of
            // startRowIndex, maximumRows and order.
            Spartan_Business_RulePagingModel varSpartan_Business_RuleList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varSpartan_Business_RuleList.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Business_RuleList,
                   Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Business_Rule> varSpartan_Business_RuleList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Business_RuleList,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Business_Rule>  varSpartan_Business_RuleList = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Business_RuleList,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Business_Rule varSpartan_Business_Rule)
        {

            if (ModelState.IsValid)
            {
                string strMensaje = "-1";
                // Only ServiceException is turned into a 500 with its message; any other exception
                // thrown by Insert escapes this action.
                try { strMensaje = Convert.ToString(service.Insert(varSpartan_Business_Rule)); }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strMensaje,
                    Configuration.Formatters.JsonFormatter);
                }
            else
            {
                // Flattens every error message from every ModelState entry into one sequence for
                // the 400 body.
                var errorList = (from item in ModelState.Values
                                 from error in item.Errors
                                 select error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Business_Rule varSpartan_Business_Rule)
        {

            // The route id must equal the body's BusinessRuleId; for example, id 5 with
            // BusinessRuleId 7 on an otherwise valid model reaches the else branch and returns 400
            // with an empty error list, because ModelState holds no errors.
            if (ModelState.IsValid && id == varSpartan_Business_Rule.BusinessRuleId)
            {
                string strMensaje = "-1";
                try {strMensaje = Convert.ToString(service.Update(varSpartan_Business_Rule));}
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strMensaje,
                    Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var errorList = (from item in ModelState.Values
                                 from error in item.Errors
                                 select error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strMensaje = "-1";
            // With no model to validate, only the ServiceException catch separates a 500 from a
            // 200 that carries the service result as a string.
            try {strMensaje = Convert.ToString(service.Delete(id));}
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strMensaje,
                Configuration.Formatters.JsonFormatter);
        }

        #region WebClientTunnel

        /// <summary>
        /// Tunnel actions have no Authorize attribute; they authenticate outbound instead, with
        /// headers TokenManager builds from the supplied user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws a WebException when the target answers with an error status,
            // so a failed remote call surfaces as an exception here rather than as a forwarded
            // status.
            string respons = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The JSON is turned back into typed entities and serialized again by the JSON
            // formatter, unlike ListaSelAllTunnel, which passes the body through as text.
            var data = jsonSerializer.Deserialize<List<Spartan_Business_Rule>>(respons);
            return Request.CreateResponse(HttpStatusCode.OK, data,Configuration.Formatters.JsonFormatter);
        }

        
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string respons = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            var data = jsonSerializer.Deserialize<Spartan_Business_Rule>(respons);
            return Request.CreateResponse(HttpStatusCode.OK, data,
                   Configuration.Formatters.JsonFormatter);
        }

        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Sets UTF-8 so the downloaded paging body is decoded as UTF-8 instead of with the
            // WebClient default encoding.
            webClient.Encoding=System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty, and they are percent-escaped, so a
            // filter of a b travels as Where=a%20b and reaches the target's where parameter
            // intact.
            string respons = webClient.DownloadString(baseApi + ApiControllerUrl + 
                                            "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                                            "&maximumRows=" + maximumRows.ToString() +
                                            (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                            (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                                             );
            var httpResponse = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote paging JSON is returned verbatim as text/plain, so the client receives
            // exactly the body the authorized ListaSelAll produced, RowCount included.
            httpResponse.Content = new StringContent(respons, System.Text.Encoding.UTF8, "text/plain");

            return httpResponse;
        }

        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Business_Rule emp, string user, string password)
        {
            // 2. this calls the Web API using a POST request
            WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Declaring JSON lets the target's Post action bind the serialized body to its entity
            // parameter.
            webclient.Headers["Content-Type"] = "application/json";
		    	       System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
          string postdata = serializer.Serialize(emp); 
           string response = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", postdata);

            // The remote reply is a raw string, so passing it through the JSON formatter again
            // yields a quoted JSON string rather than the original JSON value.
            return Request.CreateResponse(HttpStatusCode.OK,response, Configuration.Formatters.JsonFormatter);
        }

        
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Business_Rule emp, string user, string password)
        {
            WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
		    	       System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
          string postdata = serializer.Serialize(emp); 
           // The Id query value comes from the entity's own BusinessRuleId, which keeps the target
           // Put's id equality check satisfied.
           string response = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.BusinessRuleId.ToString()), "PUT", postdata);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            // Sends DELETE through UploadString with an empty body; the id travels only in the
            // query string.
            string response = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion


    }
}
