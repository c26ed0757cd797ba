/*
 * Serves create, read, update and delete over HTTP for Spartan_BR_Action_Configuration_Detail
 * records through an injected service, and adds "tunnel" actions that make the same calls against
 * a remote API instead. The direct actions call the service and return the result with the JSON
 * formatter. Insert, update and delete turn a ServiceException into a 500 carrying its message,
 * and POST and PUT answer an invalid model with a 400 listing the error messages. Each tunnel
 * action builds its own WebClient, gets headers from TokenManager using the caller's user and
 * password, and calls baseApi + ApiControllerUrl + an action path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_BR_Action_Configuration_Detail;
using System.Configuration;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers 
{ 
    /// <summary>
    /// Hides every action of this controller from the API explorer, so help pages do not list it.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Action_Configuration_DetailController : BaseApiController
    {
		/// <summary>
		/// Assigned once in the constructor; every action that is not a tunnel action reads and
		/// writes data only through it.
		/// </summary>
		private Zalrimex.Services.Spartan_BR_Action_Configuration_Detail.ISpartan_BR_Action_Configuration_DetailService service;
        /// <summary>
        /// Holds the remote root for the tunnel actions; since ApiControllerUrl is appended with no
        /// separator, the setting needs a trailing slash for the URL to be well formed.
        /// </summary>
        public string baseApi;
		public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Action_Configuration_DetailController(Zalrimex.Services.Spartan_BR_Action_Configuration_Detail.ISpartan_BR_Action_Configuration_DetailService service)
        {
            this.service = service;
            // A missing DBBaseURL key makes AppSettings return null, so ToString throws and the
            // controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			// The property is static, so every construction writes the same relative path into
			// state shared by all instances.
			ApiControllerUrl = "api/Spartan_BR_Action_Configuration_Detail";
        }

        // GET api/Spartan_BR_Action_Configuration_Detail/5
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, including null, is sent with 200; the JSON formatter is
            // forced whatever the Accept header asks for.
            var result = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
			// Returns the full set with no filter or paging.
			IList<Spartan_BR_Action_Configuration_Detail> lstSpartan_BR_Action_Configuration_Detail = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Action_Configuration_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail/GetAll
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // Fetches one page, then counts rows under the same filter, so RowCount reports the
            // total matches rather than the page size, which clients need for paging.
            var lstSpartan_BR_Action_Configuration_Detail = this.service.ListaSelAll(startRowIndex, maximumRows, @where, order);
			lstSpartan_BR_Action_Configuration_Detail.RowCount = this.service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Action_Configuration_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but uses SelAllComplete, and still passes false as its only
            // argument.
            IList<Spartan_BR_Action_Configuration_Detail> lstSpartan_BR_Action_Configuration_Detail = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Action_Configuration_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail/1
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            // Overload that lets the caller filter and sort; where and order go to the service
            // unchanged.
            IList<Spartan_BR_Action_Configuration_Detail> lstSpartan_BR_Action_Configuration_Detail = this.service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Action_Configuration_Detail, this.Configuration.Formatters.JsonFormatter);
        }

        // POST api/Spartan_BR_Action_Configuration_Detail
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Spartan_BR_Action_Configuration_Detail varSpartan_BR_Action_Configuration_Detail)
        {
            // Model binding and validation errors for the bound body are collected in ModelState
            // before this action runs.
            if (this.ModelState.IsValid)
            {
                string Result;

                try
                {
					// Result is the string form of whatever Insert returns, so the client gets it
					// as a JSON string, not as a number or an object.
					Result = Convert.ToString(this.service.Insert(varSpartan_BR_Action_Configuration_Detail));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is caught here; any other exception leaves the action
                    // unhandled.
                    return Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every bound value into a single list of messages for the
                // 400 body.
                var errorList = (from item in ModelState.Values from error in item.Errors select error.ErrorMessage);
                return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errorList);
            }
        }

		[System.Web.Http.Authorize]
        // PUT api/Spartan_BR_Action_Configuration_Detail
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Action_Configuration_Detail varSpartan_BR_Action_Configuration_Detail)
        {
            // The id in the URL must equal ActionConfigurationId in the body; on a mismatch with a
            // valid model the 400 carries an empty error list.
            if (this.ModelState.IsValid && (id == varSpartan_BR_Action_Configuration_Detail.ActionConfigurationId))
            {
                string Result;

                try
                {
					Result = Convert.ToString(this.service.Update(varSpartan_BR_Action_Configuration_Detail));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errorList = (from item in ModelState.Values from error in item.Errors select error.ErrorMessage);
                return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errorList);
            }
        }

        /// <summary>
        /// Delete takes only the key, so nothing is validated before the service call.
        /// </summary>
        [HttpDelete]
        [System.Web.Http.Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string Result;

            try
            {
                Result = Convert.ToString(this.service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }
		

		#region TUNNELING
        // GET api/Spartan_BR_Action_Configuration_Detail
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Authentication for this call happens at the remote API, using headers that
            // TokenManager builds from the user and password in the request.
            WebClient client = new WebClient();

            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Calls the remote GetAll, deserializes the text into a list, then serializes it again
            // with this API's JSON formatter.
            string sResult = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            //  Return Result
            List<Spartan_BR_Action_Configuration_Detail> myDeserializedEmpList = (new JavaScriptSerializer()).Deserialize<List<Spartan_BR_Action_Configuration_Detail>>(sResult);
            return Request.CreateResponse(HttpStatusCode.OK, myDeserializedEmpList, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail/5
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id goes in the query string of the remote Get call.
            string sResult = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            //  Return Result
            Spartan_BR_Action_Configuration_Detail myDeserializedEmp = (new JavaScriptSerializer()).Deserialize<Spartan_BR_Action_Configuration_Detail>(sResult);
            return Request.CreateResponse(HttpStatusCode.OK, myDeserializedEmp, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_BR_Action_Configuration_Detail/GetAll
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            // Sets UTF-8 so that non-ASCII characters in the remote response decode correctly.
            client.Encoding = System.Text.Encoding.UTF8;
 
            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);


            // Where and Order are appended only when they are non-empty, and are escaped; for
            // example, Where "Id = 1" becomes "&Where=Id%20%3D%201".
            var sResult = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex="+ startRowIndex.ToString() + "&maximumRows="+ maximumRows.ToString() +((string.IsNullOrEmpty(Where)) ? "" : "&Where=" +Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" +Uri.EscapeDataString(Order)) );

            // Sends the remote body back as plain text without deserializing it, so the paged
            // object with its RowCount passes through unchanged.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new System.Net.Http.StringContent( sResult, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }

        // POST api/Spartan_BR_Action_Configuration_Detail
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Action_Configuration_Detail emp, string user, string password)
        {
            // The Content-Type header is set after Headers is assigned, because assigning the
            // collection would replace any header set earlier.
            var client = new WebClient();
            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            //  Set Header Type
            client.Headers["Content-Type"] = "application/json";

            //  Serialize Object
            string jsonRequest = (new JavaScriptSerializer()).Serialize(emp);

            //  Get Result Response
            string jsonResponse = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonRequest);

            // jsonResponse is already JSON text from the remote API; wrapping it with the
            // formatter sends it on as a JSON-encoded string.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResponse, this.Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Spartan_BR_Action_Configuration_Detail
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Action_Configuration_Detail emp, string user, string password)
        {
            // The remote URL takes Id from emp.ActionConfigurationId, so the remote Put's check
            // that the id matches the body always passes.
            var client = new WebClient();

            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            //  Set Header Type
            client.Headers["Content-Type"] = "application/json";

            //  Serialize Object
            string jsonRequest = (new JavaScriptSerializer()).Serialize(emp);

            //  Get Result Response
            string jsonResponse = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ActionConfigurationId.ToString()), "PUT", jsonRequest);

            // As with PostTunnel, the remote reply is passed on as a string inside a JSON
            // response.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResponse, this.Configuration.Formatters.JsonFormatter);
        }

        // DELETE api/Spartan_BR_Action_Configuration_Detail/5
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id,  string user, string password)
        {
            // UploadString with an empty body sends the DELETE request; the key travels only in
            // the query string.
            var client = new WebClient(); 

            //  Set Authentication Header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            //  Set Header Type
            client.Headers["Content-Type"] = "application/json";

            //  Get Result Response
            string jsonResponse = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString() ), "DELETE", "");

            // Returns 200 here even when the remote reply carries an error message, as long as the
            // remote call itself does not throw.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResponse, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion            
    }
}
