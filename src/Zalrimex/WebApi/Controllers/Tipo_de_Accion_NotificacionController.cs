using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Tipo_de_Accion_Notificacion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Tipo_de_Accion_Notificacion;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
namespace Zalrimex.WebApi.Controllers 
{ 
    public class Tipo_de_Accion_NotificacionController : BaseApiController
    {
        /// <summary>
        /// Every log entry written by this controller carries this value as its object identifier.
        /// </summary>
        private static int object_id = 44700;
        private readonly ITipo_de_Accion_NotificacionService service;
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Ruta relativa del controlador dentro de la API
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;

        public Tipo_de_Accion_NotificacionController(ITipo_de_Accion_NotificacionService service,ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL key makes ToString() throw during construction, so every action
            // of this controller fails, not only the tunnels.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The tunnel methods build URLs as baseApi plus this value plus "/Action" with no
            // separator between the first two. DBBaseURL must therefore end with "/".
            ApiControllerUrl = "api/Tipo_de_Accion_Notificacion"; 
        }

        // GET api/Tipo_de_Accion_Notificacion/5	
        [Authorize]
        /// <summary>
        /// Método Get, regresa la información del objeto mediante su clave primaria
        /// </summary>
        /// <param name = "id">Clave primaria del objeto</param>
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage Get(int id)
        {
            var varTipo_de_Accion_Notificacion = this.service.GetByKey(id, false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_de_Accion_Notificacion
        [Authorize]
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store SelAll de la entidad
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage GetAll()
        {
            var varTipo_de_Accion_Notificacion = this.service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_de_Accion_Notificacion
        [Authorize]
        [HttpGet]
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store ListaSelAll de la entidad
        /// </summary>
        /// <param name = "startRowIndex">Registro inicial</param>
        /// <param name = "maximumRows">Número máximo de registros</param>
        /// <param name = "where">Predicado de búsqueda</param>
        /// <param name = "order">Ordenamiento</param> 
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varTipo_de_Accion_Notificacion = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count reuses the same where but ignores paging, so RowCount is the total number
            // of matches. For example, 57 matching rows with maximumRows 10 still report 57.
            varTipo_de_Accion_Notificacion.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_de_Accion_Notificacion
        [Authorize]
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store SelEmpAll de la entidad
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage GetAllComplete()
        {
            var varTipo_de_Accion_Notificacion = this.service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_de_Accion_Notificacion
        [Authorize]
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store SelEmpAll de la entidad
        /// </summary>
        /// <param name = "where">Predicado de búsqueda</param>
        /// <param name = "order">Ordenamiento</param> 
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varTipo_de_Accion_Notificacion = this.service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
        }

        // POST api/Tipo_de_Accion_Notificacion
        [Authorize]
        /// <summary>
        /// Método Post para insertar elementos del objeto en la base de datos
        /// </summary>
        /// <param name = "varTipo_de_Accion_Notificacion">Objeto con la información a insertar en la base de datos</param> 
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage Post(Tipo_de_Accion_Notificacion varTipo_de_Accion_Notificacion)
        {
            if (!ModelState.IsValid)
            {
                // This flattens the errors of every ModelState key into one list. An error is
                // reported by its ErrorMessage, or by its exception's message when ErrorMessage is
                // empty. The same list is returned as the 400 body and joined with commas for the
                // log.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
                // The key is 0 because nothing was inserted.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), false, string.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
            }
            else
            {
                string lastInsertId = "-1";
                try
                {
                    lastInsertId = System.Convert.ToString(this.service.Insert(varTipo_de_Accion_Notificacion));
                    // The conversion runs after the insert, so the log entry carries the new key.
                    // Only ServiceException is caught below, so a non-numeric result or any other
                    // exception propagates out of the action after the row has already been
                    // inserted.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, System.Convert.ToInt32(lastInsertId), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), true, null);
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), true, null);
                    this.serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, lastInsertId, this.Configuration.Formatters.JsonFormatter);
            }
        }
        // Put api/Tipo_de_Accion_Notificacion
        [Authorize]
        [HttpPut]
        /// <summary>
        /// Método Put para actualizar elementos del objeto en la base de datos
        /// </summary>
        /// <param name = "Tipo_de_Accion_Notificacion">Objeto con la información a insertar en la base de datos</param> 
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage Put(int id, Tipo_de_Accion_Notificacion varTipo_de_Accion_Notificacion)
        {
               // The route id must equal the body's Clave, so a client cannot update one row
               // through another row's URL. When the model is valid but the ids differ, ModelState
               // holds no errors, so the 400 body is an empty list and the log message is an empty
               // string.
               if (!ModelState.IsValid || id != varTipo_de_Accion_Notificacion.Clave)
               {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), false, string.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
               }
                else
                 {
						string result = "-1";
				 try
				 {
					 result = System.Convert.ToString(this.service.Update(varTipo_de_Accion_Notificacion));
					 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), true, null);
					 this.serviceBitacora.Insert(bitacora);
				 }
				 catch (ServiceException ex)
				 { 
					 // A failed update is logged with success false and the exception message. The
					 // same message is then returned with a 500.
					 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), false, ex.Message);
					 this.serviceBitacora.Insert(bitacora);
					 return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				 }
				return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
			}
		}

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
               // For a plain int route value this check can only fail on a binding error, such as
               // a non-numeric id.
               if (!ModelState.IsValid)
               {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, string.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
               }
                else
                 {
						string result = "-1";
				 try
				 {
					 // The log entry is written only after Delete returns without a
					 // ServiceException. Its success flag therefore reflects the delete call.
					 result = System.Convert.ToString(this.service.Delete(id));
					 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
					 this.serviceBitacora.Insert(bitacora);
				 }
				 catch (ServiceException ex)
				 { 
					 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
					 this.serviceBitacora.Insert(bitacora);
					 return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				 }
				return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
			}
		}
        // Put api/Tipo_de_Accion_Notificacion
        [Authorize]
        [HttpPut]
        /// <summary>
        /// Método Put para actualizar elementos del objeto en la base de datos
        /// </summary>
        /// <param name = "Tipo_de_Accion_Notificacion">Objeto con la información a insertar en la base de datos</param> 
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Accion_Notificacion varTipo_de_Accion_Notificacion_Datos_Generales)
        {
			// Unlike Put, there is no ModelState check and no route id. The row and the log key
			// both come from the body's Clave.
			string result = "-1";
			try
			{
				result = System.Convert.ToString(this.service.Update_Datos_Generales(varTipo_de_Accion_Notificacion_Datos_Generales));
				// This is logged under the same procedure name as the full update, so log entries
				// do not tell the two paths apart.
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Accion_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion_Datos_Generales), true, null);
				this.serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{ 
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Accion_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Accion_Notificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion_Datos_Generales), false, ex.Message);
				this.serviceBitacora.Insert(bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			} 
				return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}
        [Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // This requests a single row filtered by Clave. First() throws
            // InvalidOperationException when no row matches, so an unknown id surfaces as an
            // unhandled exception rather than a 404.
            var _var_Objeto = this.service.ListaSelAll(1, 1, "Tipo_de_Accion_Notificacion.Clave='" + id + "'", "");
            var _var_Tipo_de_Accion_Notificacion=_var_Objeto.Tipo_de_Accion_Notificacions.First();
          // Only Clave and Descripcion are copied into a fresh object, so the response carries
          // just the general-data fields and every other property keeps its default value.
          Tipo_de_Accion_Notificacion varTipo_de_Accion_Notificacion = new Tipo_de_Accion_Notificacion(); 
            varTipo_de_Accion_Notificacion.Clave = _var_Tipo_de_Accion_Notificacion.Clave;
varTipo_de_Accion_Notificacion.Descripcion = _var_Tipo_de_Accion_Notificacion.Descripcion;
			return Request.CreateResponse(System.Net.HttpStatusCode.OK, varTipo_de_Accion_Notificacion, this.Configuration.Formatters.JsonFormatter);
		}

        // GET api/Tipo_de_Accion_Notificacion/5
        [Authorize]
        [HttpGet]
        /// <summary>
        /// Método Get lee regresa la cadena del ID auto generado por el Random ID generado por el SP
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
        public HttpResponseMessage Tipo_de_Accion_NotificacionGenerateID()
        {
            // An empty entity is inserted only to obtain a new key. That key, as a string, is the
            // response.
            var varTipo_de_Accion_Notificacion = new Tipo_de_Accion_Notificacion();
            string result = "-1";
            try
            {
                result = System.Convert.ToString(this.service.Insert(varTipo_de_Accion_Notificacion));
                // The generated key is converted to int for the log. A non-numeric result throws
                // outside the ServiceException catch.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Accion_NotificacionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), true, null);
                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Accion_NotificacionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_Accion_Notificacion), true, null);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        #region TUNNEL
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store SelAll y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
       [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {
            // This action has no [Authorize]. The user and password are turned into an
            // authentication header, and authorization happens on the forwarded call to this API's
            // own GetAll through baseApi.
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        System.Net.WebClient wc = new System.Net.WebClient();
        string json = null;
        wc.Headers = _Spartan_Security_Group;
        string url = baseApi + ApiControllerUrl + "/GetAll";
         // DownloadString decodes with WebClient's default encoding here. ListaSelAllTunnel sets
         // UTF-8 explicitly.
         json = wc.DownloadString(url);
        // This deserialization expects the target's GetAll response to be a JSON array of
        // entities.
        List<Tipo_de_Accion_Notificacion> varTipo_de_Accion_Notificacion_Tunnel =
          (new System.Web.Script.Serialization.JavaScriptSerializer()).Deserialize<List<Tipo_de_Accion_Notificacion>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Accion_Notificacion_Tunnel, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store SelAll y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <param name = "id">Clave primaria del objeto</param>
        /// <returns>HttpResponseMessage</returns>
       [HttpGet]
        public HttpResponseMessage GetTunnel(int id,string user,string password)
        {
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient wc = new System.Net.WebClient();
        string json = null;
        wc.Headers = _Spartan_Security_Group;
        // The id is appended as an int, so it needs no escaping.
        string url = baseApi + ApiControllerUrl + "/Get?id=" + id;
         json = wc.DownloadString(url);
        Tipo_de_Accion_Notificacion varTipo_de_Accion_Notificacion_Tunnel =
          (new System.Web.Script.Serialization.JavaScriptSerializer()).Deserialize<Tipo_de_Accion_Notificacion>(json);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Accion_Notificacion_Tunnel, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método Get, obtiene un objeto donde sus respectivos campos se obtienen del store ListaSelAll y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <param name = "startRowIndex">Registro inicial</param>
        /// <param name = "maximumRows">Número máximo de registros</param>
        /// <param name = "where">Predicado de búsqueda</param>
        /// <param name = "order">Ordenamiento</param> 
        /// <returns>HttpResponseMessage</returns>
       [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,string user,string password)
        {
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient wc = new System.Net.WebClient();
            string json = null;
            // This sets UTF-8 so that DownloadString decodes non-ASCII text in descriptions
            // correctly.
            wc.Encoding = System.Text.Encoding.UTF8;
            wc.Headers = _Spartan_Security_Group;
            // Where and Order are appended only when non-empty and are escaped so that quotes,
            // spaces and "&" survive the query string. Web API binds query keys without regard to
            // case, so "Where" reaches the where parameter of ListaSelAll.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            json = wc.DownloadString(url);
            // The target's JSON is passed through as text/plain without deserializing. The client
            // receives the target body byte for byte, including RowCount.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain")
            };

            return response;
        }
        /// <summary>
        /// Método Post para insertar elementos del objeto en la base de datos y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <param name = "Tipo_de_Accion_Notificacion">Objeto con la información a insertar en la base de datos</param> 
        /// <returns>HttpResponseMessage</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Accion_Notificacion emp,string user,string password)
        {
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = _Spartan_Security_Group;
            // The header is set after the authentication headers are assigned, because assigning
            // Headers replaces the whole collection. The target needs it to bind the JSON body.
            wc.Headers["Content-Type"] = "application/json";
            string data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            string url = baseApi + ApiControllerUrl + "/Post";
            var result = wc.UploadString(
                new Uri(url),
                "POST",
               data);
            // result is the target's raw response body. The JSON formatter wraps it as a string a
            // second time, so a returned "12" arrives quoted and escaped inside another string.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método Put para actualizar elementos del objeto en la base de datos y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <param name = "Tipo_de_Accion_Notificacion">Objeto con la información a actualizar en la base de datos</param> 
        /// <returns>HttpResponseMessage</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Accion_Notificacion emp, string user, string password)
        {
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = _Spartan_Security_Group;
            wc.Headers["Content-Type"] = "application/json";
            string data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Id is taken from the same object that is sent as the body, so the target Put's
            // id-versus-Clave check sees matching values.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave;
            var result = wc.UploadString(
                new Uri(url),
                "PUT",
              data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método Delete para borrar elementos del objeto en la base de datos y este método funciona como un "túnel" hacia otra aplicación
        /// </summary>
        /// <param name = "id">Clave primaria del objeto a borrar</param> 
        /// <returns>HttpResponseMessage</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var _Spartan_Security_Group = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = _Spartan_Security_Group;
            wc.Headers["Content-Type"] = "application/json";
            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id;
            var result = wc.UploadString(
                new Uri(url),
                "DELETE", "");
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
} 
