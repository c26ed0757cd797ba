/*
 * Exposes create, read, update and delete endpoints for MS_Dificultad_Platillos records over HTTP.
 * Authorized endpoints call the injected service directly. Each write builds a log entry with
 * BitacoraHelper.GetBitacora and stores it through the bitacora service; this happens on success,
 * on ServiceException and, where model state is checked, on invalid input. The "Tunnel" endpoints
 * take a user and password, get auth headers from TokenManager, and forward the call over HTTP to
 * this controller's own routes under baseApi plus ApiControllerUrl. They then relay the reply.
 */
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.MS_Dificultad_Platillos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.MS_Dificultad_Platillos;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Each write action passes object_id, the stored procedure name and a JSON copy of its input
	/// to the log. Exceptions other than ServiceException are not caught, so they skip the logging
	/// in the catch blocks.
	/// </summary>
	public class MS_Dificultad_PlatillosController : BaseApiController
	{
		/// <summary>
		/// Instancia para acceder a la entidad con el servicio de datos
		/// </summary>
		IMS_Dificultad_PlatillosService service;

		/// <summary>
		/// Receives one Spartan_Bitacora_SQL entry per write attempt, whether it succeeds or fails.
		/// </summary>
		ISpartan_Bitacora_SQLService serviceBitacora;

		/// <summary>
		/// Root address that the tunnel endpoints put before ApiControllerUrl to reach the
		/// authorized routes of this same controller.
		/// </summary>
		public string baseApi;

		/// <summary>
		/// Static, so it is shared by all instances; every constructor call assigns it the same
		/// relative route.
		/// </summary>
		public static string ApiControllerUrl { get; set; }

		/// <summary>
		/// Constructor por defecto para el controlador
		/// </summary>
		public MS_Dificultad_PlatillosController(IMS_Dificultad_PlatillosService service, ISpartan_Bitacora_SQLService bitacoraService)
			: base()
		{
			this.service = service;
serviceBitacora = bitacoraService;
			// If the DBBaseURL key is absent, the AppSettings indexer returns null and ToString
			// throws, so the controller cannot be created.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/MS_Dificultad_Platillos";
		}

		// GET api/MS_Dificultad_Platillos/5
		[Authorize]
		public HttpResponseMessage Get(int id)
		{
			// Whatever the service returns for the key, including null, is sent with status 200.
			MS_Dificultad_Platillos entity = this.service.GetByKey( id, false );

			return Request.CreateResponse(HttpStatusCode.OK, entity, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos
		[Authorize]
		public HttpResponseMessage GetAll()
		{
			IList<MS_Dificultad_Platillos> list = this.service.SelAll( false );

			return Request.CreateResponse(HttpStatusCode.OK, list, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/ListaSelAll?startRowIndex=0&maximumRows=0&where=&order=
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where ="", string order ="")
		{
			// Gets one page of rows; the where and order strings are passed unchanged to the
			// service.
			MS_Dificultad_PlatillosPagingModel ds = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);

			// RowCount is filled by a separate count that uses the same filter, so the client
			// learns the total apart from the page size. For example, 45 matching rows with
			// maximumRows 10 give a page of at most 10 rows and RowCount 45.
			ds.RowCount = this.service.ListaSelAllCount(where);

			return Request.CreateResponse(HttpStatusCode.OK, ds, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos
		[Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			IList<MS_Dificultad_Platillos> list = this.service.SelAllComplete( false );

			return Request.CreateResponse(HttpStatusCode.OK, list, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/GetAll?where=&Order=
		[Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
			// Web API picks this overload over the parameterless GetAll when where and order
			// appear in the query string.
			IList<MS_Dificultad_Platillos> list = this.service.SelAll(false, where, order);

			return Request.CreateResponse(HttpStatusCode.OK, list, base.Configuration.Formatters.JsonFormatter);
		}

		// POST api/MS_Dificultad_Platillos
		[Authorize]
		public HttpResponseMessage Post(MS_Dificultad_Platillos varMS_Dificultad_Platillos)
		{
			// Only a body that passes model binding and validation reaches the service; otherwise
			// the request is logged and answered with 400.
			if (this.ModelState.IsValid)
			{
				string result = "-1";
				try
				{
					// The value returned by Insert becomes both the response body and, through
					// Convert.ToInt32, the record id in the log.
					result = Convert.ToString(this.service.Insert(varMS_Dificultad_Platillos));
					Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), true);
					serviceBitacora.Insert(entityBitacora);
				}
                catch(ServiceException ex)
				{
					// No key exists after a failed insert, so the log entry uses 0 as the record
					// id; the client gets 500 with the exception message.
					Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), true);
					serviceBitacora.Insert(entityBitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, result, base.Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Gathers every model error, using its message or, when that is empty, its
				// exception's message. Two failing fields with messages A and B log "A,B" and
				// return the list ["A","B"] with 400.
				var errorList = (from m in ModelState
								 from err in m.Value.Errors
								 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
								 ).ToList();
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(base.Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Platillos",new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), false, string.Join(",", errorList.ToArray()));
				serviceBitacora.Insert(entityBitacora);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}
		}

		// PUT api/MS_Dificultad_Platillos/5
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, MS_Dificultad_Platillos varMS_Dificultad_Platillos)
		{
			// The route id must equal the body's Folio. If the model is valid but the ids differ,
			// the else branch returns 400 with an empty error list and logs an empty error text.
			if (this.ModelState.IsValid && id == varMS_Dificultad_Platillos.Folio)
			{
				string result = "-1";
				try
				{
					// Convert.ToString turns whatever Update returns into the response body.
					result = Convert.ToString(this.service.Update(varMS_Dificultad_Platillos));
					Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), true);
					serviceBitacora.Insert(entityBitacora);
				}
                catch(ServiceException ex)
				{
					// Unlike Post, this failure entry carries the exception message as its error
					// text.
					Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), false, ex.Message);
					serviceBitacora.Insert(entityBitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
				return Request.CreateResponse(HttpStatusCode.OK, result, base.Configuration.Formatters.JsonFormatter);
			}
			else
			{
				var errorList = (from m in ModelState
								 from err in m.Value.Errors
								 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
								 ).ToList();
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(base.Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Platillos",new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos), false, string.Join(",", errorList.ToArray()));
				serviceBitacora.Insert(entityBitacora);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}
		}

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			// Delete has no model check; the id alone is passed to the service.
			string result = "-1";
			try
			{
				result = Convert.ToString(this.service.Delete(id));
				// The logged input is the JSON form of the integer id, for example "5" for id 5.
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(entityBitacora);
			}
			catch(ServiceException ex)
			{
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(entityBitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, result, base.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Actualiza las propiedades de una entidad del layout Datos Generales MS_Dificultad_Platillos
		/// </summary>
		/// <param name="varMS_Dificultad_Platillos_Datos_Generales">Entidad que se desea actualizar</param>
		// PUT api/MS_Dificultad_Platillos/Put_Datos_Generales
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put_Datos_Generales(MS_Dificultad_Platillos varMS_Dificultad_Platillos_Datos_Generales )
		{
			// Unlike Put, there is no model-state check and no route id, so the body's Folio alone
			// identifies the record.
			string result = "-1";
			try
			{
				// Uses the service's Datos Generales update, but the log entry is named after the
				// same procedure that Put uses.
				result = Convert.ToString(this.service.Update_Datos_Generales(varMS_Dificultad_Platillos_Datos_Generales ));
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32( varMS_Dificultad_Platillos_Datos_Generales.Folio), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos_Datos_Generales), true);
				serviceBitacora.Insert(entityBitacora);
			}
            catch(ServiceException ex)
			{
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32( varMS_Dificultad_Platillos_Datos_Generales.Folio), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Platillos", new JavaScriptSerializer().Serialize(varMS_Dificultad_Platillos_Datos_Generales), false, ex.Message);
				serviceBitacora.Insert(entityBitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/5
		[Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Looks up the record through the paging query, with startRowIndex 1, maximumRows 1
			// and a filter on Folio. First throws InvalidOperationException when no row matches,
			// and this surfaces as an unhandled error.
			MS_Dificultad_Platillos entity = this.service.ListaSelAll( 1, 1, "MS_Dificultad_Platillos.Folio='"+id.ToString()+"'", "").MS_Dificultad_Platilloss.First();
			// Only Folio, Dificultad and Dificultad_Dificultad_de_platillos are copied, so every
			// other property of the response keeps its default value.
			MS_Dificultad_Platillos entSpecific = new MS_Dificultad_Platillos();
			entSpecific.Folio = entity.Folio;
			entSpecific.Dificultad = entity.Dificultad;
			entSpecific.Dificultad_Dificultad_de_platillos = entity.Dificultad_Dificultad_de_platillos;


			return Request.CreateResponse(HttpStatusCode.OK, entSpecific, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/MS_Dificultad_PlatillosGenerateID
		[Authorize]
		[HttpGet]
		public HttpResponseMessage MS_Dificultad_PlatillosGenerateID()
		{
			// An empty entity is inserted only to get a new key, which is returned as a string.
			MS_Dificultad_Platillos entity = new MS_Dificultad_Platillos();
			string result = "-1";
			try
			{
				result = Convert.ToString(this.service.Insert(entity));
				// Logged under the GenerateID procedure name, although the call made is the
				// ordinary service Insert.
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MS_Dificultad_PlatillosGenerateID", new JavaScriptSerializer().Serialize(entity), true);
				serviceBitacora.Insert(entityBitacora);
			}
            catch(ServiceException ex)
			{
				Spartan_Bitacora_SQL entityBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_MS_Dificultad_PlatillosGenerateID", new JavaScriptSerializer().Serialize(entity), true);
				serviceBitacora.Insert(entityBitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/GetAll
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// This endpoint has no Authorize attribute; the caller's credentials are turned into
			// auth headers for the forwarded request instead.
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);
			
			// DownloadString throws WebException when the target answers with an error status, and
			// nothing here catches it.
			string response = http.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
			// The JSON reply is deserialized and then serialized again with this controller's JSON
			// formatter.
			List <MS_Dificultad_Platillos> entity = new JavaScriptSerializer().Deserialize<List <MS_Dificultad_Platillos>>(response);

			return Request.CreateResponse(HttpStatusCode.OK, entity, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/GetTunnel?Id=0
		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);

			// Forwards to the Get route with the id in the query string.
			string response = http.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString() );
			MS_Dificultad_Platillos entity = new JavaScriptSerializer().Deserialize<MS_Dificultad_Platillos>(response);
			
			return Request.CreateResponse(HttpStatusCode.OK, entity, base.Configuration.Formatters.JsonFormatter);
		}

		// GET api/MS_Dificultad_Platillos/ListaSelAll?startRowIndex=0&maximumRows=0&where=&order=
		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Decodes the downloaded text as UTF-8. The reply is relayed unchanged as text/plain,
			// without being parsed.
			http.Encoding = Encoding.UTF8;
			// Where and Order are left out when null or empty; otherwise they are escaped with
			// Uri.EscapeDataString. For example, Where "Folio=3" becomes "&Where=Folio%3D3".
			string http_response = http.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
			var _HttpResponse = new HttpResponseMessage(HttpStatusCode.OK);
			_HttpResponse.Content = new StringContent(http_response, Encoding.UTF8, "text/plain");
			return _HttpResponse;
		}

		// POST api/MS_Dificultad_Platillos
		[HttpPost]
		public HttpResponseMessage PostTunnel(MS_Dificultad_Platillos emp, string user, string password)
		{
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The JSON content type lets the target's Post bind the serialized body to the entity.
			http.Headers["Content-Type"] = "application/json";
			
			string _Parameter = new JavaScriptSerializer().Serialize(emp);			
			string response = http.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", _Parameter);
			
			// The target's raw reply text is wrapped as a JSON string, not parsed.
			return Request.CreateResponse(HttpStatusCode.OK, response, base.Configuration.Formatters.JsonFormatter);
		}

		// PUT api/MS_Dificultad_Platillos
		[HttpPut]
		public HttpResponseMessage PutTunnel(MS_Dificultad_Platillos emp, string user, string password)
		{
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);
			http.Headers["Content-Type"] = "application/json";
			
			string _Parameter = new JavaScriptSerializer().Serialize(emp);
			// The route Id is taken from emp.Folio, so the target Put finds the id equal to Folio.
			string response = http.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", _Parameter);
			
			return Request.CreateResponse(HttpStatusCode.OK, response, base.Configuration.Formatters.JsonFormatter);
		}

		// DELETE api/MS_Dificultad_Platillos/Delete?Id=0
		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			WebClient http = new WebClient();
			http.Headers = TokenManager.GetAuthenticationHeader(user, password);
			http.Headers["Content-Type"] = "application/json";
			// Sends DELETE with an empty body; the id travels only in the query string.
			string response = http.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
			return Request.CreateResponse(HttpStatusCode.OK, response, base.Configuration.Formatters.JsonFormatter);
		}	

		/// <summary>
		/// A fixed number passed as the object identifier in every log entry this controller
		/// writes.
		/// </summary>
		private static int object_id = 44732;
	}
}
