/*
 * Serves workflow condition records over HTTP in two ways: authorized actions call the injected
 * service directly, and "tunnel" actions repeat the same calls over HTTP against a configured base
 * URL. Each direct action wraps the service result, or a validation or service error, in a
 * response that the explicit JSON formatter serializes. Each tunnel action builds its URL by
 * joining baseApi, the static ApiControllerUrl and an action path. It turns the given user and
 * password into request headers through TokenManager and forwards the remote reply. The
 * constructor sets both URL parts, and every tunnel action depends on them.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;

using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Condition;
using Zalrimex.Core.Exceptions.Service;
using System;
using System.Web.Http.Description;


namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Spartan workflow condition controller.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_WorkFlow_ConditionController : BaseApiController
	{
		/// <summary>
		/// Injected service; every non-tunnel action works only through it.
		/// </summary>
		private Zalrimex.Services.Spartan_WorkFlow_Condition.ISpartan_WorkFlow_ConditionService service;
		/// <summary>
		/// Base address for tunnel calls, joined to ApiControllerUrl with no separator added, so
		/// any slash between them must already be in the configured value.
		/// </summary>
		public string baseApi;
        
		/// <summary>
		/// Static, so it is shared by all instances; every constructor sets it to the same route.
		/// </summary>
		public static string ApiControllerUrl { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Spartan_WorkFlow_ConditionController"/> class.
		/// </summary>
		/// <param name="service">The service.</param>
		public Spartan_WorkFlow_ConditionController(Zalrimex.Services.Spartan_WorkFlow_Condition.ISpartan_WorkFlow_ConditionService service)
		{
			this.service = service;
			// If the "DBBaseURL" setting is missing, the indexer yields null and ToString throws,
			// so the controller cannot be built.
			this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = @"api/Spartan_WorkFlow_Condition";
		}

		/// <summary>
		/// Gets the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		[Authorize]
		public HttpResponseMessage Get(short id)
		{
			var entity = service.GetByKey(id, false);
			// Passing the JSON formatter explicitly forces a JSON body whatever the client's
			// Accept header says.
			return Request.CreateResponse(HttpStatusCode.OK, entity, this.Configuration.Formatters.JsonFormatter);
		}
		/// <summary>
		/// Gets all.
		/// </summary>
		/// <returns></returns>
		[Authorize]
		public HttpResponseMessage GetAll()
		{
			var list = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Returns one page of rows plus the total row count for the same filter, so a client can
		/// work out the page count; the two service calls are separate, so the count may differ if
		/// data changes between them.
		/// </summary>
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = @"", string order = @"")
		{
			var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			list.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Lists the complete.
		/// </summary>
		/// <returns></returns>
		[Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			var list = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}
		/// <summary>
		/// Gets all.
		/// </summary>
		/// <param name="where">The where.</param>
		/// <param name="order">The order.</param>
		/// <returns></returns>
		[Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
			var list = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, list, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Posts the specified emp.
		/// </summary>
		/// <param name="varSpartan_WorkFlow_Condition">The emp.</param>
		/// <returns></returns>
		[Authorize]
		public HttpResponseMessage Post(Spartan_WorkFlow_Condition varSpartan_WorkFlow_Condition)
		{
            
			// Failed binding or validation skips the insert and falls through to the 400 response
			// below.
			if (ModelState.IsValid)
			{
				// Placeholder only: any path that reaches the OK response has first replaced it
				// with the service's result.
				var messageMSSQL = "-1";
				try
				{
					messageMSSQL = Convert.ToString(service.Insert(varSpartan_WorkFlow_Condition));
				}
				catch (ServiceException ex)
				{
					// Only ServiceException becomes a 500 carrying its message; any other
					// exception propagates.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, messageMSSQL, this.Configuration.Formatters.JsonFormatter);
			}

			// Flattens every property's errors into one list of message strings for the 400 body.
			var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
			return Request.CreateResponse(HttpStatusCode.BadRequest, message);
		}

		/// <summary>
		/// Puts the specified identifier.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="varSpartan_WorkFlow_Condition">The emp.</param>
		/// <returns></returns>
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(short id, Spartan_WorkFlow_Condition varSpartan_WorkFlow_Condition)
		{
			// The route id must equal the body's ConditionId. For example, id 5 with ConditionId 7
			// on a valid model skips the update, and the 400 returned below carries an empty list
			// because ModelState has no errors.
			if (ModelState.IsValid && id == varSpartan_WorkFlow_Condition.ConditionId)
			{
				var messageMSSQL = "-1";
				try
				{
					messageMSSQL = Convert.ToString(service.Update(varSpartan_WorkFlow_Condition));
				}
				catch (ServiceException ex)
				{
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, messageMSSQL, this.Configuration.Formatters.JsonFormatter);
			}

			var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
			return Request.CreateResponse(HttpStatusCode.BadRequest, message);
		}

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(short id)
		{
			var messageMSSQL = "-1";
			try
			{
				// The delete result is returned as a string, the same way as Insert and Update.
				messageMSSQL = Convert.ToString(service.Delete(id));
			}
			catch (ServiceException ex)
			{
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, messageMSSQL, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Gets all tunnel.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// Tunnel actions have no Authorize attribute; the credentials arrive as parameters and
			// TokenManager turns them into headers for the downstream call.
			var webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// WebClient throws WebException on a non-success status, so a remote failure surfaces
			// as an exception rather than as an error response.
			var postString = webClient.DownloadString(baseApi + ApiControllerUrl + @"/GetAll");

			// The remote JSON is deserialized into entities and then serialized again by the JSON
			// formatter.
			var DeserializeResult = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Spartan_WorkFlow_Condition>>(postString);
            
			return Request.CreateResponse(HttpStatusCode.OK, DeserializeResult, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Gets the tunnel.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		[HttpGet]
		public HttpResponseMessage GetTunnel(short id, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The id is placed in the query string of the remote Get route.
			var postString = webClient.DownloadString(baseApi + ApiControllerUrl + @"/Get?id=" + id.ToString());

			var DeserializeResult = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Spartan_WorkFlow_Condition>(postString);
            
			return Request.CreateResponse(HttpStatusCode.OK, DeserializeResult, this.Configuration.Formatters.JsonFormatter);
		}

		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			// UTF-8 is set only here; the other tunnel calls use WebClient's default encoding.
			var wc = new System.Net.WebClient
			{
				Headers = TokenManager.GetAuthenticationHeader(user, password),
				Encoding = System.Text.Encoding.UTF8
			};

			// Where and Order are escaped and left out when null or empty. For example,
			// startRowIndex 0, maximumRows 10 and no filter give
			// "/ListaSelAll?startRowIndex=0&maximumRows=10".
			var postString = wc.DownloadString(baseApi + ApiControllerUrl + @"/ListaSelAll?" + "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + ( string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where) ) + ( string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order) ));
			// The remote body, including its RowCount, is passed through untouched as text/plain
			// rather than deserialized.
			return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new System.Net.Http.StringContent(postString, System.Text.Encoding.UTF8, @"text/plain") };
		}

		/// <summary>
		/// Posts the tunnel.
		/// </summary>
		/// <param name="emp">The emp.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		[HttpPost]
		public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Condition emp, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Set after the header collection is replaced, so it is added alongside the
			// authentication headers.
			webClient.Headers["Content-Type"] = "application/json";

			var newPost = new JavaScriptSerializer().Serialize(emp);

			// The remote reply string is returned as a JSON-encoded string, not parsed.
			var postBack = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Post"), "POST", newPost);
			return Request.CreateResponse(HttpStatusCode.OK, postBack, this.Configuration.Formatters.JsonFormatter);

		}

		/// <summary>
		/// Puts the tunnel.
		/// </summary>
		/// <param name="emp">The emp.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		[HttpPut]
		public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Condition emp, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";

			var newPost = new JavaScriptSerializer().Serialize(emp);

			// The id comes from emp.ConditionId, so the remote Put's check that the id matches the
			// body passes.
			var postBack = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Put?Id=" + emp.ConditionId.ToString()), "PUT", newPost);
			return Request.CreateResponse(HttpStatusCode.OK, postBack, this.Configuration.Formatters.JsonFormatter);

		}

		/// <summary>
		/// Deletes the tunnel.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <returns></returns>
		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(short id, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";

			// DELETE is sent through UploadString with an empty body; the id travels only in the
			// query string.
			var postBack = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Delete?id=" + id.ToString()), "DELETE", "");
			return Request.CreateResponse(HttpStatusCode.OK, postBack, this.Configuration.Formatters.JsonFormatter);
		}
	}
}
