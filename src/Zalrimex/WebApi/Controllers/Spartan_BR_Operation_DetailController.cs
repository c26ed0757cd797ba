/*
 * Exposes create, read, update and delete HTTP endpoints for Spartan_BR_Operation_Detail records.
 * Each authorized action passes its request to the injected service and wraps the result as JSON
 * with status 200; invalid models get 400 with the model-state messages, and a ServiceException
 * gets 500 with its message. The "Tunnel" actions carry no Authorize attribute. Each takes a user
 * and password, gets authentication headers from TokenManager, and calls this controller's own
 * authorized routes over HTTP, then relays the response. They build the target address from
 * baseApi and ApiControllerUrl, and the constructor sets both.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Spartan_BR_Operation_Detail;
using Zalrimex.Core.Classes.Spartan_BR_Operation_Detail;
using Zalrimex.Core.Exceptions.Service;
using System.Linq;
using oAuth.WebAPI.Consumer;
using System.Text;
using System.Web.Script.Serialization;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Operation_DetailController : BaseApiController
    {

        private ISpartan_BR_Operation_DetailService service;       
		/// <summary>
		/// Read from the DBBaseURL setting and joined to ApiControllerUrl with no separator, so the
		/// setting must end in "/" for the tunnel addresses to be well formed.
		/// </summary>
		public string baseApi;
        /// <summary>
        /// Static and shared by all instances; every construction writes the same constant route
        /// prefix into it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Operation_DetailController(ISpartan_BR_Operation_DetailService service)
        {
            this.service = service;
            // AppSettings yields null for a missing key, and ToString then throws, so the
            // controller cannot be built without DBBaseURL.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            Spartan_BR_Operation_DetailController.ApiControllerUrl = "api/Spartan_BR_Operation_Detail";
        }
        #region GET
        // GET api/<controller>/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_BR_Operation_Detail item = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, this.Configuration.Formatters.JsonFormatter);
        }
		
       [Authorize]
        public HttpResponseMessage GetAll()
        {
            // No try/catch here, so any service exception goes on into the Web API pipeline.
            IList<Spartan_BR_Operation_Detail> emp = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // Two service calls. The page is fetched first, and then RowCount is overwritten with
            // the total count for the same filter, so the client receives the page and the overall
            // size together.
            Spartan_BR_Operation_DetailPagingModel objPaginacao = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            objPaginacao.RowCount = service.ListaSelAllCount(@where);
            return this.Request.CreateResponse(HttpStatusCode.OK, objPaginacao, this.Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Unlike the other authorized actions, this one catches every exception type and
            // returns its message as a JSON string with status 500.
            try
            {
                IList<Spartan_BR_Operation_Detail> item = service.SelAllComplete(false);
                return this.Request.CreateResponse(HttpStatusCode.OK, item, this.Configuration.Formatters.JsonFormatter);
            }
            catch (Exception ex)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message, this.Configuration.Formatters.JsonFormatter);
            }
        }
        /// <summary>
        /// GetAll overload that passes the filter and sort text straight to the service; Web API
        /// chooses it when where and order are in the query.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            IList<Spartan_BR_Operation_Detail> emp = service.SelAll(false, @where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region POST
        // POST api/<controller>
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Operation_Detail varSpartan_BR_Operation_Detail)
        {

            if (ModelState.IsValid)
            {
                // The "-1" default is never sent, because the try block either assigns idNew or
                // the catch returns, and any other exception leaves the method.
                string idNew = "-1";
                try
                {
                    // Whatever Insert returns is converted to text, so a new key of 42 reaches the
                    // client as the JSON string "42".
                    idNew = Convert.ToString(service.Insert(varSpartan_BR_Operation_Detail));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 here; any other exception propagates.
                    return this.Request.CreateResponse(
                        HttpStatusCode.InternalServerError,
                        ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, idNew, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every model property into one sequence of messages for
                // the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        #endregion
        #region PUT
        // PUT api/<controller>/5	
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Operation_Detail varSpartan_BR_Operation_Detail)
        {
            // The route id must equal the body's OperationDetailId. If the model is valid but the
            // ids differ (say route 5, body 6), the else branch still runs and returns 400 with an
            // empty error list.
            if (ModelState.IsValid && id == varSpartan_BR_Operation_Detail.OperationDetailId)
            {
                string idNew = "-1";
                try
                {
                    idNew = Convert.ToString(service.Update(varSpartan_BR_Operation_Detail));
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(
                        HttpStatusCode.InternalServerError,
                        ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, idNew, this.Configuration.Formatters.JsonFormatter);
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
            string idNew = "-1";
            try
            {
                // Delete's return value is sent back as a string, in the same way as Insert and
                // Update.
                idNew = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return this.Request.CreateResponse(
                    HttpStatusCode.InternalServerError,
                    ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, idNew, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion
		#region Tunning
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string address = baseApi + ApiControllerUrl + "/GetAll";
            WebClient wc = new WebClient();
            // Replaces the whole header collection with the authentication headers for the given
            // credentials.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the downstream call fails, and it is not
            // caught here.
            string json = wc.DownloadString(address);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            // The downstream JSON is deserialized into typed objects and then serialized again by
            // Web API's JSON formatter.
            List<Spartan_BR_Operation_Detail> emps = ser.Deserialize<List<Spartan_BR_Operation_Detail>>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, emps, this.Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string address = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(address);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            Spartan_BR_Operation_Detail emp = ser.Deserialize<Spartan_BR_Operation_Detail>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Paging values are always sent; Where and Order are added only when non-empty and are
            // escaped, so "a = 1" becomes "&Where=a%20%3D%201".
            string address = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            WebClient wc = new WebClient();
            // UTF-8 decoding of the response is set only in this tunnel action.
            wc.Encoding = System.Text.Encoding.UTF8;
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(address);
                   
            // The downstream JSON text is returned as-is with a text/plain content type, without
            // being deserialized.
            var result = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
            return result;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Operation_Detail emp, string user, string password)
        {

            string url = baseApi + ApiControllerUrl + "/Post";
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, so the content type is not lost.
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string json = ser.Serialize(emp);
            // UploadString returns the raw response body. Passing it to CreateResponse encodes it
            // again as a JSON string, so a downstream body of "42" with quotes reaches the client
            // as "\"42\"".
            var result = wc.UploadString(new Uri(url), "POST", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Operation_Detail emp, string user, string password)
        {
            // The id in the query comes from the body itself, so the downstream Put's id check
            // always sees matching values.
            string address = baseApi + ApiControllerUrl + "/Put?Id=" + emp.OperationDetailId.ToString();
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string json = ser.Serialize(emp);
            var resultObject = wc.UploadString(new Uri(address), "PUT", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, resultObject, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string address = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // UploadString is used so the request method can be DELETE; the body is empty.
            var result = wc.UploadString(new Uri(address), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
