/*
 * Serves HTTP requests for Tipo_de_Recordatorio_Notificacion records by passing each one to the
 * injected service and returning the result as JSON. Reads return what the service gives with
 * status 200. Every write action (insert, update, general-data update, delete and key generation)
 * also inserts a Bitacora entry through serviceBitacora. BitacoraHelper.GetBitacora builds that
 * entry from the request, object_id, the affected key, an operation type, a procedure name and the
 * serialized input. The entry is written after the service call succeeds, and again inside the
 * ServiceException handler before a 500 is returned. The Tunnel actions never touch the service:
 * they call this same controller's routes again over HTTP, at baseApi plus ApiControllerUrl, using
 * headers built from the supplied user and password, and relay the reply.
 */
namespace Zalrimex.WebApi.Controllers
{    using System.Configuration;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Web;
    using System.Web.Http;
    using System.Web.Security;
    using System;
    using System.Net;
    using System.Web.Script.Serialization;
	
	
	using Zalrimex.Services.Tipo_de_Recordatorio_Notificacion;
    using Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion;	
	
	using Zalrimex.Services.Spartan_Bitacora_SQL;
	using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;	
		
	using Zalrimex.WebApi;
    using Zalrimex.Core.Classes;
    using Zalrimex.Core.Exceptions.Service;

    ///<summary>
    ///Controlador para la tabla Tipo de Recordatorio de Notificación
	///Controlador para el enlace a la capa de Servicios.
    ///@date 03/03/2021
    ///</summary>
    public class Tipo_de_Recordatorio_NotificacionController : BaseApiController
    {        		
		#region Constructor
	    public Tipo_de_Recordatorio_NotificacionController(ITipo_de_Recordatorio_NotificacionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			serviceBitacora = bitacoraService;
			// The base address is read at construction, so a missing DBBaseURL key makes
			// AppSettings return null and ToString throw, which stops the controller from being
			// created.
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // ApiControllerUrl is static, so every construction rewrites one shared value. The
            // Tunnel actions append it directly after baseApi with no separator, so DBBaseURL must
            // end with a slash.
            ApiControllerUrl = "api/Tipo_de_Recordatorio_Notificacion";
        }				
		#endregion	

		#region Dependencias
        private ITipo_de_Recordatorio_NotificacionService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
		public string baseApi;
		public static string ApiControllerUrl{get;set;} 		
		#endregion	
		
		#region Constantes
		/// <summary>
		/// Passed unchanged as the object identifier to every Bitacora entry this controller
		/// writes.
		/// </summary>
		private static int object_id = 44701;
		#endregion Constantes		

		#region GetTable	
        /// <summary>
        ///Selecciona un registro de la tabla Tipo de Recordatorio de Notificación
        /// </summary>
		/// <param name="Clave">Clave</param>
		[Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Every read in this controller passes false as the second argument. Whatever GetByKey
            // returns is sent with status 200, with no null check here.
            Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varTipo_de_Recordatorio_Notificacion = service.GetByKey(id, false);
            return Request.CreateResponse<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>(HttpStatusCode.OK, varTipo_de_Recordatorio_Notificacion, Configuration.Formatters.JsonFormatter);
        }
		#endregion				

		#region GetAll	
        /// <summary>
        ///Método que devuelve todid los registros de la tabla Tipo de Recordatorio de Notificación
        /// </summary>
		[Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion> Tipo_de_Recordatorio_Notificacions = service.SelAll(false);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>>(HttpStatusCode.OK, Tipo_de_Recordatorio_Notificacions, Configuration.Formatters.JsonFormatter);
        }
		#endregion				
        
		#region Paging
        /// <summary>
        ///Método que regresa todos los registros paginados como parámetros de la tabla Tipo de Recordatorio de Notificación
        /// </summary>
		/// <param name="startRowIndex">Comienzo de la página.</param>
		/// <param name="maximumRows">Número de registros a desplegar.</param>
		/// <param name="Where">Filtro del despliegue en un string.</param>
		/// <param name="Order">Ordenamiento del despliegue en un string.</param>		
		[Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,string where = "", string order = "")
        {
			// Fills the requested page first; the same where text then drives a separate count
			// call.
			Tipo_de_Recordatorio_NotificacionPagingModel Tipo_de_Recordatorio_Notificacions = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// RowCount is overwritten by ListaSelAllCount, which takes only the filter, so its
			// value does not depend on startRowIndex or maximumRows.
			Tipo_de_Recordatorio_Notificacions.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse<Tipo_de_Recordatorio_NotificacionPagingModel>(HttpStatusCode.OK, Tipo_de_Recordatorio_Notificacions, Configuration.Formatters.JsonFormatter);
        }
		#endregion		
		
		#region GetAllComplete
        /// <summary>
        ///Método que devuelve todid los registros de la tabla Tipo de Recordatorio de Notificación
        /// </summary>
		[Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same reply shape as GetAll, but the rows come from SelAllComplete instead of SelAll.
            IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion> Tipo_de_Recordatorio_Notificacions = service.SelAllComplete(false);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>>(HttpStatusCode.OK, Tipo_de_Recordatorio_Notificacions, Configuration.Formatters.JsonFormatter);
        }
		#endregion			

		#region GetAll where order	
        /// <summary>
        ///Método que devuelve todos los registros de la tabla Tipo de Recordatorio de Notificación y recibe como parámetro un filtro y ordenamiento.
        /// </summary>		
		/// <param name="Where">Filtro del despliegue en un string.</param>
		/// <param name="Order">Ordenamiento del despliegue en un string.</param>        
		[Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings reach the service exactly as received. Web API picks
            // this overload over the parameterless GetAll when the query supplies both values.
            IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion> Tipo_de_Recordatorio_Notificacions = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>>(HttpStatusCode.OK, Tipo_de_Recordatorio_Notificacions, Configuration.Formatters.JsonFormatter);
        }
        #endregion				

		#region InsertTable		
        /// <summary>
        ///Insertar registro de la tabla Tipo de Recordatorio de Notificación
        /// </summary>		
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varTipo_de_Recordatorio_Notificacion)
        {
            // Model binding validation picks the branch. Only ServiceException is caught below, so
            // any other exception from the insert or from the logging calls escapes this method.
            if (ModelState.IsValid)
            {
                String result = "-1";
                try
                {
                    // Insert's return value is turned into text here and then back into an integer
                    // for the entry. A non-numeric value would make Convert.ToInt32 throw
                    // FormatException, and that exception is not caught.
                    result = Convert.ToString(service.Insert(varTipo_de_Recordatorio_Notificacion));	
					
					Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora (Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Recordatorio_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), true, null);          
                    serviceBitacora.Insert(oBitacora);
                }
                catch (ServiceException ex)
                {                    	
					// No key exists after a failed insert, so 0 is logged as the key. The
					// exception message is then returned with status 500.
					var oBitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Recordatorio_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), true, null);          
					serviceBitacora.Insert (oBitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<String>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {                
                // Collects one message per binding error, using the exception's message when
                // ErrorMessage is empty. The messages are joined with commas for the entry (errors
                // "a" and "b" become "a,b") and sent as a list in the 400 body.
                List<string> errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage !=  string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
					
				var oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora (Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Recordatorio_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), false, String.Join(",", errors.ToArray()));          
                serviceBitacora.Insert(oBitacora);					
					
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
		#endregion		
		
		#region UpdateTable
        /// <summary>
        ///Modificar registro de la tabla Tipo de Recordatorio de Notificación
        /// </summary>		
		/// <param name="Clave">Clave</param>
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varTipo_de_Recordatorio_Notificacion)
        {
            // Both conditions must hold: the model is valid and the route id equals the body's
            // Clave. If the model is valid but the ids differ, ModelState holds no errors, so the
            // 400 carries an empty list and an empty detail string is logged.
            if (ModelState.IsValid && id == varTipo_de_Recordatorio_Notificacion.Clave)
            {
                String result = "-1";
                try
                {     
                    result = Convert.ToString (service.Update (varTipo_de_Recordatorio_Notificacion));

					// Unlike Post, the route id is logged as the key, because it is already known
					// before the update runs.
					Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Recordatorio_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), true, null);          
                    serviceBitacora.Insert(oBitacora);
                }
                catch (ServiceException ex)
                {
					// The failure entry passes false with the exception message as its detail, and
					// the same message is returned with status 500.
					var oBitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Recordatorio_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), false,
                        ex.Message);
                    serviceBitacora.Insert(oBitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<String>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {                
                List<string> errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage !=  string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
					
				var oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Recordatorio_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion), false, String.Join(",", errors.ToArray()));          
                serviceBitacora.Insert(oBitacora);					
				                
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

		/// <summary>
		/// Delete takes only the key, so no model validation applies. The payload logged is the id
		/// serialized on its own; for example, id 5 becomes the text 5.
		/// </summary>
		[Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            String result = "-1";
            try
            {     
                result = Convert.ToString (service.Delete(id));

                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Recordatorio_Notificacion",
                    new JavaScriptSerializer().Serialize(id), true, null);          
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {
                var oBitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Recordatorio_Notificacion",
                    new JavaScriptSerializer().Serialize(id), false,
                    ex.Message);
                serviceBitacora.Insert(oBitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<String>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
		#endregion		
      
		#region DatosGenerales			
        /// <summary>
        ///Modificar registro de datos generales de la tabla Tipo de Recordatorio de Notificación
        /// </summary>		
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varTipo_de_Recordatorio_Notificacion_Datos_Generales)
        {
			// Unlike Put, this action has no route id and no ModelState check. The body's Clave is
			// the only key and is logged in both entries, which reuse the
			// sp_UpdTipo_de_Recordatorio_Notificacion name.
			String result = "-1";
            try
            {     
                result = Convert.ToString (service.Update_Datos_Generales (varTipo_de_Recordatorio_Notificacion_Datos_Generales));

				Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Recordatorio_Notificacion_Datos_Generales.Clave,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Recordatorio_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion_Datos_Generales), true,
                    null);          
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {                    
				var oBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Recordatorio_Notificacion_Datos_Generales.Clave,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Recordatorio_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_de_Recordatorio_Notificacion_Datos_Generales), false,
                    ex.Message);
                serviceBitacora.Insert(oBitacora);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<String>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);            
        }
		#endregion			

		#region DatosGenerales			
        /// <summary>
        ///Obtiene los datos generales de la tabla Tipo de Recordatorio de Notificación
        /// </summary>		
		/// <param name="Clave">Clave</param>
		[Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Finds the row through the paged list with startRowIndex 1, maximumRows 1 and a
            // filter built from the id; id 7 gives Tipo_de_Recordatorio_Notificacion.Clave='7'.
            // First throws InvalidOperationException when the page is empty, so an unmatched id
            // produces no 200 reply.
            Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varTipo_de_Recordatorio_NotificacionDatosGenerales = service.ListaSelAll(1, 1, "Tipo_de_Recordatorio_Notificacion.Clave='"+id.ToString()+"'", "").Tipo_de_Recordatorio_Notificacions.First();

			// Only Clave and Descripcion are copied into a new object, so every other property in
			// the reply keeps its default value.
			Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion aa = new Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion();
            aa.Clave = varTipo_de_Recordatorio_NotificacionDatosGenerales.Clave;
			aa.Descripcion = varTipo_de_Recordatorio_NotificacionDatosGenerales.Descripcion;
									
			return Request.CreateResponse<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>(HttpStatusCode.OK, aa, Configuration.Formatters.JsonFormatter);
        }
		#endregion			

		#region Genera ID
        /// <summary>
        ///Genera ID para la tabla Tipo de Recordatorio de Notificación
        /// </summary>		
		[Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_Recordatorio_NotificacionGenerateID()
        {
			// A default-constructed record is inserted so that Insert yields a key, which is
			// returned as text. Both entries name sp_Tipo_de_Recordatorio_NotificacionGenerateID
			// rather than the insert procedure.
			Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion oTipo_de_Recordatorio_Notificacion = new Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion();
            String result = "-1";
            try
            {
                result = Convert.ToString(service.Insert (oTipo_de_Recordatorio_Notificacion));		

				Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora =
                    oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result),
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Recordatorio_NotificacionGenerateID",
                        new JavaScriptSerializer().Serialize(oTipo_de_Recordatorio_Notificacion), true, null);          
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {
				Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Recordatorio_NotificacionGenerateID",
                    new JavaScriptSerializer().Serialize(oTipo_de_Recordatorio_Notificacion), true, null);          
                serviceBitacora.Insert(oBitacora2);                    
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<String>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
		
		#region Tunnel
        /// <summary>
        ///Selecciona todos los registros de la tabla
        /// </summary>		
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
			// This action has no Authorize attribute. Instead, the user and password go to
			// TokenManager, and its headers are what the inner call to the authorized GetAll route
			// carries.
			using (var client = new WebClient())
            {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);	

				// The JSON text is parsed into a list and then written out again by the JSON
				// formatter, rather than being passed through as text.
				var valor = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");            
				
				List<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion> varjson = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>>(valor);
            	return Request.CreateResponse<List<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>>(HttpStatusCode.OK, varjson, Configuration.Formatters.JsonFormatter);
			}
        }
        #endregion	
		
		#region Tunnel
        /// <summary>
        ///Selecciona un registro de la tabla
        /// </summary>		
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
			using (var client = new WebClient())
            {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);	

				// Calls the inner Get with the id in the query string. The reply is parsed into
				// one record before being returned with status 200.
				var valor = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());            
				
				Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion varjson = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>(valor);
            	return Request.CreateResponse<Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion>(HttpStatusCode.OK, varjson, Configuration.Formatters.JsonFormatter);
			}
        }
        #endregion	
					
		#region Tunnel
        /// <summary>
        ///Selecciona los registros paginados de la tabla
        /// </summary>		
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
			using (var client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                // Set so that the downloaded text is decoded as UTF-8.
                client.Encoding = System.Text.Encoding.UTF8;

                // Where and Order are appended only when they are not null or empty, each escaped
                // with Uri.EscapeDataString. For example, Where set to Clave=1 is sent as
                // &Where=Clave%3D1.
                string valor = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + ((string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))) + ((string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))));            

                // Unlike the other Tunnel reads, the reply is not parsed: the raw text, including
                // RowCount, is relayed with content type text/plain.
                return new HttpResponseMessage(HttpStatusCode.OK) {Content = new StringContent(valor, System.Text.Encoding.UTF8, "text/plain")};
            }
        }
        #endregion
		
		#region Tunnel
        /// <summary>
        ///Inserta un registro en la tabla
        /// </summary>		
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion emp, string user, string password)
        {
			var client = new WebClient ();
			client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);	

			// The body is sent as JSON so the inner Post can bind it to the model. UploadString
			// throws WebException when the inner route answers with an error status such as 400 or
			// 500. On success, the inner reply text is wrapped again as a JSON string with status
			// 200.
			client.Headers["Content-Type"] = "application/json";
			String json = new JavaScriptSerializer ().Serialize (emp);
			string valor = client.UploadString (new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);            

            return Request.CreateResponse<String>(HttpStatusCode.OK, valor, Configuration.Formatters.JsonFormatter);
        }
        #endregion
		
		#region Tunnel
        /// <summary>
        ///Modifica un registro de la tabla
        /// </summary>		
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Tipo_de_Recordatorio_Notificacion.Tipo_de_Recordatorio_Notificacion emp, string user, string password)
        {
			var client = new WebClient ();
			client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);	

			client.Headers["Content-Type"] = "application/json";
			String json = new JavaScriptSerializer ().Serialize (emp);
			// The Id query value comes from emp.Clave, so the inner Put's check that the route id
			// equals the body's Clave is met by the same serialized record.
			string valor = client.UploadString (new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);            

            return Request.CreateResponse<String>(HttpStatusCode.OK, valor, Configuration.Formatters.JsonFormatter);
        }
        #endregion
		
		#region Tunnel
        /// <summary>
        ///Elimina un registro de la tabla
        /// </summary>		
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
			var client = new WebClient ();
			client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);	

			client.Headers["Content-Type"] = "application/json";
			// DELETE is sent through UploadString with an empty body; the id travels only in the
			// query string.
			string valor = client.UploadString (new Uri(baseApi + ApiControllerUrl + "/Delete?id="+id.ToString()), "DELETE", "");            

            return Request.CreateResponse<String>(HttpStatusCode.OK, valor, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
