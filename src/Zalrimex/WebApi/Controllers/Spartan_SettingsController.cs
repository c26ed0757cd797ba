/*
 * Exposes the settings records over Web API in two ways: authorized actions that call the injected
 * service directly, and tunnel actions that forward the request over HTTP to this same controller
 * route at a base URL read from configuration, authenticating with the caller's user and password.
 * Direct actions serialize results with the JSON formatter. Write actions map a ServiceException
 * to status 500 and an invalid model to 400. The tunnel actions depend on the constructor having
 * filled baseApi and ApiControllerUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Services.Spartan_Settings;
using Zalrimex.Core.Classes.Spartan_Settings;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_SettingsController : BaseApiController
    {
        /// <summary>
        /// Injected service that every direct action delegates to; the tunnel actions never use it.
        /// </summary>
        private ISpartan_SettingsService service;
         /// <summary>
         /// Root of the forwarding target, read from the DBBaseURL app setting; tunnel URLs append
         /// the route with no separator, so the value must end with a slash, e.g. a base ending in
         /// "/" plus "api/Spartan_Settings/GetAll".
         /// </summary>
         public string baseApi;
        /// <summary>
        /// Static, so all instances share it; each constructor call resets it to the same route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Spartan_SettingsController(ISpartan_SettingsService service)
        {
            this.service = service;
            // Because this is read in the constructor, a missing DBBaseURL setting makes ToString
            // throw and the controller cannot be created for any action, not only the tunnels.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Settings";
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Get(string id)
        {
            // Passes false as the second argument, as every read in this controller does; the
            // controller sends 200 with whatever the service returns, with no not-found check.
            Spartan_Settings item = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page, then counts with the same filter, so RowCount holds the total of
            // matching rows rather than the page size; e.g. 45 matches with maximumRows 10 lets a
            // client compute five pages.
            Spartan_SettingsPagingModel items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort strings reach the service unchanged.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Post(Spartan_Settings varSpartan_Settings)
        {
            if (ModelState.IsValid)
            {
                // The -1 default is never sent: success overwrites it and a ServiceException
                // returns early; other exception types propagate out of the action.
                string newId = "-1";
                try
                {
                    newId = Convert.ToString(service.Insert(varSpartan_Settings));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every field's validation messages into one list for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(string id, Spartan_Settings varSpartan_Settings)
        {
            // The route id must equal the body's Clave; a mismatch with an otherwise valid model
            // still takes the 400 branch, whose error list is then empty.
            if (ModelState.IsValid && id == varSpartan_Settings.Clave)
            {
                string ret = "-1";
                try
                {
                    ret = Convert.ToString(service.Update(varSpartan_Settings));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                } 
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(string id)
        {
            string ret = "-1";
            try
            {
                // Only a ServiceException becomes 500; the service's return value is sent as a
                // string with 200.
                ret = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            } 
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        #region PROMAGET
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            System.Net.WebClient wc = new System.Net.WebClient();
            // Each tunnel builds its own WebClient with headers made from the supplied user and
            // password, so the forwarded call can pass the target's Authorize check.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string strUri = baseApi + ApiControllerUrl + "/GetAll";
            // DownloadString throws WebException on a non-success status; nothing here catches it,
            // so the target's failure surfaces as an error from this action.
            string json_result = wc.DownloadString(strUri);
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Deserialized into typed objects and reserialized with this API's JSON formatter
            // instead of being relayed as text.
            List<Spartan_Settings> myItems = jss.Deserialize<List<Spartan_Settings>>(json_result);
            return Request.CreateResponse(HttpStatusCode.OK, myItems, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(string id, string user, string password)
        {

            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended to the query as given.
            string json_result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_Settings myItem = jss.Deserialize<Spartan_Settings>(json_result);
            return Request.CreateResponse(HttpStatusCode.OK, myItem, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {


            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and left out when null or empty; e.g. startRowIndex 0,
            // maximumRows 10, an empty Where and an empty Order request just
            // "/ListaSelAll?startRowIndex=0&maximumRows=10".
            string json_result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // Unlike the other tunnels, the target's JSON text is relayed verbatim as text/plain,
            // with no deserialize step.
            var message = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json_result, System.Text.Encoding.UTF8, "text/plain")
            };
            return message;

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Settings emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the target can bind it to its Spartan_Settings parameter.
            wc.Headers["Content-Type"] = "application/json";
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json_data = jss.Serialize(emp);
            string json_result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json_data);
            // json_result is a string, so the JSON formatter wraps the target's reply as a single
            // JSON string literal rather than an object.
            return Request.CreateResponse(HttpStatusCode.OK, json_result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Settings emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json_data = jss.Serialize(emp);
            // Uses emp.Clave as the query Id, which meets the target Put's requirement that id
            // match Clave.
            string json_result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json_data);
            return Request.CreateResponse(HttpStatusCode.OK, json_result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(string id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; the reply comes back wrapped as a JSON string, as
            // in PostTunnel.
            string json_result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, json_result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
