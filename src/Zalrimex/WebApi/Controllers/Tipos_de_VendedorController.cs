/*
 * Exposes Tipos_de_Vendedor records through ASP.NET Web API. Read actions pass straight to
 * ITipos_de_VendedorService and return its result as JSON. Insert, update and delete actions call
 * the service and then store a Spartan_Bitacora_SQL record through serviceBitacora, both on
 * success and on ServiceException; each record carries the fixed object_id and the stored
 * procedure name of the operation. The Tunnel actions do not touch the service: they build a URL
 * from the DBBaseURL setting and the static ApiControllerUrl, then call this API's own routes over
 * HTTP with headers made from a caller-given user and password. Only ServiceException is caught,
 * so any other exception leaves the action unhandled.
 */
#region Dependencies
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using Zalrimex.Core.Classes.Tipos_de_Vendedor;
using Zalrimex.Services.Tipos_de_Vendedor;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Configuration;
#endregion
namespace Zalrimex.WebApi.Controllers
{
	#region Documentation
	 /// <summary>
	 /// Controlador para la entidad Tipos_de_Vendedor 
	/// </summary>
	#endregion
	public class Tipos_de_VendedorController : BaseApiController
	{
		#region Dependency Inyection
		/// <summary>
		/// Injected data service that every non-Tunnel action reads from or writes to.
		/// </summary>
		private ITipos_de_VendedorService service;
		/// <summary>
		/// Receives one Spartan_Bitacora_SQL record after each insert, update, delete or ID
		/// generation attempt, and after each rejected model.
		/// </summary>
		private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Root address that the Tunnel actions prefix to ApiControllerUrl when they call back into
		/// this API over HTTP.
		/// </summary>
		public string baseApi;    
        #region API Controller Url
        /// <summary>
        /// Static, so every controller instance shares one value; each constructor run writes the
        /// same route into it.
        /// </summary>
        public static string ApiControllerUrl { set; get; }
        #endregion
		#endregion
		/// <summary>
		/// Controlador para la entidad Tipos_de_Vendedor
		/// </summary>
        public Tipos_de_VendedorController(ITipos_de_VendedorService service, ISpartan_Bitacora_SQLService bitacoraService) : base()
		{
			this.service = service;
            serviceBitacora = bitacoraService;
			// If the DBBaseURL key is absent from appSettings, the indexer returns null and
			// ToString throws, so no instance can be built.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Vendedor";
		}
		
		#region Get Entity Methods
		 /// <summary>
		 /// Obtiene un unico registro de Tipos_de_Vendedor
		 /// </summary>
		 /// <param name="id">Identificador de la entidad Tipos_de_Vendedor</param>
		 [Authorize]
		 public HttpResponseMessage Get(int id)
		 {
			 // The false flag is passed unchanged to the service; its meaning lives in the
			 // service, not here.
			 Tipos_de_Vendedor varTipos_de_Vendedor= service.GetByKey(id, false);
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Vendedor, Configuration.Formatters.JsonFormatter);
		 }

		 /// <summary>
		 /// Obtiene todos los registros que hay de Tipos_de_Vendedor
		 /// </summary>
		 [Authorize]
		 public HttpResponseMessage GetAll()
		 {
			 IList<Tipos_de_Vendedor> varTipos_de_Vendedor= service.SelAll(false);
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Vendedor, Configuration.Formatters.JsonFormatter);
		 }
		 #endregion
		 
		 #region Auto Generated
		 /// <summary>
		 /// Obtiene los registros que hay de Tipos_de_Vendedor navegando de acuerdo a la paginación
		 /// </summary>
		 /// <param name="startRowIndex">Indice del registro inicial</param>
		 /// <param name="maximumRows">Máximo número de registros que se obtendráN</param>
		 /// <param name="where">Condicion Where</param>
		 /// <param name="order">Orden por la que se obtendrán los registros</param>
		 [Authorize]
		 [HttpGet]
		 public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where="", string order="")
		 {
			 // Paging bounds, filter and order go to the service unchanged, and the returned model
			 // is sent back after RowCount is filled in.
			 Tipos_de_VendedorPagingModel varTipos_de_VendedorPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			 // RowCount comes from a second call that receives only the where filter and not the
			 // paging bounds. For example, a request for 10 rows can return 10 items while
			 // RowCount holds the count reported for the whole filter.
			 varTipos_de_VendedorPagingModel.RowCount =service.ListaSelAllCount(where);
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_VendedorPagingModel, Configuration.Formatters.JsonFormatter);
		 }

		 /// <summary>
		 /// Obtiene todos los registros que hay de Tipos_de_Vendedor con todos los datos de sus propiedades de llave foránea
		 /// </summary>
		 [Authorize]
		 public HttpResponseMessage GetAllComplete()
		 {
			 // Differs from GetAll only in calling SelAllComplete, which the summary describes as
			 // also loading foreign-key data.
			 IList<Tipos_de_Vendedor> varTipos_de_Vendedor= service.SelAllComplete(false);
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Vendedor, Configuration.Formatters.JsonFormatter);
		 }
		 /// <summary>
		 /// Obtiene todos los registros que hay de Tipos_de_Vendedor con un where y un order definido
		 /// </summary>
		 /// <param name="where">Condicion Where</param>
		 /// <param name="order">Condición de Ordenamient</param>
		 [Authorize]
		 public HttpResponseMessage GetAll(string where, string order)
		 {
			 // Overload of GetAll that forwards the caller's where and order text to the service
			 // unchanged.
			 IList<Tipos_de_Vendedor> varTipos_de_Vendedor= service.SelAll(false, where, order);
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Vendedor, Configuration.Formatters.JsonFormatter);
		 }		 
		 #endregion
		 #region Insert/Update/Delete/Edit			
		 /// <summary>
		 /// Inserta un registro en la entidad Tipos_de_Vendedor
		 /// </summary>
		 /// <param name="varTipos_de_Vendedor">Objeto Tipos_de_Vendedor que se desea insertar</param>
		 [Authorize]
		 public HttpResponseMessage Post(Tipos_de_Vendedor varTipos_de_Vendedor)
		 {
			 // Model binding errors route the request to the BadRequest branch without calling the
			 // service.
			 if (ModelState.IsValid)
			 {
				 // Stays "-1" only until Insert returns; both exits from the try block replace or
				 // bypass it.
				 string id = "-1";
				 try {
                    // The new key from Insert is kept as a string so that it can be returned as
                    // the JSON body and also parsed back for the record.
                    id = Convert.ToString(service.Insert(varTipos_de_Vendedor));
                    // Record for a successful insert: it is keyed by the new id and holds the
                    // entity serialized with JavaScriptSerializer.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    
					 // Reached only after both the insert and its record have been stored; a
					 // failure while storing the record is outside the ServiceException catch.
					 return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
				 }
				 catch (ServiceException ex)				 
				 {
                    // Agrega en tabla de bitácora de SQL
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), true);
                    // Failed inserts are recorded with key 0 because no id was produced.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    // The client receives the service message as a 500 response and does not
                    // receive the "-1" placeholder.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				 }
			 }
			 else
			 {
				 // Collects every binding error; when an error has an empty ErrorMessage, its
				 // Exception message is used instead.
				 List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				 // The errors are joined with commas into the record's error text, for example
				 // "a,b" for two errors.
				 Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), false, string.Join(",",errorList.ToArray()));
				 serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				 
				 // The same error list, not the joined string, is returned to the client.
				 return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			 }
		 }
		 /// <summary>
		 /// Actualiza un registro en la entidad Tipos_de_Vendedor
		 /// </summary>
		 /// <param name="id">id de Tipos_de_Vendedor</param>
		 /// <param name="varTipos_de_Vendedor">Objeto Tipos_de_Vendedor que se desea actualizar</param>
		 [Authorize]
		 [HttpPut]
		 public HttpResponseMessage Put(int id, Tipos_de_Vendedor varTipos_de_Vendedor)
		 {
			 // The route id must equal the body's Clave. For example, id 5 with Clave 7 takes the
			 // else branch even when the model is valid, and then errorList can be empty.
			 if (ModelState.IsValid && id == varTipos_de_Vendedor.Clave)
			 {
				 string jsonString = "-1";
				 try {
					// Whatever Update returns is converted to a string and sent back as the
					// response body.
					jsonString = Convert.ToString(service.Update(varTipos_de_Vendedor));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
					return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
				 }
				 catch (ServiceException ex)                 
				 {
                    // Agrega en tabla de bitácora de SQL
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), false, ex.Message);
                    // Stores the record of the failed update, keyed by the route id and carrying
                    // the exception message.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				 }
			 }
			 else
			 {
				 // Same error collection as in Post; it is empty when the only problem is an id
				 // and Clave mismatch.
				 List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				 Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), false, string.Join(",",errorList.ToArray()));
				 serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				 
				 return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			 }
		 }

		 /// <summary>
		 /// Delete takes only the key and no body, so the record below serializes just the id
		 /// value.
		 /// </summary>
		 [Authorize]
		 [HttpDelete]
		 public HttpResponseMessage Delete(int id)
		 {
			 string jsonString = "-1";
			 try {
				// The result of Delete is returned as a string; "-1" is never sent because the
				// catch returns ex.Message.
				jsonString = Convert.ToString(service.Delete(id));
				Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Vendedor", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
			 }
			 catch (ServiceException ex)                 
			 {
				// Agrega en tabla de bitácora de SQL
				Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Vendedor", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				// The failure record keeps the requested id even though nothing was removed.
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			 }
		 }
		 #endregion
		 #region Edit Methods
		#region Datos_Generales		
		 /// <summary>
		 /// Actualiza un registro de la vista de Datos_Generales
		 /// </summary>
		 /// <param name="varTipos_de_Vendedor_Datos_Generales">Objeto Tipos_de_Vendedor que se desea actualizar</param>
		 [Authorize][HttpPut]
		 public HttpResponseMessage Put_Datos_Generales(Tipos_de_Vendedor varTipos_de_Vendedor_Datos_Generales)
		 {
			 // Placeholder that Update_Datos_Generales overwrites before any response is built.
			 string jsonString = "-1";
			 try {
				// Unlike Put, this action has no route id and no ModelState check; the key comes
				// only from the body's Clave.
				jsonString = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Vendedor_Datos_Generales));				
				// Llena bitácora
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Vendedor_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor_Datos_Generales), true);
                // Recorded under sp_UpdTipos_de_Vendedor, the same procedure name that full
                // updates use.
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
			 }
			 catch (ServiceException ex)             
			 {
                // Agrega en tabla de bitácora de SQL
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Vendedor_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Vendedor", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor_Datos_Generales), false, ex.Message);
                // Failure record keyed by the body's Clave and carrying the exception message.
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			 }
		 }
		 
		#region Get_Datos_Generales		
		 /// <summary>
		 /// Obtiene un registro de la vista de la entidad Tipos_de_Vendedor
		 /// </summary>
		 /// <param name="id">Identificador de la entidad Tipos_de_Vendedor</param>
		 [Authorize]
		 public HttpResponseMessage Get_Datos_Generales(int id)
		 {
			// Lógica para regresar datos de la entidad
			 Tipos_de_Vendedor varTipos_de_Vendedor= service.ListaSelAll(1,1, "Tipos_de_Vendedor.Clave='" + id.ToString() + "'","").Tipos_de_Vendedors.First();			
			// Lógica de limpieza para regresar vista con sólo datos de la vista requeridos
			 Tipos_de_Vendedor varTipos_de_Vendedor_Datos_Generales = new Tipos_de_Vendedor();
			// Only Clave, Descripcion and Clave_Rol are copied into a fresh object; every other
			// property keeps its default value in the response.
			varTipos_de_Vendedor_Datos_Generales.Clave= varTipos_de_Vendedor.Clave;
			varTipos_de_Vendedor_Datos_Generales.Descripcion= varTipos_de_Vendedor.Descripcion;
			varTipos_de_Vendedor_Datos_Generales.Clave_Rol= varTipos_de_Vendedor.Clave_Rol;			
			 	
			
			 // If no row matched the Clave filter, First above has already thrown
			 // InvalidOperationException and this line is not reached.
			 return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Vendedor_Datos_Generales, Configuration.Formatters.JsonFormatter);
		 }
		 #endregion
		#endregion
		 #endregion
		 #region Custom Methods
		 /// <summary>
		 /// Obtiene un nuevo ID de Tipos_de_Vendedor
		 /// </summary>
		 /// <returns>Regresa el nuevo Id</returns>
		 [Authorize]
		 [HttpGet]
		 public HttpResponseMessage Tipos_de_VendedorGenerateID() 
		 {
		   // Instancia el objeto de Tipos_de_Vendedor para ejecutar el metodo de overload de Insert
		   Tipos_de_Vendedor varTipos_de_Vendedor= new Tipos_de_Vendedor();
		   // Holds the value returned by Insert, which the response sends as the new ID.
		   string jsonString = "-1";
		   try {

			 //Insert
			 jsonString = Convert.ToString(service.Insert(varTipos_de_Vendedor));
             // Convert.ToInt32 parses the id text back to a number for the record.
             Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(jsonString), BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_VendedorGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), true);
             serviceBitacora.Insert(varSpartan_Bitacora_SQL);

			 // The new key goes back as a JSON string, in the same form that Post returns.
			 return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
		   }
		   catch (ServiceException ex)			   
		   {
             // Agrega en tabla de bitácora de SQL
             Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_VendedorGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Vendedor), true);
             // Stores the record for the failed generation with key 0 and the serialized empty
             // entity.
             serviceBitacora.Insert(varSpartan_Bitacora_SQL);
			 return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
		   }
		 }
         /// <summary>
         /// Obtiene todos los registros que hay de Tipos_de_Vendedor
         /// </summary>
         [HttpGet]
         public HttpResponseMessage GetAllTunnel(string user, string password)
         {
             // The Tunnel actions have no [Authorize] attribute; instead, the user and password
             // parameters are turned into request headers for the downstream call.
             string value;
             // A new WebClient per call; non-success HTTP statuses surface as WebException, which
             // is not caught here.
             WebClient wc = new WebClient();
             wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
             // Calls this controller's own GetAll route at baseApi +
             // "api/Tipos_de_Vendedor/GetAll".
             value = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");

             // The downstream JSON is deserialized into entities and then serialized again by the
             // JSON formatter.
             List<Tipos_de_Vendedor> jsonResponse = new JavaScriptSerializer().Deserialize<List<Tipos_de_Vendedor>>(value);

             return Request.CreateResponse(HttpStatusCode.OK, jsonResponse, Configuration.Formatters.JsonFormatter);
        }

         /// <summary>
         /// Obtiene un unico registro de Tipos_de_Vendedor
         /// </summary>
         [HttpGet]
         public HttpResponseMessage GetTunnel(int id, string user, string password)
         {
             string value;
             WebClient wc = new WebClient();
             wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
             // The id is appended as a query value; the result is deserialized into a single
             // Tipos_de_Vendedor.
             value = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

             Tipos_de_Vendedor jsonResponse = new JavaScriptSerializer().Deserialize<Tipos_de_Vendedor>(value);
             
             return Request.CreateResponse(HttpStatusCode.OK, jsonResponse, Configuration.Formatters.JsonFormatter);
        }

         /// <summary>
         /// Obtiene los registros que hay de Tipos_de_Vendedor navegando de acuerdo a la paginación
         /// </summary>
         /// <param name="startRowIndex">Indice del registro inicial</param>
         /// <param name="maximumRows">Máximo número de registros que se obtendráN</param>
         /// <param name="Where">Condicion Where</param>
         /// <param name="Order">Orden por la que se obtendrán los registros</param>
         [HttpGet]
         public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Raw response text; it is passed through and never deserialized.
            string value;
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 is set here and on the response content, so that non-ASCII text in descriptions
            // survives both hops.
            wc.Encoding=Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped with
            // Uri.EscapeDataString. For example, Where "Clave=3" becomes "&Where=Clave%3D3".
            value = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll" +
                                      "?startRowIndex=" + startRowIndex.ToString() +
                                      "&maximumRows=" + maximumRows.ToString() +
                                      (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                      (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            
            // Builds the response by hand so that the downstream JSON is returned verbatim as
            // text/plain rather than wrapped in another JSON string.
            HttpResponseMessage response = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            response.Content = new StringContent(value, Encoding.UTF8, "text/plain");
            return response;
        }

         /// <summary>
         /// Forwards the entity as a JSON POST to this API's Post route and returns the downstream
         /// body.
         /// </summary>
         [HttpPost]
         public HttpResponseMessage PostTunnel(Tipos_de_Vendedor emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The header is set after the authentication headers replace the collection; setting
            // it earlier would be lost on reassignment.
            wc.Headers["Content-Type"] = "application/json";
            // Serialized with JavaScriptSerializer, so the downstream Post binds whatever that
            // serializer emits.
            var _tipos_de_Vendedor = new JavaScriptSerializer().Serialize(emp);
            var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", _tipos_de_Vendedor);
            // The downstream body is returned as a string value, so it is serialized again as
            // JSON.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

         [HttpPut]
         public HttpResponseMessage PutTunnel(Tipos_de_Vendedor emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var _tipos_de_Vendedor = new JavaScriptSerializer().Serialize(emp);
            // The query Id is taken from emp.Clave, so the downstream Put's check that the id
            // equals Clave holds.
            var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", _tipos_de_Vendedor);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

         /// <summary>
         /// Issues an HTTP DELETE to this API's Delete route through UploadString with an empty
         /// body.
         /// </summary>
         [HttpDelete]
         public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // UploadString with the "DELETE" verb; the downstream string result is wrapped as JSON
            // in the reply.
            var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
		
		#region Codigo en duro
        /// <summary>
        /// Fixed value passed as the object id argument to every BitacoraHelper.GetBitacora call in
        /// this controller.
        /// </summary>
        private static int object_id = 44736;
		#endregion
	}
}
