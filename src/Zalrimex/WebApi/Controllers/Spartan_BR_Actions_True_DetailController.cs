/*
 * Serves Spartan_BR_Actions_True_Detail records through a Web API controller. Its authorized
 * actions delegate reads, paging, inserts, updates and deletes to the injected service and turn
 * the results into HTTP responses. A ServiceException from a write becomes a 500 carrying its
 * message, and an invalid body becomes a 400 listing the model-state messages. A second group of
 * Tunnel actions, without [Authorize], accepts a user name and password, turns them into
 * authentication headers, and calls the authorized actions of this controller over HTTP. Those
 * outbound URLs are built from baseApi and the static ApiControllerUrl, both set in the
 * constructor.
 */
using Zalrimex.Core.Exceptions;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_BR_Actions_True_Detail;
using Zalrimex.Services.Spartan_BR_Actions_True_Detail;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Linq;
using System.Web.Http.Description;
using System;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    ///  Api controller for the Spartan_BR_Actions_True_Detail entity
    /// </summary>
    [ApiExplorerSettings(IgnoreApi=true)]
    public class Spartan_BR_Actions_True_DetailController : BaseApiController
    {
        #region Fields
        // service
        private ISpartan_BR_Actions_True_DetailService service;
		// Base URL
		public string baseApi;
        #endregion Fields

        #region Properties
		/// <summary>
		/// Gets or sets the controller URL.
		/// </summary>
		/// <value>
        /// virtual path (http://.../api/Spartan_BR_Actions_True_Detail).
		/// </value>
        public static string ApiControllerUrl { get; set; }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Spartan_BR_Actions_True_DetailController" /> class.
        /// </summary>
        /// <param name="service">The Spartan_BR_Actions_True_Detail service</param>
        public Spartan_BR_Actions_True_DetailController(ISpartan_BR_Actions_True_DetailService service)
        {
            // Every action reaches the data only through this service.
            this.service = service;
			// The DBBaseURL application setting must exist, since calling ToString on a missing
			// (null) value throws during construction. Because the tunnel URLs concatenate it
			// directly with "api/...", it needs a trailing slash.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // A static property shared across instances and requests; each construction rewrites
            // it with the same value, and the tunnel actions depend on it.
            Spartan_BR_Actions_True_DetailController.ApiControllerUrl = "api/Spartan_BR_Actions_True_Detail";
        }
        #endregion Constructor
		
        #region Method

        // GET api/Spartan_BR_Actions_True_Detail/5
		/// <summary>
		/// Gets the  Spartan_BR_Actions_True_Detail by specified id
		///</summary>
		///<param name="id">The key of the Spartan_BR_Actions_True_Detail.</param>
		///<returns>The Spartan_BR_Actions_True_Detail entity</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The key is an int; the entity, or null when the service returns none, is answered
            // with status 200 and JSON.
            Spartan_BR_Actions_True_Detail Spartan_BR_Actions_True_Detail = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Actions_True_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Actions_True_Detail
		/// <summary>
		/// Gets a page of Spartan_BR_Actions_True_Detail entities
		///</summary>
		///<returns>A page of Spartan_BR_Actions_True_Detail</returns>
        [Authorize]
		[System.Web.Http.HttpGetAttribute]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where= "", string order="")
		{
			// The paging window and the optional where and order texts, empty by default, are
			// handed to the service as given.
			Spartan_BR_Actions_True_DetailPagingModel list = this.service.ListaSelAll(startRowIndex, maximumRows, where,order);
			// RowCount is filled from a separate count over the same filter, so it can exceed the
			// page size; e.g. maximumRows 25 with a count of 60 means three pages, the last
			// holding 10 rows.
			list.RowCount = this.service.ListaSelAllCount(where);
			return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}
		
		/// <summary>
		/// Gets all Spartan_BR_Actions_True_Detail entities
		///</summary>
		///<returns>A list of Spartan_BR_Actions_True_Detail</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unpaged: every row the service returns goes out in one body.
            IList<Spartan_BR_Actions_True_Detail> list = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
		/// Gets all Spartan_BR_Actions_True_Detail entities
		///</summary>
		///<returns>A list of Spartan_BR_Actions_True_Detail</returns>
        [Authorize]
		public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_BR_Actions_True_Detail> list = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }
        
        
		// GET api/Spartan_BR_Actions_True_Detail?where={0}&order={1}
		/// <summary>
		/// Gets the  Spartan_BR_Actions_True_Detail by specified where
		///</summary>
		///<param name="where">The where Spartan_BR_Actions_True_Detail.</param>
		///<param name="order">The order Spartan_BR_Actions_True_Detail.</param>
		///<returns>Lista de Spartan_BR_Actions_True_Detail entity</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload over the parameterless GetAll when where and order are
            // present in the query.
            IList<Spartan_BR_Actions_True_Detail> list = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }

        // POST api/Spartan_BR_Actions_True_Detail
        /// <summary>
		/// Creates a new Spartan_BR_Actions_True_Detail
		/// </summary>
		/// <param name="Spartan_BR_Actions_True_Detail">The Spartan_BR_Actions_True_Detail to create</param>
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Actions_True_Detail varSpartan_BR_Actions_True_Detail)
        {
            // Invalid bodies never reach the service.
            if (this.ModelState.IsValid)
            {
                string key = "-1";
                try
                {
                    // Whatever Insert returns is stringified and sent as the key; an insert
                    // yielding 42 answers with the JSON string "42".
                    key = Convert.ToString(this.service.Insert(varSpartan_BR_Actions_True_Detail));
                }
                catch (ServiceException ex)
                {
                    // Only service-layer failures map to 500 with the exception text; other
                    // exception types propagate out of the action.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, key, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects the messages of all errors on all model-state entries into a single
                // sequence.
                var errors = from v in this.ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/Spartan_BR_Actions_True_Detail/5
		/// <summary>
		/// Edit a  Spartan_BR_Actions_True_Detail
		/// </summary>
		/// <param name="Spartan_BR_Actions_True_Detail">The Spartan_BR_Actions_True_Detail</param>
        [System.Web.Http.HttpPutAttribute]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_BR_Actions_True_Detail varSpartan_BR_Actions_True_Detail)
        {
            // Both conditions gate the update: a valid model and a route id equal to the body's
            // ActionsTrueDetailId. Failing either returns 400 with the model-state messages.
            if (this.ModelState.IsValid && id == varSpartan_BR_Actions_True_Detail.ActionsTrueDetailId)
            {
                string key = "-1";
                try
                {
                    key = Convert.ToString(this.service.Update(varSpartan_BR_Actions_True_Detail));
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, key, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in this.ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes by key through the service and sends its return value back as text; a
        /// ServiceException becomes a 500.
        /// </summary>
        [System.Web.Http.HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string key = "-1";
            try
            {
                key = Convert.ToString(this.service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, key, this.Configuration.Formatters.JsonFormatter);
        }


		#region methods to consume the WebServices with credentiales
		
		/// <summary>
        /// Gets all Spartan_BR_Actions_True_Detail entities
        ///</summary>
        ///<returns>A list of Object</returns>
	    [System.Web.Http.HttpGetAttribute]
	    public HttpResponseMessage GetAllTunnel(string user, string password)
	    {
			// The initializer installs the header collection produced from user and password,
			// which the outbound GetAll call presents to the [Authorize] check.
			var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// Errors from the remote call are not caught here; WebClient raises them as
			// WebException.
			String json = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			
            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Round-trips the JSON through entity objects so the formatter re-emits it in this
            // controller's output format.
            List<Spartan_BR_Actions_True_Detail> listSpartan_BR_Actions_True_Detail = js.Deserialize<List<Spartan_BR_Actions_True_Detail>>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, listSpartan_BR_Actions_True_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets the  Spartan_BR_Actions_True_Detail by specified id
        ///</summary>
        ///<param name="id">The id of the Spartan_BR_Actions_True_Detail</param>
        ///<returns>The Spartan_BR_Actions_True_Detail entity</returns>
        [System.Web.Http.HttpGetAttribute]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
		    var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// The id travels as a query value to the Get action.
			String json = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
			
            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_BR_Actions_True_Detail objSpartan_BR_Actions_True_Detail = js.Deserialize<Spartan_BR_Actions_True_Detail>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, objSpartan_BR_Actions_True_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards a paging request with credentials and relays the target's JSON body as unparsed
        /// text, so RowCount reaches the caller untouched.
        /// </summary>
        [System.Web.Http.HttpGetAttribute]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
			// UTF-8 is set so characters outside ASCII in the response are decoded as UTF-8.
			var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
			// Optional Where and Order are dropped when null or empty and escaped otherwise; for
			// example an Order of "Id desc" becomes "&Order=Id%20desc".
			var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
													 (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + 
													 (String.IsNullOrEmpty(Order)  ? "" : "&Order=" + Uri.EscapeDataString(Order))
													);

			var tunnelResult = new HttpResponseMessage(HttpStatusCode.OK);
            var myContent = json;
            // text/plain with UTF-8 marks the body as text; clients parse it as JSON themselves.
            tunnelResult.Content = new StringContent(myContent, System.Text.Encoding.UTF8, "text/plain");
            return tunnelResult;
        }

        // POST api/Spartan_BR_Actions_True_Detail?cadena={0}&user={1}&password={2}
        /// <summary>
		/// Creates a new Spartan_BR_Actions_True_Detail
		/// </summary>
		/// <param name="Spartan_BR_Actions_True_Detail">The Spartan_BR_Actions_True_Detail to create</param>
        [System.Web.Http.HttpPostAttribute]
        public HttpResponseMessage PostTunnel(Spartan_BR_Actions_True_Detail emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            // This assignment replaces the whole header collection, so Content-Type must be set
            // after it or it would be lost.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The outgoing body is the entity serialized by JavaScriptSerializer.
            String json = js.Serialize(emp);

            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The remote Post's raw response text is wrapped as one JSON string value.
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Spartan_BR_Actions_True_Detail/5?id={0}&cadena={1}&user={2}&password={3}
        /// <summary>
		/// Edit a  Spartan_BR_Actions_True_Detail
		/// </summary>
		/// <param name="Spartan_BR_Actions_True_Detail">The Spartan_BR_Actions_True_Detail</param>
        [System.Web.Http.HttpPutAttribute]
        public HttpResponseMessage PutTunnel(Spartan_BR_Actions_True_Detail emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            String json = js.Serialize(emp);

            // The id query value comes from the entity's own ActionsTrueDetailId, which keeps the
            // target Put's id comparison true.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ActionsTrueDetailId.ToString()), "PUT", json);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Delete a Spartan_BR_Actions_True_Detail (Physical)
        /// </summary>
        /// <param name="id">The id Spartan_BR_Actions_True_Detail</param>
        [System.Web.Http.HttpDeleteAttribute]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString carries the DELETE verb with an empty body; the key is in the query
            // string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion methods to consume the WebServices with credentiales

        #endregion Method

    }
}
