/*
 * Serves create, read, update, delete and paging endpoints for Spartan_Format_Permissions records,
 * keyed by an int id. [Authorize] actions talk to the injected service and answer 200 with JSON,
 * 500 with the message of a ServiceException, or 400 with the validation messages. Each *Tunnel
 * action repeats one of those actions over HTTP at the DBBaseURL setting plus ApiControllerUrl,
 * using headers built from a user and password passed in the query, and returns the remote result.
 * The constructor sets both URL parts, and the tunnel actions read them.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Collections.Generic;
using Zalrimex.Services.Spartan_Format_Permissions;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Format_Permissions;
using System.Text;
using System.Configuration;
using System.Web.Script.Serialization; 

namespace  Zalrimex.WebApi.Controllers 
{  
    /// <summary>
    /// Hides every action of this controller from the Web API ApiExplorer description, and so from
    /// generated help pages.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
	public class  Spartan_Format_PermissionsController : BaseApiController
    {
		/// <summary>
		/// Supplied by dependency injection; all data access in the [Authorize] actions goes
		/// through it.
		/// </summary>
		private ISpartan_Format_PermissionsService service;
        /// <summary>
        /// Taken from the DBBaseURL app setting and joined directly with
        /// "api/Spartan_Format_Permissions", so it must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and shared by every instance; each constructor run reassigns the same path.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
		
		public Spartan_Format_PermissionsController (

            ISpartan_Format_PermissionsService service)
		{
			this.service = service;

            // If DBBaseURL is missing, AppSettings returns null and this ToString call throws, so
            // the controller cannot be created.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Format_Permissions";
		} 

        /// <summary>
        /// Just a Get action that can be called via a GET request. Returns a single item
        /// </summary>
        [Authorize]        
		public HttpResponseMessage Get(int id)
        {
            // The service result goes out with 200 as is; no not-found response is produced here.
            Spartan_Format_Permissions varSpartan_Format_Permissions = service.GetByKey(id);
			return Request.CreateResponse(HttpStatusCode.OK , varSpartan_Format_Permissions,Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Format_Permissions> lstSpartan_Format_Permissions = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permissions, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "") {            
            // RowCount comes from a separate count query that receives only where, so it is the
            // full number of matching rows, not the size of this page.
            Spartan_Format_PermissionsPagingModel lstSpartan_Format_Permissions = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lstSpartan_Format_Permissions.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permissions, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete() {
            
			IList<Spartan_Format_Permissions> lstSpartan_Format_Permissions = service.SelAllComplete();
			return Request.CreateResponse(HttpStatusCode.OK , lstSpartan_Format_Permissions, Configuration.Formatters.JsonFormatter);
        } 

        [Authorize] 
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Passes the caller's filter and sort to SelAll with false as the first argument,
            // unlike the parameterless overload.
            IList<Spartan_Format_Permissions> lstSpartan_Format_Permissions = service.SelAll(false , where , order);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permissions, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public  HttpResponseMessage Post(Spartan_Format_Permissions varSpartan_Format_Permissions)
        {            
            if (ModelState.IsValid)
            {  string Id = "-1";
                try
                {
                    Id = Convert.ToString(service.Insert (varSpartan_Format_Permissions));
                }
                catch(ServiceException ex)
                {
                    // Only ServiceException is mapped to a 500; other exceptions escape the
                    // action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else {
                // Gathers the messages of all ModelState errors into the 400 response body.
                var errorList = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
            
        }
        
        [Authorize]
        [HttpPut]
        public  HttpResponseMessage Put(int id, Spartan_Format_Permissions varSpartan_Format_Permissions)
        {  
            // The body's PermissionId has to match the route id; a valid model with a mismatched
            // id reaches the else branch with no errors, so the 400 body is an empty list.
            if (ModelState.IsValid && id == varSpartan_Format_Permissions.PermissionId)
            {  string newId = "-1";
                try
                {
                    newId = Convert.ToString(service.Update(varSpartan_Format_Permissions));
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
        public HttpResponseMessage Delete(int id)
        {
// Deletes without any ModelState check; the service result is returned as a string.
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
            // Carries no [Authorize] attribute; the call is authenticated by the headers built
            // from user and password on the request below.
            WebClient wc = new WebClient();
            // Replaces the client's whole header collection, so headers must be added after this
            // assignment.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // A failing remote status makes DownloadString throw a WebException instead of
            // returning the error body.
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer ser = new JavaScriptSerializer(); 
            List<Spartan_Format_Permissions> lstSpartan_Format_Permissions = ser.Deserialize<List<Spartan_Format_Permissions>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_Format_Permissions, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer ser = new JavaScriptSerializer(); 
            // The remote JSON is deserialized into the entity type and serialized again by the
            // JsonFormatter.
            Spartan_Format_Permissions emp = ser.Deserialize<Spartan_Format_Permissions>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON is passed through as text without deserializing, so it is decoded as UTF-8.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are escaped with Uri.EscapeDataString and omitted when null or
            // empty; a Where such as "A = 1" travels as A%20%3D%201.
            string json = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" +
                startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Returns the remote paging JSON as text/plain, unchanged, including its RowCount.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
        } 

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Format_Permissions emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Added after the Headers assignment so it is not discarded; the remote Post binds the
            // body as JSON.
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            string sendData = ser.Serialize(emp);
            // The entity is serialized with JavaScriptSerializer and posted; the remote reply is
            // read back as a string.
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", sendData);
            // Because auxData is a string, the JsonFormatter wraps the remote JSON reply once more
            // as a JSON string literal.
            return Request.CreateResponse(HttpStatusCode.OK, auxData,Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Format_Permissions emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            string sendData = ser.Serialize(emp);
            // Builds the query id from emp.PermissionId, so the remote Put's id comparison always
            // matches.
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.PermissionId), "PUT", sendData);
            return Request.CreateResponse(HttpStatusCode.OK, auxData, Configuration.Formatters.JsonFormatter);
        } 

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";

            // UploadString issues the DELETE with an empty body and returns the remote Delete's
            // response text.
            string auxData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, auxData, Configuration.Formatters.JsonFormatter);
        }       
    }
}
