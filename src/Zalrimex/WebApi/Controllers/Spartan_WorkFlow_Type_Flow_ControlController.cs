/*
 * Exposes HTTP endpoints for one record type in two groups. The first group is the authorized
 * actions, which call the injected service directly to read, page, insert, update and delete
 * records. The second group is the "Tunnel" actions, which take a user name and password and get
 * an authentication header from TokenManager. They then forward the request with WebClient to this
 * controller's own routes under a configured base URL. Every forwarded URL is built from baseApi
 * and the static ApiControllerUrl, both set in the constructor. Write actions return the service
 * result as a string, or 500 with the message of a ServiceException.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Flow_Control;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_WorkFlow_Type_Flow_Control;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using System.Configuration;
using System.Web.Script.Serialization;
using System;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers 
{
    /// <summary>
    /// Keeps these routes out of the generated API description.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Type_Flow_ControlController : BaseApiController
    {
		
		/// <summary>
		/// Injected service behind every non-tunnel action.
		/// </summary>
		private ISpartan_WorkFlow_Type_Flow_ControlService service;
		public string baseApi;

		/// <summary>
		/// Static, so every instance's constructor writes the same value, and all tunnel URLs read
		/// it.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
        
        public Spartan_WorkFlow_Type_Flow_ControlController(ISpartan_WorkFlow_Type_Flow_ControlService service)
        {
            this.service = service;
			// If the DBBaseURL key is missing, the indexer yields null and ToString throws, so the
			// controller cannot be built. The value must end with a separator, because
			// ApiControllerUrl has no leading slash: "<base>/" gives
			// "<base>/api/Spartan_WorkFlow_Type_Flow_Control".
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();			
			ApiControllerUrl = "api/Spartan_WorkFlow_Type_Flow_Control";
        }
        
        [Authorize]
		public HttpResponseMessage Get(short id)
        {
			Spartan_WorkFlow_Type_Flow_Control spartan_WorkFlow_Type_Flow_Control = service.GetByKey(id, false);
			// Answers 200 with whatever the service returned for the key, serialized by the JSON
			// formatter.
			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Type_Flow_Control, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage GetAll()
		{
			var spartan_WorkFlow_Type_Flow_Control = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Type_Flow_Control, Configuration.Formatters.JsonFormatter);
		}

		[Authorize, HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			var spartan_WorkFlow_Type_Flow_Control = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// The total comes from a separate count using the same filter, so the client gets all
			// matches and not just the page. For example, 50 matches with maximumRows 10 give 10
			// rows and RowCount 50.
			spartan_WorkFlow_Type_Flow_Control.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Type_Flow_Control, Configuration.Formatters.JsonFormatter);
		}


		[Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			var spartan_WorkFlow_Type_Flow_Control = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Type_Flow_Control, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
			var spartan_WorkFlow_Type_Flow_Control = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Type_Flow_Control, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage Post(Spartan_WorkFlow_Type_Flow_Control varSpartan_WorkFlow_Type_Flow_Control)
		{
			if (!ModelState.IsValid)
			{
				// Flattens the messages of every invalid model field into one list, sent as the
				// 400 body.
				var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}

			var result = "-1";
			try
			{
				// The insert result is converted to a string, so a returned 7 reaches the client
				// as the JSON string "7".
				result = Convert.ToString(service.Insert(varSpartan_WorkFlow_Type_Flow_Control));
			}
			catch (ServiceException ex)
			{
				// Only ServiceException becomes a 500 here; any other exception propagates into
				// the Web API pipeline.
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		[Authorize, HttpPut]
		public HttpResponseMessage Put(short id, Spartan_WorkFlow_Type_Flow_Control varSpartan_WorkFlow_Type_Flow_Control)
		{
			if (!ModelState.IsValid)
			{
				var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}

			// A route id that differs from the body's key is rejected with 400 before the service
			// is called.
			if (id != varSpartan_WorkFlow_Type_Flow_Control.Type_Flow_ControlId)
			{
				var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}

			var result = "-1";
			try
			{
				result = Convert.ToString(service.Update(varSpartan_WorkFlow_Type_Flow_Control));
			}
			catch (ServiceException ex)
			{
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		[Authorize, HttpDelete]
		public HttpResponseMessage Delete(short id)
		{
			if (!ModelState.IsValid)
			{
				var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}

			var result = "-1";
			try
			{
				result = Convert.ToString(service.Delete(id));
			}
			catch (ServiceException ex)
			{
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		/// <summary>
		/// Carries no Authorize attribute. Instead, the caller's credentials are exchanged for
		/// headers that the forwarded call presents to the authorized GetAll route.
		/// </summary>
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password){

			// WebClient throws WebException when the forwarded call returns a non-success status.
			var str = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			// The list is parsed with JavaScriptSerializer, then serialized again by the JSON
			// formatter for the response.
			List<Spartan_WorkFlow_Type_Flow_Control> lst = new JavaScriptSerializer().Deserialize<List<Spartan_WorkFlow_Type_Flow_Control>>(str);

			return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
		}
		[HttpGet]
		public HttpResponseMessage GetTunnel(short id, string user, string password)
		{
			// For id 5 the target is baseApi + ApiControllerUrl + "/Get?id=5".
			var str = new WebClient {
				Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
			}.DownloadString(string.Concat(new object[]
			{
				baseApi,
				ApiControllerUrl,
				"/Get?id=",
				id.ToString()
			}));
			Spartan_WorkFlow_Type_Flow_Control fe = new JavaScriptSerializer().Deserialize<Spartan_WorkFlow_Type_Flow_Control>(str);
			return Request.CreateResponse(HttpStatusCode.OK, fe, Configuration.Formatters.JsonFormatter);
		}
		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			// Where and Order are escaped and appended only when non-empty; otherwise the target's
			// empty-string defaults apply. UTF8 decodes the response text.
			string responseString = new WebClient
			{
				Headers = TokenManager.GetAuthenticationHeader(user, password),
				Encoding = Encoding.UTF8
			}.DownloadString(string.Concat(new string[] {
				baseApi,
				ApiControllerUrl+ "/ListaSelAll?startRowIndex=",
				startRowIndex.ToString(),
				"&maximumRows=",
				maximumRows.ToString(),
				string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where)),
				string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order))
			}));
			// Unlike the other tunnels, passes the body through unparsed as text/plain, so
			// RowCount and rows arrive exactly as the target produced them.
			return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(responseString, Encoding.UTF8, "text/plain") };
		}
		[HttpPost]
		public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Type_Flow_Control emp, string user, string password)
		{
			WebClient webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Set after Headers was replaced, so the JSON content type joins the authentication
			// headers instead of being overwritten.
			webClient.Headers["Content-Type"] = ("application/json");
			string s = new JavaScriptSerializer().Serialize(emp);
			string result = webClient.UploadString(new Uri(string.Concat(new string[]
			{
				baseApi,
				ApiControllerUrl,
				"/Post"
			})), "POST", s);
			// The result is the target's raw body text, already a JSON string such as "\"7\"". It
			// is wrapped as a JSON string again.
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		[HttpPut]
		public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Type_Flow_Control emp, string user, string password)
		{
			WebClient webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = ("application/json");
			string s = new JavaScriptSerializer().Serialize(emp);
			// The Id comes from the entity's own key, so the target Put's id-versus-body check
			// matches.
			string result = webClient.UploadString(new Uri(string.Concat(new string[]
			{
				baseApi,
				ApiControllerUrl,
				"/Put?Id=",
				emp.Type_Flow_ControlId.ToString()
			})), "PUT", s);
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(short id, string user, string password)
		{
			WebClient webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = ("application/json");
			// Sends a DELETE with an empty body through UploadString, with the id in the query.
			string result = webClient.UploadString(new Uri(string.Concat(new object[]
			{
				baseApi,
				ApiControllerUrl,
				"/Delete?id=",
				id.ToString()
			})), "DELETE", "");
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
	}
}
