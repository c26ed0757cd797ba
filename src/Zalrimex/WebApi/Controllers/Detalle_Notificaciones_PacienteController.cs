/*
 * Serves authorized HTTP endpoints that read, page, insert, update and delete
 * Detalle_Notificaciones_Paciente records through an injected entity service, and writes a
 * Bitacora record through a second service after each write. A write logs one record when the
 * service call succeeds, and another when it throws a ServiceException or when model validation
 * fails. A second group of "Tunnel" endpoints takes a user and password, gets an authentication
 * header from TokenManager and forwards the call over HTTP to baseApi plus ApiControllerUrl. The
 * constructor fills both of those values. ApiControllerUrl is static, so every construction
 * overwrites the one value all instances share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Uses service, serviceBitacora, baseApi and object_id, all declared at the end of the class.
	/// Every write path hands object_id and a stored-procedure name string to
	/// BitacoraHelper.GetBitacora.
	/// </summary>
	public class Detalle_Notificaciones_PacienteController : BaseApiController
	{
		/// <summary>
		/// Returns 200 with whatever GetByKey yields for the key, including no record; this method
		/// has no not-found branch.
		/// </summary>
		[AuthorizeAttribute]
		public HttpResponseMessage Get(int id)
		{
			return Request.CreateResponse(HttpStatusCode.OK, service.GetByKey(id), Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Parameterless overload; the overload further down takes where and order and passes false
		/// as the first argument of SelAll.
		/// </summary>
		[AuthorizeAttribute]
		public HttpResponseMessage GetAll()
		{
			return Request.CreateResponse(HttpStatusCode.OK, service.SelAll(), Configuration.Formatters.JsonFormatter);

		}

		/// <summary>
		/// Makes two service calls: one for the page of rows and one for a count that takes only
		/// the where filter. RowCount therefore does not depend on the page bounds. For example,
		/// with maximumRows 10 and 35 matching rows, the page holds at most 10 rows but RowCount is
		/// 35.
		/// </summary>
		[AuthorizeAttribute]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			var model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			model.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
		} 

		[AuthorizeAttribute]
		public HttpResponseMessage GetAllComplete()
		{
			return Request.CreateResponse(HttpStatusCode.OK, service.SelAllComplete(), Configuration.Formatters.JsonFormatter);
		}

		[AuthorizeAttribute]
		public HttpResponseMessage GetAll(string where, string order)
		{
			return Request.CreateResponse(HttpStatusCode.OK, service.SelAll(false, where, order), Configuration.Formatters.JsonFormatter);

		}

		/// <summary>
		/// On a valid model it inserts, logs success with the new id and returns that id as a
		/// string. A ServiceException is logged with id 0 and answered with 500 and the message. An
		/// invalid model is logged and answered with 400 and the list of errors. Other exception
		/// types are neither caught nor logged here.
		/// </summary>
		[Authorize]
		public HttpResponseMessage Post(Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente varDetalle_Notificaciones_Paciente)
		{
			if (ModelState.IsValid) // Verify the model is valid
			{
				// Placeholder only; the catch block returns early, so the final OK response always
				// carries the id that Insert returned.
				var id = "-1";
				try
				{
					id = Convert.ToString(service.Insert(varDetalle_Notificaciones_Paciente)); // We call the method that stores the entity 
					// The id is parsed back to an int because GetBitacora takes the record key as
					// a number.
					var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente), true, null);
					serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
				}
				catch (ServiceException e)
				{
					var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente),false, e.Message);
					serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter); // Return the id inserted
			}

			// Reached only when ModelState is invalid, because the valid branch always returns.
			var errors = new List<string>();

			// Flattens the errors of every ModelState entry into one list. An error with an empty
			// ErrorMessage uses the message of its Exception, since a binding failure can carry
			// its text there instead.
			errors = ModelState.SelectMany(m => m.Value.Errors.Select(
					err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
				).ToList()).ToList();

			// The errors are joined with commas into the single message field of the Bitacora
			// record.
			var bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente),false, string.Join(",", errors.ToArray()));	// Create the record for the "Bitacora"
			serviceBitacora.Insert(bitacora2); // Add the record to the "Bitacora"

			return Request.CreateResponse(HttpStatusCode.BadRequest, errors); // No-valid thus creates a response with errors

		}

		[AuthorizeAttribute]
		[HttpPut]
		public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente varDetalle_Notificaciones_Paciente)
		{
			// The route id must equal Folio in the body. On a mismatch with an otherwise valid
			// model, the code falls to the 400 path with an empty list. For example, id 5 with
			// Folio 7 returns 400 with [] and logs an empty message.
			if (ModelState.IsValid && id == varDetalle_Notificaciones_Paciente.Folio) {// Verify the model is valid
				var rowsAffected = "-1";
				try
				{
					// Update's result is returned to the caller as a string.
					rowsAffected = Convert.ToString(service.Update(varDetalle_Notificaciones_Paciente));		// We call the method that stores the entity 
					var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente),true, null);	// Create the record for the "Bitacora"
					serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
				}
				catch (ServiceException e)
				{
					var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente),false ,e.Message);	// Create the record for the "Bitacora"
					serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter); // Return the number of rows affected                
			}

			// Shared by invalid models and id/Folio mismatches; only the first case adds entries.
			var errors = new List<string>();

			errors = ModelState.SelectMany(m => m.Value.Errors.Select(
					err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
				).ToList()).ToList();

			var bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente),false, string.Join(",", errors.ToArray()));	// Create the record for the "Bitacora"
			
			serviceBitacora.Insert(bitacora2); // Add the record to the "Bitacora"

			return Request.CreateResponse(HttpStatusCode.BadRequest, errors); // No-valid thus creates a response with errors
		}

		/// <summary>
		/// Does no model validation, since the only input is the key. The serialized id itself
		/// becomes the Bitacora payload.
		/// </summary>
		[AuthorizeAttribute]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
// Verify the model is valid
			var rowsAffected = "-1";
			try
			{
				// If Delete throws a ServiceException, rowsAffected stays "-1", but that value is
				// never returned because the catch block returns 500.
				rowsAffected = Convert.ToString(service.Delete(id));		// We call the method that stores the entity 
				var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),true, null);	// Create the record for the "Bitacora"
				serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
			}
			catch (ServiceException e)
			{
				var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),false ,e.Message);	// Create the record for the "Bitacora"
				serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
				return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter); // Return the number of rows affected                
		}

        /// <summary>
        /// Unlike Put, this method checks neither ModelState nor a route id. Folio from the body is
        /// the key recorded in Bitacora. The log entry uses the same stored-procedure name string
        /// as Put, even though the call goes to Update_Datos_Generales.
        /// </summary>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente varDetalle_Notificaciones_Paciente_Datos_Generales)
        {
            var rowsAffected = "-1";
            try
            {
                rowsAffected = Convert.ToString(service.Update_Datos_Generales(varDetalle_Notificaciones_Paciente_Datos_Generales));		// We call the method that stores the entity 
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Notificaciones_Paciente_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente_Datos_Generales),true, null);	// Create the record for the "Bitacora"
                serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
            }
            catch (ServiceException e)
            {
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Notificaciones_Paciente_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Notificaciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Notificaciones_Paciente_Datos_Generales),false ,e.Message);	// Create the record for the "Bitacora"
                serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter); // Return the number of rows affected                


        }

        /// <summary>
        /// Loads one row through ListaSelAll with a where filter on Folio and a page size of 1. If
        /// no row matches, First throws InvalidOperationException instead of returning 404.
        /// </summary>
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            var datos_generales = service.ListaSelAll(1, 1, "Detalle_Notificaciones_Paciente.Folio='" + id + "'", "").Detalle_Notificaciones_Pacientes.First();

            // Only Folio, Funcionalidad and its related
            // Funcionalidad_Funcionalidades_para_Notificacion are copied; every other property of
            // the returned object keeps its default value.
            var dato_mostrar = new Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente();

            dato_mostrar.Folio=datos_generales.Folio;
            dato_mostrar.Funcionalidad=datos_generales.Funcionalidad;
            dato_mostrar.Funcionalidad_Funcionalidades_para_Notificacion=datos_generales.Funcionalidad_Funcionalidades_para_Notificacion;

            return Request.CreateResponse(HttpStatusCode.OK, dato_mostrar, Configuration.Formatters.JsonFormatter);

        }

		/// <summary>
		/// Inserts a freshly constructed entity with default values, to obtain a new id. It logs
		/// and responds the same way Post does, but under its own stored-procedure name string.
		/// </summary>
		[AuthorizeAttribute]
		[HttpGet]
		public HttpResponseMessage Detalle_Notificaciones_PacienteGenerateID()
		{
			Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente obj = new Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente();
			var id = "-1";
			try
			{
				id = Convert.ToString(service.Insert(obj)); // We call the method that stores the entity 
				var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Notificaciones_PacienteGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(obj), true, null);
				serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
				
			}
			catch (ServiceException e)
			{
				var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Notificaciones_PacienteGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(obj),false, e.Message);
				serviceBitacora.Insert(bitacora);	// Add the record to the "Bitacora"
				return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter); // Return the id inserted
		}

		/// <summary>
		/// Passed as the object argument to every GetBitacora call in this controller.
		/// </summary>
		private static int object_id = 44695;

        /// <summary>
        /// Static and reassigned by each constructor call, so its value is shared by all instances
        /// of this controller.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Carries no Authorize attribute; the forwarded request authenticates with the header
        /// built from user and password. A failed remote call throws from DownloadString and is not
        /// caught. The JSON is deserialized into a list and serialized again for the response.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var customerResponse = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente> deserializedCustomerResponse = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente>>(customerResponse);
            return Request.CreateResponse(HttpStatusCode.OK, deserializedCustomerResponse, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Same pattern as GetAllTunnel for a single record, with the key passed as the id query
        /// value.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var customerResponse = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente deserializedCustomerResponse = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente>(customerResponse);
            return Request.CreateResponse(HttpStatusCode.OK, deserializedCustomerResponse, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Omits the Where and Order parameters when they are null or empty, and escapes them
        /// otherwise. For example, Order "Folio desc" becomes "&amp;Order=Folio%20desc". The remote
        /// body is read as UTF-8 and passed back unchanged as text/plain, without being
        /// deserialized.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var customerResponse = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            }.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(customerResponse, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente emp, string user, string password)
        {
            // Headers is assigned first so that the Content-Type line below adds to that
            // collection instead of replacing it.
            var request = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            request.Headers["Content-Type"] = "application/json";
            var jsonDocument = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The remote reply is taken as raw text. Returning it through CreateResponse with the
            // JSON formatter encodes it once more as a JSON string value.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonDocument);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Notificaciones_Paciente.Detalle_Notificaciones_Paciente emp, string user, string password)
        {
            var request = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            request.Headers["Content-Type"] = "application/json";
            var jsonDocument = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Puts emp.Folio in the query, so the remote Put's check that id equals Folio holds by
            // construction.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonDocument);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var request = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            request.Headers["Content-Type"] = "application/json";
            // Sends DELETE through UploadString with an empty body, so the Content-Type header
            // goes out with no content.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

		/// <summary>
		/// Entity service injected through the constructor; every non-tunnel endpoint reads or
		/// writes through it.
		/// </summary>
		private Zalrimex.Services.Detalle_Notificaciones_Paciente.IDetalle_Notificaciones_PacienteService service; // Fields pertaining to the service
		/// <summary>
		/// Receives a Bitacora record after each write handled by this controller.
		/// </summary>
		private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

		/// <summary>
		/// The DBBaseURL app setting must exist: for a missing key AppSettings returns null, and
		/// the ToString call then throws, so the controller cannot be built.
		/// </summary>
		public Detalle_Notificaciones_PacienteController(Zalrimex.Services.Detalle_Notificaciones_Paciente.IDetalle_Notificaciones_PacienteService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService) // Constructor (Injection of the entity service and the "Bitacora" service) used for the controller.  
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Detalle_Notificaciones_Paciente";
		}
		/// <summary>
		/// Concatenated directly with ApiControllerUrl with no separator, so DBBaseURL has to end
		/// with a slash for the tunnel URLs to form correctly.
		/// </summary>
		public string baseApi;
	}
}
