using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebAPI.Consumer;
using Zalrimex.Services.Antiguedad_Ejercicios;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Antiguedad_Ejercicios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Configuration;




namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Exposes CRUD over the service. Every write action, successful or not, adds a bitacora entry
	/// under object_id. The Tunnel actions forward the call over HTTP to this same route at
	/// DBBaseURL.
	/// </summary>
	public class Antiguedad_EjerciciosController : BaseApiController
	{
		/// <summary>
		/// Every bitacora entry written by this controller carries this value. Changing it files
		/// those entries under another object.
		/// </summary>
		private static int object_id = 44290; // ID DEL OBJETO EN SPARTAN_OBJETOS

        // Antiguedad_Ejercicios Service (capa de lógica de negocios)
		private IAntiguedad_EjerciciosService service;
      
        // Bitácora Service (capa de lógica de negocios)
		private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// This is static but is reassigned in every constructor. All instances write the same
        /// relative path, so sharing it across requests keeps it constant.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Antiguedad_EjerciciosController(IAntiguedad_EjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
        { 
			this.service = service;
			this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString throws and no instance can
            // be built without DBBaseURL. The path is appended with no separator, so the setting
            // must end with a slash.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Antiguedad_Ejercicios";
        }
        //FIN_BLOQUE(MetodosAdicionales)
		
		//FIN_BLOQUE(Campos)
        /// <summary>
        /// Obtiene una entidad única del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
		/// <param name="id">
		/// Clave única del recurso
		/// </param>
        /// <returns>
		/// Regresa una instancia de tipo <see cref="Antiguedad_Ejercicios"/>
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
		[AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
		{
            var varAntiguedad_Ejercicios = service.GetByKey(id, false);
			return Request.CreateResponse(HttpStatusCode.OK, varAntiguedad_Ejercicios, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Obtiene todas las entidades del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
        /// <returns>
		/// Regresa una lista colecciones del tipo <see cref="IList<Antiguedad_Ejercicios>"/>
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
		{
			IList<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios> list = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);            
        }

        /// <summary>
        /// Obtiene la lista paginada del tipo <see cref="Antiguedad_EjerciciosPagingModel"/>.
        /// </summary>
        /// <param name="startRowIndex">Índice de inicio del registro en la paginación</param>
        /// <param name="maximumRows">Máximo de registros devueltos</param>
        /// <param name="where">(Opcional) Filtros separados por coma</param>
        /// <param name="order">(Opcional) Parámetros de ordenación</param>
        /// <returns>Regresa una lista del tipo <see cref="Antiguedad_EjerciciosPagingModel"/></returns>
        /// <response code="401">
        /// El cliente no provee el where y order como se esperan en el primer intento.
        /// </response>   
        [AuthorizeAttribute]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
			Antiguedad_EjerciciosPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same filter but no paging, so RowCount is the total of matching
            // rows rather than the size of this page. It is a second query, separate from the one
            // that filled the page.
            model.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }
	
	
        /// <summary>
        /// Obtiene todas las entidades completas Foraneas del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
        /// <returns>
		/// Regresa una lista colecciones del tipo <see cref="IList<Antiguedad_Ejercicios>"/>
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
		{
            IList<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios> list = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);            
        }
        
        /// <summary>
        /// Obtiene todas las entidades filtradas del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
        /// <returns>
		/// Regresa una lista colecciones del tipo <see cref="IList<Antiguedad_Ejercicios>"/>
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
		{
            IList<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios> list = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserta una nueva entidad del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
		/// <param name="varAntiguedad_Ejercicios">
		/// Entidad del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </param>
        /// <returns>
		/// Regresa la llave primaria del registro insertado
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
		[AuthorizeAttribute]
		public HttpResponseMessage Post(Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios varAntiguedad_Ejercicios)
		{
            // When a message is empty, the exception text of the model error is used instead.
            if (ModelState.IsValid)
            {
				string result = "-1";
                try
                {
					// Inserta el registro
                    result = Convert.ToString(service.Insert(varAntiguedad_Ejercicios));
                    
					// Variables para el evento exitoso
					Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), true, null);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var);
				}
                catch (ServiceException ex)
                {
					// Variables para el evento erróneo
					Spartan_Bitacora_SQL var2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), true, null);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var2);

					// Retorna el mensaje de error en el servicio
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // Retorna el registro insertado
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                //Si el model state no es valido verificar el por que
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

				// Variables para el evento erróneo
                Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), false, string.Join(",", errors.ToArray()));
                // Inserta el movimiento de bitacora
                serviceBitacora.Insert(var);
				
				// Retorna el mensaje de error en el servicio
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
                
            }
        }
        
        /// <summary>
        /// Actualiza un registro del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
		/// <param name="varAntiguedad_Ejercicios">
		/// Entidad del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </param>
        /// <returns>
		/// Regresa el número de registros afectados en la actualización
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios varAntiguedad_Ejercicios)
		{
            // A body whose Clave differs from the route id goes to the else branch. ModelState has
            // no errors in that case, so the 400 carries an empty list and the log message is
            // empty.
            if (ModelState.IsValid && id == varAntiguedad_Ejercicios.Clave) 
            {
				// Actualiza el registro
                 string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varAntiguedad_Ejercicios));
					
					// Variables para el evento exitoso
					Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), true, null);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var);
				}
                catch (ServiceException ex)
                {
					// Variables para el evento erróneo
					Spartan_Bitacora_SQL var2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), false, ex.Message);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var2);
					
					// Retorna el mensaje de error en el servicio
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // Retorna el registro insertado
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                //Si el model state no es valido verificar el por que
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                
				// Variables para el evento erróneo
				Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), false, string.Join(",", errors.ToArray()));
                // Inserta el movimiento de bitacora
				serviceBitacora.Insert(var);
				
				// Retorna el mensaje de error en el servicio
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
		}

        /// <summary>
        /// The log payload is the serialized id, since no entity is received. Success and failure
        /// both log under the same id.
        /// </summary>
        [AuthorizeAttribute]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Elimina el registro
             string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                // Variables para el evento exitoso
                Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(id), true, null);
                // Inserta el movimiento de bitacora
                serviceBitacora.Insert(var);
            }
            catch (ServiceException ex)
            {
                // Variables para el evento erróneo
                Spartan_Bitacora_SQL var2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                // Inserta el movimiento de bitacora
                serviceBitacora.Insert(var2);

                // Retorna el mensaje de error en el servicio
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            // Retorna el registro insertado
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
		// actualización parcial
        /// <summary>
        /// Actualiza un registro del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
		/// <param name="varAntiguedad_Ejercicios_Datos_Generales">
		/// Entidad del tipo <see cref="Antiguedad_Ejercicios_Datos_Generales"/>
		/// </param>
        /// <returns>
		/// Regresa el número de registros afectados en la actualización
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
        [System.Web.Http.HttpPut]
		public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios varAntiguedad_Ejercicios_Datos_Generales)
		{
			// Actualiza el registro
				string result = "-1";
				try
				{
					// Unlike Put, there is no id parameter and no ModelState check. The log key
					// comes from the body's Clave.
					result = Convert.ToString(service.Update_Datos_Generales(varAntiguedad_Ejercicios_Datos_Generales));

					// Variables para el evento exitoso
					Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, varAntiguedad_Ejercicios_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios_Datos_Generales), true, null);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var);
				}
				catch (ServiceException ex)
				{
					// Variables para el evento erróneo
					Spartan_Bitacora_SQL var2 = BitacoraHelper.GetBitacora(Request, object_id, varAntiguedad_Ejercicios_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAntiguedad_Ejercicios", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios_Datos_Generales), false, ex.Message);
					// Inserta el movimiento de bitacora
					serviceBitacora.Insert(var2);
					
					// Retorna el mensaje de error en el servicio
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
				// Retorna el registro insertado
				return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		
		// carga parcial
        /// <summary>
        /// Obtiene un registro del tipo <see cref="Antiguedad_Ejercicios_Datos_Generales"/>
		/// </summary>
		/// <param name="id">
		/// Clave única del recurso
		/// </param>
        /// <returns>
		/// Regresa el registro con los datos generales
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
        [AuthorizeAttribute]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Requests one row starting at 1, filtered by key. First throws
			// InvalidOperationException when nothing matches, so an unknown id fails the request
			// instead of returning null.
			Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios var_aux = service.ListaSelAll(1,1,"Antiguedad_Ejercicios.Clave='"+id+"'","").Antiguedad_Ejercicioss.First();
			// Only Clave and Descripcion are copied into a fresh instance. Every other field goes
			// out with its default value.
			Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios var = new Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios();
			var.Clave = var_aux.Clave;
			var.Descripcion = var_aux.Descripcion;
			return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
		}
        /// <summary>
        /// Inserta una nueva entidad parcial del tipo <see cref="Antiguedad_Ejercicios"/>
		/// </summary>
        /// <returns>
		/// Regresa la llave primaria del registro insertado
		/// </returns>
        /// <response code="401">
		/// No tienes permiso para acceder a estos datos
		/// </response>
		[AuthorizeAttribute]
        [System.Web.Http.HttpGet]
		public HttpResponseMessage Antiguedad_EjerciciosGenerateID()
		{
			// Inserts an instance holding only default values and returns the key the service
			// gives back for it.
			Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios varAntiguedad_Ejercicios = new Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios();
			string result = "-1";
			try
			{
				//Insertar el registro
				result = Convert.ToString(service.Insert(varAntiguedad_Ejercicios));
				
				//Insertar el Log
				Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Antiguedad_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), true, null);
				serviceBitacora.Insert(var);
			}
			catch (ServiceException ex)
			{
				//Log
				Spartan_Bitacora_SQL var = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Antiguedad_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varAntiguedad_Ejercicios), true, null);
				serviceBitacora.Insert(var);
				
				// When the insert fails, the client receives the service message and no key.
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
         }
         
        [System.Web.Http.HttpGet]
		 public HttpResponseMessage GetAllTunnel(string user,string password)
		{
			// The headers come from TokenManager for the given user and password. A non-success
			// status makes DownloadString throw WebException, which is not caught here. The result
			// is deserialized and serialized again with the JSON formatter.
			WebClient webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
			string content = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			List<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios> obj = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios>>(content);
			return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
		}

        [System.Web.Http.HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			WebClient webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
			// The id is an int, so it needs no escaping in the query string.
			string content = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
			Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios obj = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios>(content);
			return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 decoding keeps non-ASCII text in the filtered rows intact when the target sends
            // it.
            WebClient webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are escaped and left out when empty, so the target falls back to its
            // own empty defaults. Paging values are ints and go in as is.
            string content = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (!string.IsNullOrEmpty(Where) ? "&Where=" + Uri.EscapeDataString(Where) : "") + (!string.IsNullOrEmpty(Order) ? "&Order=" + Uri.EscapeDataString(Order) : ""));
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // The body is passed through unparsed as text/plain, unlike the other Tunnel actions,
            // which rebuild the object.
            response.Content = new StringContent(content, Encoding.UTF8, "text/plain");
            return response;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios emp, string user, string password)
		{
			WebClient webClient = new WebClient();
			// This replaces the whole header collection, so Content-Type must be set afterwards or
			// it is lost.
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";
			string body = new JavaScriptSerializer().Serialize(emp);
			// The target's JSON reply is returned as a string. The client therefore gets a JSON
			// string that wraps that text.
			string responseString = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", body);
			return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Antiguedad_Ejercicios.Antiguedad_Ejercicios emp, string user, string password)
		{
			WebClient webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";
			var body = new JavaScriptSerializer().Serialize(emp);
			// The query Id is taken from emp.Clave, so it always equals the body's key and passes
			// the equality check in Put.
			string responseString = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", body);
			return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			WebClient webClient = new WebClient();
			webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";
			// UploadString is used to send DELETE with an empty body. The target reads the id from
			// the query string only.
			string responseString = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", string.Empty);
			return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }
	}
	
	//FIN_BLOQUE(Controller)
}
