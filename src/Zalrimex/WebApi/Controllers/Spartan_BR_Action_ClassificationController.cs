/*
 * Exposes the Spartan_BR_Action_Classification records over HTTP in two layers. The [Authorize]
 * actions pass each request to the injected service and wrap its result, or a ServiceException
 * message, in a response. The Tunnel actions carry no [Authorize] attribute. Instead they take a
 * user name and password, build authentication headers from them, and call this controller's
 * authorized actions over HTTP at the configured base address plus ApiControllerUrl. Every tunnel
 * call therefore depends on the constructor having already set baseApi and the static
 * ApiControllerUrl.
 */
using Zalrimex.Core.Exceptions;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_BR_Action_Classification;
using Zalrimex.Services.Spartan_BR_Action_Classification;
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
    ///  Api controller for the Spartan_BR_Action_Classification entity
    /// </summary>
    [ApiExplorerSettings(IgnoreApi=true)]
    public class Spartan_BR_Action_ClassificationController : BaseApiController
    {
        #region Fields
        // service
        private ISpartan_BR_Action_ClassificationService service;
		// Base URL
		public string baseApi;
        #endregion Fields

        #region Properties
		/// <summary>
		/// Gets or sets the controller URL.
		/// </summary>
		/// <value>
        /// virtual path (http://.../api/Spartan_BR_Action_Classification).
		/// </value>
        public static string ApiControllerUrl { get; set; }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Spartan_BR_Action_ClassificationController" /> class.
        /// </summary>
        /// <param name="service">The Spartan_BR_Action_Classification service</param>
        public Spartan_BR_Action_ClassificationController(ISpartan_BR_Action_ClassificationService service)
        {
            // The service does all data access; the controller only turns its results and
            // ServiceExceptions into HTTP responses.
            this.service = service;
			// Read once per controller instance; if the DBBaseURL setting is absent, ToString on
			// the null value throws and the controller cannot be built. The value is joined to
			// ApiControllerUrl with no separator, so it must end with a slash for the tunnel URLs
			// to form a valid path.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so every instance writes the same relative path; the tunnel actions append
            // an action name to it, giving base + "api/Spartan_BR_Action_Classification" +
            // "/GetAll".
            Spartan_BR_Action_ClassificationController.ApiControllerUrl = "api/Spartan_BR_Action_Classification";
        }
        #endregion Constructor
		
        #region Method

        // GET api/Spartan_BR_Action_Classification/5
		/// <summary>
		/// Gets the  Spartan_BR_Action_Classification by specified id
		///</summary>
		///<param name="id">The key of the Spartan_BR_Action_Classification.</param>
		///<returns>The Spartan_BR_Action_Classification entity</returns>
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The id is a short, so only keys from -32768 to 32767 can be requested; whatever
            // GetByKey returns, including null, is sent with status 200.
            Spartan_BR_Action_Classification Spartan_BR_Action_Classification = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Spartan_BR_Action_Classification, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Classification
		/// <summary>
		/// Gets all Spartan_BR_Action_Classification entities
		///</summary>
		///<returns>A list of Spartan_BR_Action_Classification</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_BR_Action_Classification> list = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }
		
		// GET api/Spartan_BR_Action_Classification?startRowIndex={0}&maximumRows={1}
		/// <summary>
		/// Gets all Spartan_BR_Action_Classification entities
		///</summary>
		///<param name="startRowIndex">The start row index Spartan_BR_Action_Classification.</param>
		///<param name="maximumRows">The maximum rows Spartan_BR_Action_Classification.</param>
		///<returns>Lista de Spartan_BR_Action_Classification entity</returns>
        [Authorize]
		[System.Web.Http.HttpGetAttribute]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where= "", string order="")
		{
			// Fetches one page; startRowIndex and maximumRows go to the service unchanged, and
			// where and order default to empty strings when the query omits them.
			Spartan_BR_Action_ClassificationPagingModel list = this.service.ListaSelAll(startRowIndex, maximumRows, where,order);
			// A second service call counts rows for the same where filter, so RowCount describes
			// the whole filtered set rather than the page; with 10 rows per page and a count of
			// 95, a client can derive 10 pages.
			list.RowCount = this.service.ListaSelAllCount(where);
			return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}
		
		/// <summary>
		/// Gets all Spartan_BR_Action_Classification entities
		///</summary>
		///<returns>A list of Spartan_BR_Action_Classification</returns>
        [Authorize]
		public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_BR_Action_Classification> list = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }
        
        
		// GET api/Spartan_BR_Action_Classification?where={0}&order={1}
		/// <summary>
		/// Gets the  Spartan_BR_Action_Classification by specified where
		///</summary>
		///<param name="where">The where Spartan_BR_Action_Classification.</param>
		///<param name="order">The order Spartan_BR_Action_Classification.</param>
		///<returns>Lista de Spartan_BR_Action_Classification entity</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Selected over the parameterless GetAll when the request carries where and order
            // query values; both go to the service unchanged.
            IList<Spartan_BR_Action_Classification> list = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
        }

        // POST api/Spartan_BR_Action_Classification
        /// <summary>
		/// Creates a new Spartan_BR_Action_Classification
		/// </summary>
		/// <param name="Spartan_BR_Action_Classification">The Spartan_BR_Action_Classification to create</param>
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Action_Classification varSpartan_BR_Action_Classification)
        {
            // ModelState is filled during binding of the body, so only a valid entity reaches the
            // service.
            if (this.ModelState.IsValid)
            {
                string key = "-1";
                try
                {
                    // The service's return value is converted to text and sent back as the new
                    // key, e.g. an insert returning 7 answers with the JSON string "7".
                    key = Convert.ToString(this.service.Insert(varSpartan_BR_Action_Classification));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 carrying its message; any other
                    // exception leaves the action unhandled.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, key, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every bound field into one sequence of messages for the
                // 400 body.
                var errors = from v in this.ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/Spartan_BR_Action_Classification/5
		/// <summary>
		/// Edit a  Spartan_BR_Action_Classification
		/// </summary>
		/// <param name="Spartan_BR_Action_Classification">The Spartan_BR_Action_Classification</param>
        [System.Web.Http.HttpPutAttribute]
        [Authorize]
        public HttpResponseMessage Put(short id, Spartan_BR_Action_Classification varSpartan_BR_Action_Classification)
        {
            // The route id must equal the body's ClassificationId; a mismatch takes the same 400
            // branch as an invalid model, whose body lists only model-state messages.
            if (this.ModelState.IsValid && id == varSpartan_BR_Action_Classification.ClassificationId)
            {
                string key = "-1";
                try
                {
                    key = Convert.ToString(this.service.Update(varSpartan_BR_Action_Classification));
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
        /// Deletes by key and answers with the stringified result of the service's Delete; a
        /// ServiceException becomes a 500 as in Post and Put.
        /// </summary>
        [System.Web.Http.HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(short id)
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
        /// Gets all Spartan_BR_Action_Classification entities
        ///</summary>
        ///<returns>A list of Object</returns>
	    [System.Web.Http.HttpGetAttribute]
	    public HttpResponseMessage GetAllTunnel(string user, string password)
	    {
			// Assigning Headers installs the collection built from user and password, so the
			// outbound call presents those credentials to the [Authorize] GetAll.
			var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// A failing status from the target surfaces as a WebException from DownloadString,
			// which this action does not catch.
			String json = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			
            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The JSON is parsed into entities and serialized again by the Web API formatter, so
            // the client sees the same shape GetAll produces.
            List<Spartan_BR_Action_Classification> listSpartan_BR_Action_Classification = js.Deserialize<List<Spartan_BR_Action_Classification>>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, listSpartan_BR_Action_Classification, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets the  Spartan_BR_Action_Classification by specified id
        ///</summary>
        ///<param name="id">The id of the Spartan_BR_Action_Classification</param>
        ///<returns>The Spartan_BR_Action_Classification entity</returns>
        [System.Web.Http.HttpGetAttribute]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
		    var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			String json = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
			
            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_BR_Action_Classification objSpartan_BR_Action_Classification = js.Deserialize<Spartan_BR_Action_Classification>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, objSpartan_BR_Action_Classification, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Pages through ListaSelAll for a caller that supplies credentials, returning the target's
        /// JSON text without parsing it.
        /// </summary>
        [System.Web.Http.HttpGetAttribute]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
			// Encoding is set to UTF-8 so the downloaded JSON text is decoded as UTF-8.
			var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
			// Where and Order are appended only when non-empty and are escaped first; a Where of
			// "Id = 3" is sent as "&Where=Id%20%3D%203", and the target's empty-string defaults
			// cover omitted values.
			var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
													 (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + 
													 (String.IsNullOrEmpty(Order)  ? "" : "&Order=" + Uri.EscapeDataString(Order))
													);

			var tunnelResult = new HttpResponseMessage(HttpStatusCode.OK);
            var myContent = json;
            // The raw text goes out as text/plain in UTF-8, so callers parse the JSON, RowCount
            // included, themselves.
            tunnelResult.Content = new StringContent(myContent, System.Text.Encoding.UTF8, "text/plain");
            return tunnelResult;
        }

        // POST api/Spartan_BR_Action_Classification?cadena={0}&user={1}&password={2}
        /// <summary>
		/// Creates a new Spartan_BR_Action_Classification
		/// </summary>
		/// <param name="Spartan_BR_Action_Classification">The Spartan_BR_Action_Classification to create</param>
        [System.Web.Http.HttpPostAttribute]
        public HttpResponseMessage PostTunnel(Spartan_BR_Action_Classification emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            // Headers must be assigned before Content-Type is set, because assigning the
            // collection replaces any header added earlier.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The entity is serialized with JavaScriptSerializer and sent as the body to the Post
            // action.
            String json = js.Serialize(emp);

            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The target's response body is returned as a single JSON string value, not parsed.
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Spartan_BR_Action_Classification/5?id={0}&cadena={1}&user={2}&password={3}
        /// <summary>
		/// Edit a  Spartan_BR_Action_Classification
		/// </summary>
		/// <param name="Spartan_BR_Action_Classification">The Spartan_BR_Action_Classification</param>
        [System.Web.Http.HttpPutAttribute]
        public HttpResponseMessage PutTunnel(Spartan_BR_Action_Classification emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            String json = js.Serialize(emp);

            // The id in the URL is taken from the entity's own ClassificationId, so the target
            // Put's id check matches.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ClassificationId.ToString()), "PUT", json);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Delete a Spartan_BR_Action_Classification (Physical)
        /// </summary>
        /// <param name="id">The id Spartan_BR_Action_Classification</param>
        [System.Web.Http.HttpDeleteAttribute]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is issued through UploadString with an empty body; the id goes in the query
            // string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion methods to consume the WebServices with credentiales

        #endregion Method

    }
}
