/*
 * Serves CRUD and paging endpoints for Spartan_BR_Presentation_Control_Type records through
 * ASP.NET Web API, plus a parallel set of Tunnel actions. The [Authorize] actions call the
 * injected service directly and return its results through the JSON formatter. They map a
 * ServiceException to 500 and invalid model state to 400. Each Tunnel action instead takes user
 * and password, gets authentication headers from TokenManager, and sends an HTTP request to the
 * matching action route under baseApi + ApiControllerUrl. Both URL parts are filled in by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_BR_Presentation_Control_Type;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;
using System.Net.Http.Headers;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
	#region API
	
	[ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_BR_Presentation_Control_TypeController : BaseApiController
	{
		/// <summary>
		/// Injected through the constructor; every [Authorize] action hands its data work to it,
		/// while the Tunnel actions never touch it.
		/// </summary>
		private Services.Spartan_BR_Presentation_Control_Type.ISpartan_BR_Presentation_Control_TypeService service;
		
		public string baseApi;
		/// <summary>
		/// Static, so one value is shared by every instance of this controller; each constructor
		/// call writes the same route prefix again.
		/// </summary>
		static public string ApiControllerUrl{get; set;}
		public Spartan_BR_Presentation_Control_TypeController(Services.Spartan_BR_Presentation_Control_Type.ISpartan_BR_Presentation_Control_TypeService service)
		{
			this.service = service;
			// If the DBBaseURL key is absent the indexer returns null and ToString throws, so the
			// controller cannot be built. URLs are joined by plain concatenation, so the setting
			// must end with '/' to yield {base}api/Spartan_BR_Presentation_Control_Type/GetAll.
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl="api/Spartan_BR_Presentation_Control_Type";
		}
		
		[Authorize]
		public HttpResponseMessage Get(int id)
		{
			Spartan_BR_Presentation_Control_Type varSpartan_BR_Presentation_Control_Type = service.GetByKey(id, false);
			return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Presentation_Control_Type, Configuration.Formatters.JsonFormatter);
		}
	 
		[Authorize]
		public HttpResponseMessage GetAll()
		{
			IList<Spartan_BR_Presentation_Control_Type> lstSpartan_BR_Presentation_Control_Type = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Presentation_Control_Type, Configuration.Formatters.JsonFormatter);
		}
		
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// Two service calls build the response: the page for startRowIndex and maximumRows,
			// then a separate count with the same where filter. The count overwrites RowCount, so
			// RowCount is not derived from the page itself.
			Spartan_BR_Presentation_Control_TypePagingModel lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			lista.RowCount = service.ListaSelAllCount(where);

			return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
		}
		
		[Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			IList<Spartan_BR_Presentation_Control_Type> lstSpartan_BR_Presentation_Control_Type = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Presentation_Control_Type, Configuration.Formatters.JsonFormatter);
		}
		
		[Authorize]
		public HttpResponseMessage GetAll(string where, string order) 
		{
			IList<Spartan_BR_Presentation_Control_Type> lstSpartan_BR_Presentation_Control_Type = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_BR_Presentation_Control_Type, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage Post(Spartan_BR_Presentation_Control_Type varSpartan_BR_Presentation_Control_Type)
		{
			if (ModelState.IsValid)
			{
                // The -1 placeholder is never returned: either Insert's result, converted to a
                // string, replaces it, or an exception leaves the method.
                string response = "-1";
                try
                {
                    response = Convert.ToString(service.Insert(varSpartan_BR_Presentation_Control_Type));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception propagates to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// SelectMany flattens the errors of every ModelState entry into one list of
				// messages for the 400 body.
				var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}
		}

		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, Spartan_BR_Presentation_Control_Type varSpartan_BR_Presentation_Control_Type)
		{
			// The route id must equal the body's PresentationControlTypeId. On a mismatch with
			// otherwise valid model state, the else branch returns 400 with an empty error list,
			// since ModelState holds no errors.
			if (ModelState.IsValid && id == varSpartan_BR_Presentation_Control_Type.PresentationControlTypeId)
			{
                string response = "-1";
                try
                {
                    response = Convert.ToString(service.Update(varSpartan_BR_Presentation_Control_Type));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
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
			string response = "-1";
			try
			{
				response = Convert.ToString(service.Delete(id));
			}
			catch (ServiceException ex)
			{
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Carries no [Authorize]; the supplied user and password become headers on the outgoing
		/// request instead. The remote JSON is deserialized into a list and serialized again by the
		/// JSON formatter. A non-success remote status makes DownloadString throw a WebException,
		/// which is not caught.
		/// </summary>
		[HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();

            //add token to authorization header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            //Reads data from the API
            string emp = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            List<Spartan_BR_Presentation_Control_Type> empDetail = json_serializer.Deserialize<List<Spartan_BR_Presentation_Control_Type>>(emp);

            return Request.CreateResponse(HttpStatusCode.OK, empDetail, Configuration.Formatters.JsonFormatter);
        }

		
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            //add token to authorization header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            //Reads data from the API
            string emp = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id="+id);

            System.Web.Script.Serialization.JavaScriptSerializer json_serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

			Spartan_BR_Presentation_Control_Type empDetail = json_serializer.Deserialize<Spartan_BR_Presentation_Control_Type>(emp);

            return Request.CreateResponse(HttpStatusCode.OK, empDetail, Configuration.Formatters.JsonFormatter);
        }
		
		
        /// <summary>
        /// Unlike the other Tunnel actions, this one passes the remote body through untouched as
        /// UTF-8 text/plain, so the paging model, RowCount included, reaches the caller as raw JSON
        /// text. Setting client.Encoding makes DownloadString decode the reply as UTF-8.
        /// </summary>
        [HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient  client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are added only when non-empty, escaped with Uri.EscapeDataString.
            // For startRowIndex 0, maximumRows 10 and Where "a=1", the query becomes
            // ?startRowIndex=0&maximumRows=10&Where=a%3D1.
            string emp = client.DownloadString(baseApi + ApiControllerUrl +"/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where)?"":"&Where="+Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            HttpResponseMessage result = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            result.Content = new StringContent(emp, System.Text.Encoding.UTF8, "text/plain");
            return result;
        }

		[HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Presentation_Control_Type emp, string user, string password)
        {
            WebClient client = new WebClient();

            //add token to authorization header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Set after the Headers assignment, because that assignment replaces the whole header
            // collection and would drop an earlier Content-Type. The JSON type lets the remote
            // Post bind the serialized body.
            client.Headers["Content-Type"] = "application/json";

            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);

            // The remote reply stays a string, so the JSON formatter emits it as a quoted JSON
            // string instead of parsing it.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Presentation_Control_Type emp, string user, string password)
        {
            WebClient client = new WebClient();
            //add token to authorization header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The query Id comes from the body's own key so that the remote Put's id comparison
            // matches.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.PresentationControlTypeId), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            //add token to authorization header
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";

            // UploadString carries the DELETE verb with an empty body, so the id travels only in
            // the query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

    }	
	#endregion API
}
