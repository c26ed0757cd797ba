/*
 * Exposes HTTP endpoints for Tipo_de_Dieta records on top of an injected service. Read endpoints
 * (by key, all, filtered, paged) return the service's results as JSON. Write endpoints (insert,
 * update, delete) call the service, then store one log entry through a second service before
 * responding, whether the call succeeded or not. Each entry is built by BitacoraHelper from the
 * request, a fixed object id, the affected key, the operation kind, a procedure name and the
 * serialized input. Tunnel endpoints take a user and password, get an authentication header from
 * TokenManager and forward the call over HTTP to this controller's own route at the configured
 * base address, relaying the answer.
 */
using Zalrimex.Core.Classes.Tipo_de_Dieta;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Services.Tipo_de_Dieta;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controlador para Tipo_de_Dieta
    /// </summary>
    public class Tipo_de_DietaController : BaseApiController
    {
        /// <summary>
        /// Storage service that every read and write endpoint delegates to.
        /// </summary>
        private ITipo_de_DietaService service;
        /// <summary>
        /// Log service that receives one entry per write request, built by BitacoraHelper.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address read from the DBBaseURL setting; tunnel methods put ApiControllerUrl
        /// directly after it with no separator, so the configured value must end with a slash.
        /// </summary>
        public String baseApi;
        /// <summary>
        /// Static and shared by all instances; each constructor run sets it again to the same
        /// route, which the tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the object id in every log entry this controller writes, so all its entries
        /// are grouped under one value.
        /// </summary>
        private static int object_id=44317;

        
        /// <summary>
        /// Inicailiza el controlador
        /// </summary>
        /// <param name="service">Implementación de los métodos CRUD</param>
        public Tipo_de_DietaController(ITipo_de_DietaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            
            // The AppSettings indexer returns null for a missing key, so without DBBaseURL the
            // ToString call throws and the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_de_Dieta";
        }


        #region Custom Methods

        /// <summary>
		/// Devuelve el registro con la clave buscada
		/// </summary>
		/// <param name="Id">Clave del registro</param>
        /// <returns>Regresa un objeto HttpResponseMessage con un objeto Tipo_de_Dieta</returns>
		[Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // The item is returned with status 200 whatever the service gives back; a null result
            // is serialized as JSON null.
            Tipo_de_Dieta item = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter); 
        }

        /// <summary>
		/// Devuelve todo los registros
		/// </summary>
		/// <returns>Regresa un objeto HttpResponseMessage con una lista de objetos Tipo_de_Dieta</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list, serialized with the JSON formatter and status 200.
            IList<Tipo_de_Dieta> list = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);  
        }

        /// <summary>
		/// Devuelve todo los registros que cumplan el filtro de paginacion con la lista simplificada
		/// </summary> 
        /// <param name="startRowIndex">Renglon Inicial para el paginador</param>
        /// <param name="maximumRows">Cantidad de Renglones a Paginar</param>
        /// <param name="where">Filtro de Busqueda</param>
        /// <param name="order">Ordenamiento de Busqueda</param>
		/// <returns>Regresa un objeto HttpResponseMessage con un objeto Tipo_de_DietaPagingModel</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page of rows for the given filter and order.
            Tipo_de_DietaPagingModel pag = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count call with the same filter, and order is not
            // needed for it; a client can then derive the page count, e.g. RowCount 45 with
            // maximumRows 10 gives 5 pages.
            pag.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, pag, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve todos los registros
        /// </summary>
        /// <returns>Regresa un objeto HttpResponseMessage con una lista de objetos Tipo_de_Dieta</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same response shape as GetAll, but the list comes from SelAllComplete instead of
            // SelAll.
            IList<Tipo_de_Dieta> list = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);  
        }

        /// <summary>
		/// Devuelve todo los registros con el filtro dado
		/// </summary>
        /// <param name="where">Filtro de Busqueda</param>
        /// <param name="order">Ordenamiento de Busqueda</param>
		/// <returns>Regresa un objeto HttpResponseMessage con una lista de objetos Tipo_de_Dieta</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and order strings are handed unchanged to the service.
            IList<Tipo_de_Dieta> list = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);  
        }

        #endregion
        #region CRUD Methods

        /// <summary>
		/// Inserta un registro
		/// </summary>
		/// <param name="varTipo_de_Dieta">Objeto Tipo_de_Dieta que se insertara en la tabla</param>
		/// <returns>Regresa un objeto HttpResponseMessage con la Clave que se genero al insertar</returns>
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Dieta varTipo_de_Dieta)
        {
            // ModelState holds the validation results Web API produced while binding the body;
            // only a valid model reaches the service.
            if(ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The new key is kept as a string for the response and parsed back with
                    // Convert.ToInt32 for the log entry. A non-numeric value would throw
                    // FormatException, which the ServiceException handler below does not catch.
                    result = Convert.ToString(service.Insert(varTipo_de_Dieta));
                    // The log entry records the generated key, the INSERT kind, the insert
                    // procedure name and the body serialized to JSON.
                    Spartan_Bitacora_SQL bitacora =BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result),BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    // No key was produced, so 0 is logged as the record key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), true, null);
                    serviceBitacora.Insert(bitacora);
                    // Only ServiceException is handled; its message becomes the body of a 500
                    // response.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Flattens every error of every model field into one list, using ErrorMessage
                // unless it is empty and the exception message otherwise, e.g. for a value that
                // could not be converted during binding.
                var errors = (from m in ModelState
                              from err in m.Value.Errors
                              select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                              .ToList();
                // The same messages are joined with commas for the log entry, which is marked
                // false.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                // The client receives the full list of messages with status 400.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
		/// Actualiza un registro
		/// </summary>
        /// <param name="id">Clave del registro que se ubicara para su actualización</param>
		/// <param name="varTipo_de_Dieta">Objeto Tipo_de_Dieta que se actualizara en la tabla</param>
		/// <returns>Regresa un objeto HttpResponseMessage con el resultado 0 o 1 de la actualización</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Tipo_de_Dieta varTipo_de_Dieta)
        {
            // The key in the route must equal Clave in the body. A mismatch falls to the else
            // branch even when the model is valid, so PUT with id 5 and Clave 6 returns 400 with
            // an empty error list.
            if(ModelState.IsValid && id == varTipo_de_Dieta.Clave)
            {
                string result = "-1";
                try
                {
                    // The update result is returned as a string, 0 or 1 according to the method's
                    // documentation.
                    result = Convert.ToString(service.Update(varTipo_de_Dieta));
                    // The route id, which equals Clave at this point, is logged as the record key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter); 
                }
                catch(ServiceException ex)
                {
                    // A failed update is logged with false and the exception message before the
                    // 500 response.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                }
            }
            else
            {
                var errors = (from m in ModelState
                              from err in m.Value.Errors
                              select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                              .ToList();
                // When the failure came from a key mismatch, the error list is empty and the
                // joined text is an empty string.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), false, string.Join(",", errors.ToArray()));
                 serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes the record with the given key and logs the outcome; returns the service result
        /// as a string with 200, or the ServiceException message with 500.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // For a delete, the logged payload is just the key serialized to JSON, a bare
                // number, instead of a record body.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Dieta", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter); 
            }
            catch(ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Dieta", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
            }
        }

        /// <summary>
		/// Actualiza un registro de Datos_Generales
		/// </summary>
		/// <param name="varTipo_de_Dieta_Datos_Generales">Objeto Tipo_de_Dieta que se actualizara en la tabla</param>
		/// <returns>Regresa un objeto HttpResponseMessage con el resultado 0 o 1 de la actualización</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Dieta varTipo_de_Dieta_Datos_Generales)
        {
                // Updates only the Datos_Generales part of a record. There is no route key and no
                // ModelState check here; the key for the log entries comes from Clave in the body.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Dieta_Datos_Generales));
                    // Logged under the same procedure name as the full Put, so entries from the
                    // two endpoints differ only in the serialized body.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Dieta_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta_Datos_Generales), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter); 
                }
                catch(ServiceException ex)
                {
                    // A failure is logged with false and the exception message before the 500
                    // response.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Dieta_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Dieta", new JavaScriptSerializer().Serialize(varTipo_de_Dieta_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                }
        }
        #endregion
        #region Custom Get

        /// <summary>
		/// Devuelve el modelo Datos_Generales del registro con la clave dada
		/// </summary>
		/// <param name="id">Clave del registro a devolver</param>
		/// <returns>Regresa un objeto HttpResponseMessage con un objeto Tipo_de_Dieta</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches the record through the paged query, filtered on Clave. If no row matches,
            // First throws InvalidOperationException, which nothing here catches.
            Tipo_de_Dieta item = service.ListaSelAll(1, 1, "Tipo_de_Dieta.Clave='" + id + "'", "").Tipo_de_Dietas.First();     
            // A new object receives only the four Datos_Generales fields; every other property
            // keeps its default value in the response.
            Tipo_de_Dieta item2 = new Tipo_de_Dieta();  
               
                    item2.Clave = item.Clave; 
                    item2.Descripcion = item.Descripcion; 
                    item2.Categoria_para_Platillos = item.Categoria_para_Platillos; 
                    item2.Categoria_para_Platillos_Categorias_de_platillos = item.Categoria_para_Platillos_Categorias_de_platillos; 

            return Request.CreateResponse(HttpStatusCode.OK, item2, Configuration.Formatters.JsonFormatter); 
        }

        /// <summary>
		/// Devuelve el generador de ID para la tabla
		/// </summary>
		/// <returns>Regresa un objeto HttpResponseMessage con la Clave que se genero al insertar</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_DietaGenerateID()
        {
            // An empty, default-constructed record is inserted so that the store issues a new key,
            // which the client receives as a string.
            Tipo_de_Dieta varTipo_de_Dieta = new Tipo_de_Dieta();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varTipo_de_Dieta));
                // The new key is parsed back to an integer for the log entry, which is tagged with
                // the GenerateID procedure name.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_DietaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), true, null);
                    serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                // On failure the log entry uses 0 as the key because none was issued.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_DietaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Dieta), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        #endregion

        #region Tunnel Methods
        /// <summary>
        /// Forwards to the remote GetAll with the caller's credentials, deserializes the JSON into
        /// a list and serializes it again for the response.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user , string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = TokenManager.GetAuthenticationHeader(user,password);
            // DownloadString throws WebException when the remote call returns an error status, and
            // that exception is not handled here.
            string item = wb.DownloadString(baseApi + ApiControllerUrl + "/" + "GetAll");
            List<Tipo_de_Dieta> model = new JavaScriptSerializer().Deserialize<List<Tipo_de_Dieta>>(item);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter); 
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id , string user , string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = TokenManager.GetAuthenticationHeader(user,password);
            // The key is sent as the id query parameter of the remote Get.
            string item = wb.DownloadString(baseApi + ApiControllerUrl + "/" + "Get"+"?id=" + id.ToString());
            Tipo_de_Dieta model = new JavaScriptSerializer().Deserialize<Tipo_de_Dieta>(item);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter); 
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where ,string Order, string user , string password)
        {
               // Where and Order are added only when they are not null or empty, each escaped with
               // Uri.EscapeDataString, so Where "Clave=3" is sent as "&Where=Clave%3D3".
               string api = baseApi + ApiControllerUrl + "/" + "ListaSelAll"+"?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +  (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
              WebClient wb = new WebClient();
              wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
              // The response is decoded as UTF-8 so non-ASCII text in descriptions comes through
              // intact.
              wb.Encoding = UTF8Encoding.UTF8;
              string item = wb.DownloadString(api);
              
              // The remote JSON is relayed as plain text without being deserialized, so the client
              // gets the paging model exactly as the remote side produced it.
              HttpResponseMessage message = new HttpResponseMessage(HttpStatusCode.OK);
              message.Content = new StringContent(item, UTF8Encoding.UTF8, "text/plain");

              return message;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Dieta emp , string user , string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The JSON content type lets the remote Post bind the serialized body.
			wb.Headers["Content-Type"] = "application/json";

			string data = new JavaScriptSerializer().Serialize(emp);
			// The remote answer is already JSON text. Returning it through the JSON formatter
			// wraps it again as a string, so a key 7 reaches the client as an escaped quoted
			// string.
			string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/" + "Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); 
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Dieta emp , string user , string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
			wb.Headers["Content-Type"] = "application/json";

			string data = new JavaScriptSerializer().Serialize(emp);
			// The route key is taken from Clave in the same object, which is what the remote Put
			// compares against the body.
			string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/" + "Put" + "?Id=" + emp.Clave.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); 
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
			wb.Headers["Content-Type"] = "application/json";

			// UploadString with the DELETE verb and an empty body issues the remote delete; its
			// JSON answer is wrapped again as a string like the other tunnel writes.
			string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/" + "Delete" + "?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); 
        }

        #endregion

    }
}
