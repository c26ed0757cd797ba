/*
 * Serves create, read, update, delete and paging endpoints for Spartan_Format_Permission_Type
 * records, keyed by a short id, in two layers. The [Authorize] actions call the injected service
 * directly and wrap its results in 200 JSON responses. A ServiceException becomes a 500 carrying
 * its message, and invalid input becomes a 400 carrying the validation messages. The *Tunnel
 * actions make an HTTP request back to those actions at the DBBaseURL setting plus
 * ApiControllerUrl, using headers built from the caller's user and password, and relay the answer.
 * Both URL parts are set in the constructor, so every tunnel call depends on it having run.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Collections.Generic;
using Zalrimex.Services.Spartan_Format_Permission_Type;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Format_Permission_Type;
using System.Text;
using System.Configuration;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps every action of this controller out of the Web API ApiExplorer description, so
    /// generated help pages do not list them.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
	public class  Spartan_Format_Permission_TypeController : BaseApiController
    {
		/// <summary>
		/// Injected through the constructor; each [Authorize] action hands its data work to it.
		/// </summary>
		private ISpartan_Format_Permission_TypeService service;
        /// <summary>
        /// Root address read from the DBBaseURL app setting. Tunnel URLs are built as baseApi +
        /// ApiControllerUrl + "/Action", so it must end with a slash for the path to join
        /// correctly.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances of this controller share it; each construction writes the same
        /// value again before a tunnel action reads it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
		
		public Spartan_Format_Permission_TypeController (

            ISpartan_Format_Permission_TypeService service)
		{
			this.service = service;

            // The DBBaseURL key must be present: AppSettings yields null for a missing key, and
            // calling ToString on null makes the constructor throw.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Format_Permission_Type";
		} 

        /// <summary>
        /// Just a Get action that can be called via a GET request. Returns a single item
        /// </summary>
        [Authorize]        
		public HttpResponseMessage Get(short id)
        {
            // Whatever GetByKey returns is sent with 200; this action has no separate not-found
            // branch.
            Spartan_Format_Permission_Type varSpartan_Format_Permission_Type = service.GetByKey(id);
			return Request.CreateResponse(HttpStatusCode.OK , varSpartan_Format_Permission_Type,Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Format_Permission_Type> lstSpartan_Format_Permission_Type = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permission_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "") {            
            // The page comes from one service call and RowCount from a second. Only where is
            // passed to the count, so RowCount is the total of matching rows regardless of
            // startRowIndex and maximumRows, which lets a client size its pager.
            Spartan_Format_Permission_TypePagingModel lstSpartan_Format_Permission_Type = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lstSpartan_Format_Permission_Type.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permission_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete() {
            
			IList<Spartan_Format_Permission_Type> lstSpartan_Format_Permission_Type = service.SelAllComplete();
			return Request.CreateResponse(HttpStatusCode.OK , lstSpartan_Format_Permission_Type, Configuration.Formatters.JsonFormatter);
        } 

        [Authorize] 
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Unlike the parameterless GetAll, this passes the caller's filter and sort strings,
            // with false as the first argument.
            IList<Spartan_Format_Permission_Type> lstSpartan_Format_Permission_Type = service.SelAll(false , where , order);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permission_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public  HttpResponseMessage Post(Spartan_Format_Permission_Type varSpartan_Format_Permission_Type)
        {            
            if (ModelState.IsValid)
            {  string Id = "-1";
                try
                {
                    Id = Convert.ToString(service.Insert (varSpartan_Format_Permission_Type));
                }
                catch(ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 with its message; other exception
                    // types propagate out of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else {
                // Flattens every property's validation errors into one list of messages for the
                // 400 body.
                var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
            
        }
        
        [Authorize]
        [HttpPut]
        public  HttpResponseMessage Put(short id, Spartan_Format_Permission_Type varSpartan_Format_Permission_Type)
        {  
            // The route id must equal the body's PermissionTypeId. When the model is valid but the
            // ids differ, ModelState holds no errors and the 400 body is an empty list.
            if (ModelState.IsValid && id == varSpartan_Format_Permission_Type.PermissionTypeId)
            {  string newId = "-1";
                try
                {
                    newId = Convert.ToString(service.Update(varSpartan_Format_Permission_Type));
                }
                catch(ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, newId ,Configuration.Formatters.JsonFormatter);
            }
            else {
                var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
            
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
// Runs without any ModelState check; the service result is converted to a string and returned as
// the 200 body.
string newId = "-1";
            try
            {
                newId = Convert.ToString(service.Delete(id));
            }
            catch(ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, newId ,Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Carries no [Authorize] attribute; the call is authenticated by the credential
            // headers added below when it reaches the authorized GetAll.
            WebClient wc = new WebClient();
            // Assigning Headers replaces the whole collection, so any header added to wc before
            // this line would be lost.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws a WebException when the remote action returns an error status, so a
            // 401 or 500 surfaces here as an exception rather than as a forwarded response.
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer ser = new JavaScriptSerializer(); 
            List<Spartan_Format_Permission_Type> lstSpartan_Format_Permission_Type = ser.Deserialize<List<Spartan_Format_Permission_Type>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permission_Type, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer ser = new JavaScriptSerializer(); 
            Spartan_Format_Permission_Type emp = ser.Deserialize<Spartan_Format_Permission_Type>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The downloaded body is passed through as text rather than deserialized, so it is
            // decoded explicitly as UTF-8.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are URL-escaped and left out when null or empty, so the remote
            // ListaSelAll falls back to its empty-string defaults. Example: 0, 10, empty Where and
            // Order "Name" give ListaSelAll?startRowIndex=0&maximumRows=10&Order=Name.
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" +
                startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Relays the remote paging JSON unchanged as text/plain, so the paging model and its
            // RowCount reach the client exactly as the remote action serialized them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
        } 

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Format_Permission_Type emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced so the JSON content type survives; the remote Post
            // needs it to bind the body.
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            string sendData = ser.Serialize(emp);
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", sendData);
            // auxData is a string, so the JsonFormatter encodes the remote JSON body a second time
            // as a JSON string literal.
            return Request.CreateResponse(HttpStatusCode.OK, auxData,Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Format_Permission_Type emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            string sendData = ser.Serialize(emp);
            // The query id is taken from the entity's own PermissionTypeId, so the remote Put's
            // id-equality check holds by construction.
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.PermissionTypeId), "PUT", sendData);
            return Request.CreateResponse(HttpStatusCode.OK, auxData, Configuration.Formatters.JsonFormatter);
        } 

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            // DELETE is sent through UploadString with an empty body; the remote Delete's string
            // result comes back as auxData.
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, auxData, Configuration.Formatters.JsonFormatter);
        }       
    }
}
