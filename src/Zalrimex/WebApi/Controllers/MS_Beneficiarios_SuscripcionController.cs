/*
 * Serves authorized HTTP endpoints that read, page, insert, update and delete
 * MS_Beneficiarios_Suscripcion records through the injected service. A second group of "Tunnel"
 * actions, which have no [Authorize] attribute, forwards calls over HTTP to those same endpoints
 * using the user and password taken from the query. Each write action calls the service first and
 * then stores a Spartan_Bitacora_SQL entry built by BitacoraHelper, with true and a null message
 * on success or false and the error text on failure. A ServiceException becomes a 500 response
 * carrying its message, and an invalid model becomes a 400 response listing the validation
 * messages. Tunnel URLs are built from baseApi and ApiControllerUrl, which are both set in the
 * constructor.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Collections.Generic;
using Zalrimex.Services.MS_Beneficiarios_Suscripcion;
using oAuth.WebApi.Helpers;
using System.Linq;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Data;
using Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;
using System.Text;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
	public class MS_Beneficiarios_SuscripcionController : BaseApiController
	{
		 #region Services
		/// <summary>
		/// Data access used by every action outside the tunnel region.
		/// </summary>
		private IMS_Beneficiarios_SuscripcionService service;
		/// <summary>
		/// Receives one log entry for each write attempt, whether it succeeds or fails.
		/// </summary>
		private ISpartan_Bitacora_SQLService serviceBitacora;
		#endregion

		/// <summary>
		/// Passed as the second argument to every BitacoraHelper.GetBitacora call in this class, so
		/// all log entries from this controller carry the same value.
		/// </summary>
		private static int object_id = 44600;

		/// <summary>
		/// Prefix of every tunnel URL, joined to ApiControllerUrl with no separator added, so the
		/// configured value must already end with whatever separator the route needs.
		/// </summary>
		public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances; each construction assigns it the same route
        /// prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
		public MS_Beneficiarios_SuscripcionController(IMS_Beneficiarios_SuscripcionService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, the AppSettings indexer returns null and the
            // ToString call throws, so the controller cannot be built without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Beneficiarios_Suscripcion";
		}

		// GET api/MS_Beneficiarios_Suscripcion/5
		[Authorize]
		public HttpResponseMessage Get(int id)
		{
			// The flag is passed as false here and in every other read this controller makes
			// through the service.
			var varMS_Beneficiarios_Suscripcion = service.GetByKey(id,false);
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcion, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion
		[Authorize]
		public HttpResponseMessage GetAll()
		{
			var varMS_Beneficiarios_Suscripcions = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion para paginacion
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// Returns only the requested page, filtered by where and sorted by order.
			var varMS_Beneficiarios_Suscripcions = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// Overwrites RowCount with the total for the same filter so clients can compute page
			// counts, e.g. maximumRows 10 and a RowCount of 35 give 4 pages; the count query
			// receives only the filter, not the order.
			varMS_Beneficiarios_Suscripcions.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion
		[Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			var varMS_Beneficiarios_Suscripcions = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion with params
		[Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
            // The filter and sort strings are handed to the service unchanged.
            var varMS_Beneficiarios_Suscripcions = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}

		// POST api/MS_Beneficiarios_Suscripcion
		[Authorize]
		public HttpResponseMessage Post(MS_Beneficiarios_Suscripcion varMS_Beneficiarios_Suscripcion)
		{
			// When validation fails, control skips to the error-collection block below.
			if (ModelState.IsValid)
			{
				string result = "-1";

				try
				{
					// The key returned by the service is kept as a string so the same value can be
					// logged and returned.
					result = Convert.ToString(service.Insert(varMS_Beneficiarios_Suscripcion));

					// Parses the new key back to an int for the log entry; a ServiceException
					// thrown by this log insert also lands in the catch below.
					Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  true, null);
					serviceBitacora.Insert(varallow);
				}
				catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
				{
					// No key exists on failure, so 0 is logged. Only ServiceException is caught
					// here; other exceptions propagate with no log entry.
					Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  false, ex.Message);
					serviceBitacora.Insert(varallow);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
				
				return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			}

			// Gathers every validation message from all model properties into one list.
			var errors = new List<string>();
			foreach (var modelState in ModelState.Values)
			{
				foreach (var error in modelState.Errors)
				{
					// Binding failures can carry an Exception with an empty ErrorMessage, so the
					// exception text is used in that case.
					errors.Add(error.ErrorMessage != string.Empty ? error.ErrorMessage : error.Exception.Message);
				}
			}

			// The messages are joined with commas for the log, e.g. errors "A" and "B" are stored
			// as "A,B".
			Spartan_Bitacora_SQL varallowError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  false, string.Join(",", errors.ToArray()));
			serviceBitacora.Insert(varallowError);

			return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
		}


		// PUT api/MS_Beneficiarios_Suscripcion/5
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, MS_Beneficiarios_Suscripcion varMS_Beneficiarios_Suscripcion)
		{
			// A valid model whose Folio differs from the route id also takes the 400 path; since
			// ModelState then has no errors, the response holds an empty list and the log message
			// is an empty string.
			if (ModelState.IsValid && id == varMS_Beneficiarios_Suscripcion.Folio)
			{
				string result = "-1";
				
				try
				{
					result = Convert.ToString(service.Update(varMS_Beneficiarios_Suscripcion));

					// The route id, which matched Folio above, is the key for the log entry.
					Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  true, null);
					serviceBitacora.Insert(varallow);
				}
				catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
				{
					Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  false, ex.Message);
					serviceBitacora.Insert(varallow);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			}

			var errors = new List<string>();
			foreach (var modelState in ModelState.Values)
			{
				foreach (var error in modelState.Errors)
				{
					errors.Add(error.ErrorMessage != string.Empty ? error.ErrorMessage : error.Exception.Message);
				}
			}

			// This logs the route id even when the body's Folio differs from it.
			Spartan_Bitacora_SQL varallowError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion),  false, string.Join(",", errors.ToArray()));
			serviceBitacora.Insert(varallowError);
			
			return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
		}

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string result = "-1";

			try
			{
				// The service result, converted to a string, is what the client receives on
				// success.
				result = Convert.ToString(service.Delete(id));

				// Only the id is serialized as the logged payload, since there is no body.
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),  true, null);
				serviceBitacora.Insert(varallow);
			}
			catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
			{
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),  false, ex.Message);
				serviceBitacora.Insert(varallow);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		// PUT api/Datos_Generales
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put_Datos_Generales(MS_Beneficiarios_Suscripcion varMS_Beneficiarios_Suscripcion_Datos_Generales)
		{
			// Unlike Put, this action does not check ModelState or compare ids; the key comes only
			// from the body's Folio.
			string result = "-1";

			try
			{
				result = Convert.ToString(service.Update_Datos_Generales(varMS_Beneficiarios_Suscripcion_Datos_Generales));

				// Logged under the same procedure name as Put, so entries from the two actions
				// differ only in their payload.
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, varMS_Beneficiarios_Suscripcion_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion_Datos_Generales),  true, null);
				serviceBitacora.Insert(varallow);
			}
			catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
			{
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, varMS_Beneficiarios_Suscripcion_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Beneficiarios_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion_Datos_Generales),  false, ex.Message);
				serviceBitacora.Insert(varallow);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			
		}

		// GET api/Datos_Generales
		[Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Requests a one-row page at start index 1, filtered by Folio written as a quoted
			// literal, e.g. id 7 gives MS_Beneficiarios_Suscripcion.Folio='7'; First throws
			// InvalidOperationException when no row matches.
			var mS_Beneficiarios_Suscripcion = service.ListaSelAll(1, 1, "MS_Beneficiarios_Suscripcion.Folio='" + id + "'","").MS_Beneficiarios_Suscripcions.First();
			// A fresh object receives only Folio, Beneficiario and Beneficiario_Tipo_Paciente, so
			// every other property in the response keeps its default value.
			MS_Beneficiarios_Suscripcion varMS_Beneficiarios_Suscripcion = new MS_Beneficiarios_Suscripcion();
			varMS_Beneficiarios_Suscripcion.Folio = mS_Beneficiarios_Suscripcion.Folio;
			varMS_Beneficiarios_Suscripcion.Beneficiario = mS_Beneficiarios_Suscripcion.Beneficiario;   
			varMS_Beneficiarios_Suscripcion.Beneficiario_Tipo_Paciente = mS_Beneficiarios_Suscripcion.Beneficiario_Tipo_Paciente;  
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcion, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion
		[Authorize]
		[HttpGet]
		public HttpResponseMessage MS_Beneficiarios_SuscripcionGenerateID()
		{
			// Inserting a blank object makes the service create a record and return its key, which
			// a client can then pass to Put.
			var varMS_Beneficiarios_Suscripcion = new MS_Beneficiarios_Suscripcion();
			var result = "-1";

			try
			{
				result = Convert.ToString(service.Insert(varMS_Beneficiarios_Suscripcion));

				// Logged under a GenerateID procedure name even though the same service Insert as
				// Post is used.
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MS_Beneficiarios_SuscripcionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion), true, null);
				serviceBitacora.Insert(varallow);
			}
			catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
			{
				Spartan_Bitacora_SQL varallow = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Beneficiarios_SuscripcionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Beneficiarios_Suscripcion), false, ex.Message);
				serviceBitacora.Insert(varallow);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}


		#region API for Web

		# region TUNNEL
		// GET api/MS_Beneficiarios_Suscripcion
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			String Serialized = String.Empty;
			// Targets this controller's own GetAll route, which carries [Authorize], so the
			// credentials supplied here are what authenticate the call.
			String EndPoint = baseApi + ApiControllerUrl + "/GetAll";

			//Obtenemos la lista de registros en formado Serializado JSON
			using (WebClient Client = new WebClient())
			{
				//Agregamos Credenciales de Autenticacion Basica
				Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
				// DownloadString throws WebException on a non-success status; nothing here catches
				// it, so it propagates out of the action.
				Serialized = Client.DownloadString(EndPoint);
			}

			//Desserializamos el contenido en tipo Item Type
			JavaScriptSerializer varJavaScriptSerializer = new JavaScriptSerializer();
            // Deserializes the body back into typed records so the response is re-serialized by
            // this controller's JSON formatter.
            List<Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion> varMS_Beneficiarios_Suscripcions = varJavaScriptSerializer.Deserialize<List<Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion>>(Serialized);

			//Devolvemos el item o tabla consultada
			return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}


		// GET api/MS_Beneficiarios_Suscripcion/5
		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			String Serialized = String.Empty;
			// The id is appended to the query string of the forwarded Get request.
			String EndPoint = baseApi + ApiControllerUrl + "/Get?id=" + id;

			//Obtenemos la lista de registros en formado Serializado JSON
			using (WebClient Client = new WebClient())
			{
				//Agregamos Credenciales de Autenticacion Basica
				Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
				Serialized = Client.DownloadString(EndPoint);
			}

			//Desserializamos el contenido en tipo Item Type
			JavaScriptSerializer varJavaScriptSerializer = new JavaScriptSerializer();
            // A single record is expected here, so the body is deserialized into one object rather
            // than a list.
            Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion varMS_Beneficiarios_Suscripcions = varJavaScriptSerializer.Deserialize<Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion>(Serialized);

			//Devolvemos el item o tabla consultada
            return Request.CreateResponse(HttpStatusCode.OK, varMS_Beneficiarios_Suscripcions, Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Beneficiarios_Suscripcion
		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			String Serialized = String.Empty;
            // Where and Order are URL-escaped and left out when null or empty, e.g. Where
            // "Folio=3" is sent as "&Where=Folio%3D3".
            String EndPoint = baseApi + ApiControllerUrl + "/ListaSelAll?" +
            "startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
			   (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where) + ""))
			+  (string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order) + ""));

			//Obtenemos la lista de registros en formado Serializado JSON
			using (WebClient Client = new WebClient())
			{
				//Agregamos Credenciales de Autenticacion Basica
				Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
				// Forces UTF-8 decoding of the reply; the other tunnel actions keep the WebClient
				// default encoding.
				Client.Encoding = Encoding.UTF8;
				Serialized = Client.DownloadString(EndPoint);
			}

			// The forwarded JSON is returned as plain text without being deserialized, unlike
			// GetAllTunnel and GetTunnel.
			return new HttpResponseMessage(HttpStatusCode.OK)
			{
				Content = new StringContent(Serialized, Encoding.UTF8, "text/plain")
			};
		}

       


		// POST api/MS_Beneficiarios_Suscripcion
		[HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion emp, string user, string password)
		{ 
			WebClient Client = new WebClient();
			//Agregamos Credenciales de Autenticacion Basica
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			// Set after Headers is assigned, because assigning Headers replaces the whole
			// collection and would drop an earlier value.
			Client.Headers["Content-Type"] = "application/json";
			String Endpoint = baseApi + ApiControllerUrl + "/Post";
			
			JavaScriptSerializer varJavaScriptSerializer = new JavaScriptSerializer();
			// The record is serialized into the JSON body that the Post action expects.
			var Resultado = varJavaScriptSerializer.Serialize(emp);
			//  data in Json format
			String d = Resultado.ToString();

			// UploadString returns the remote response body as a string, which is then wrapped
			// again as a JSON string value in this action's response.
			var resultado = Client.UploadString(new Uri(Endpoint), "POST", d);

			return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
		}


		// PUT api/MS_Beneficiarios_Suscripcion
		[HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion.MS_Beneficiarios_Suscripcion emp, string user, string password)
		{ 
			WebClient Client = new WebClient();
			//Agregamos Credenciales de Autenticacion Basica
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			Client.Headers["Content-Type"] = "application/json";

			// The route id is taken from the body's Folio, so the id-equals-Folio check in Put
			// passes for any forwarded record.
			String Endpoint = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;

			JavaScriptSerializer varJavaScriptSerializer = new JavaScriptSerializer();
			var Resultado = varJavaScriptSerializer.Serialize(emp);
			//  data in Json format
			String d = Resultado.ToString();

			// The remote result text is sent back wrapped as a JSON string value, as in
			// PostTunnel.
			var resultado = Client.UploadString(new Uri(Endpoint), "PUT", d);

			return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
		}


		// DELETE api/MS_Beneficiarios_Suscripcion/5
		[HttpDelete]
        public HttpResponseMessage DeleteTunnel (int id, string user, string password)
		{
			WebClient Client = new WebClient();
			//Agregamos Credenciales de Autenticacion Basica
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			Client.Headers["Content-Type"] = "application/json";
			// The id travels only in the query string.
			String Endpoint = baseApi + ApiControllerUrl + "/Delete?id=" + id;

			// Sent with an empty body; the remote Delete reads only the id.
			var resultado = Client.UploadString(new Uri(Endpoint), "DELETE", "");

			return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
		}
		#endregion


		#endregion
    }
}
