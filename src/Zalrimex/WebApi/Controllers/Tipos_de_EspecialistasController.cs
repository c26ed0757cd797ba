/*
 * Exposes HTTP actions for Tipos_de_Especialistas records. The read actions pass their arguments
 * to ITipos_de_EspecialistasService and return its result as JSON. The write actions (Post, Put,
 * Delete, Put_Datos_Generales and Tipos_de_EspecialistasGenerateID) call the service, build a
 * Spartan_Bitacora_SQL record with BitacoraHelper.GetBitacora and pass it to
 * serviceBitacora.Insert, whether the call succeeded or threw a ServiceException. The *Tunnel
 * actions do not use the service: they turn a user and password into headers through TokenManager
 * and use WebClient to call this same controller's route under the DBBaseURL setting, relaying the
 * reply. Both services, baseApi and the static ApiControllerUrl are set in the constructor, which
 * the tunnel URLs depend on.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Net.Http;

using Zalrimex.Core.Exceptions.Service;
using System.Text;
using System.Linq;


using System.Security.Principal;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using System.Net;
using System.Web.Script.Serialization;
using oAuth.WebApi;


using System.Web.Http.Results;
using System.Net.Http.Headers;

using System.Data.SqlClient;

using Zalrimex.Services.Tipos_de_Especialistas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipos_de_Especialistas;

namespace Zalrimex.WebApi.Controllers
{
    ///<summary>
	///Controlador Tipos_de_Especialistas.
	///</summary>
    public class Tipos_de_EspecialistasController : BaseApiController
    {
        
        /// <summary>
        /// Passed as the second argument to every GetBitacora call here, so every record this
        /// controller writes carries this same value.
        /// </summary>
        static int object_id = 44407;
        private ITipos_de_EspecialistasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances, and every constructor call sets it to the same
        /// route. Tunnel URLs join baseApi and this route with no separator, so DBBaseURL needs a
        /// trailing slash for the two to join correctly.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        
        public Tipos_de_EspecialistasController(
			ITipos_de_EspecialistasService service,
			ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
			// Calling ToString on a missing AppSettings key throws NullReferenceException, so the
			// controller cannot be constructed without DBBaseURL.
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Especialistas";
        }
		
        /// <summary>
        /// Obtiene un elemento del tipo Tipos_de_Especialistas dado su Id.
        /// </summary>
        /// <param name="Id">Id del elemento a obtener.</param>
        /// <returns>Modelo de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch: whatever GetByKey returns is sent with status 200.
            Tipos_de_Especialistas tipos_de_Especialistas = service.GetByKey(id, false);
            
            return Request.CreateResponse(HttpStatusCode.OK, tipos_de_Especialistas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene una lista con todos los elementos del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <returns>Lista de Modelos de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipos_de_Especialistas> list = service.SelAll(false);
            
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene una lista con todos los elementos del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <returns>Lista de Modelos de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Calcula filas totales
            Tipos_de_EspecialistasPagingModel pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // ListaSelAll returns one page, so RowCount comes from a second query with the same
            // where filter and no paging. The client gets the page rows plus the total number of
            // matching rows.
            pagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, pagingModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene una lista con todos los elementos del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <returns>Lista de Modelos de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipos_de_Especialistas> list = service.SelAllComplete(false);
            
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
		
        /// <summary>
        /// Obtiene una lista con todos los elementos del tipo Tipos_de_Especialistas dado unos criterios de búsqueda.
        /// </summary>
        /// <returns>Lista de Modelos de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order texts go to the service unchanged.
            IList<Tipos_de_Especialistas> list = service.SelAll(false, where, order);
            
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserta un nuevo elemento del tipo Tipos_de_EspecialistasModel.
        /// </summary>
        /// <param name="varTipos_de_Especialistas">Tipos_de_EspecialistasModel a insertar.</param>
        /// <returns>Modelo de tipo HttpResponseMessage con Id.</returns>
        [Authorize]
        public HttpResponseMessage Post(Tipos_de_Especialistas varTipos_de_Especialistas)
        {
            // ModelState holds the binding and validation errors for the request body. Invalid
            // input skips the service call but is still recorded, with a failure flag.
            if (ModelState.IsValid)
            {
    			
                // The initial value never reaches a response, because a ServiceException returns
                // from the catch before the final 200.
                string Id = "-1";

                try
                {
                   // The service's return value is kept as text for the response and parsed back
                   // with Convert.ToInt32 for the record id. For example, an Insert result of 17
                   // gives Id "17" and a record id of 17.
                   Id = Convert.ToString(service.Insert(varTipos_de_Especialistas));

                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT,
                                                                          "sp_InsTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), true, null);
                    // Only ServiceException is caught. If this Insert throws one after the row was
                    // added, the catch writes a second, failed record and answers 500 even though
                    // the insert went through.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                                                                          "sp_InsTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), false, e.Message);
                    // No new id exists on failure, so 0 is recorded as the record id.
                    serviceBitacora.Insert(bitacora);

                    // The exception message becomes the 500 body as plain content.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every error of every ModelState entry. An empty ErrorMessage falls back
                // to the exception text, which is the usual case when binding, not validation,
                // fails (such as text for an int field).
                List<string> errors =
                    (from m in this.ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
                    BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Especialistas",
                    new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), false, string.Join(",", errors.ToArray()));
                // The errors are joined with commas, so two messages "a" and "b" are stored as
                // "a,b".
                serviceBitacora.Insert(bitacora);


                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Actualiza un elemento del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <param name="id">Id a actualizar</param>
        /// <param name="varTipos_de_Especialistas">Tipos_de_EspecialistasModel con valores.</param>
        /// <returns>Modelo de tipo HttpResponseMessage con Id.</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipos_de_Especialistas varTipos_de_Especialistas)
        {
            // The route id must equal the body's Clave. For example, PUT with id 5 and Clave 6
            // takes the else branch and returns 400 with an empty error list, because the model
            // itself may be valid.
            if (ModelState.IsValid && id == varTipos_de_Especialistas.Clave)
            {
                string Id = "-1";

                try
                {
                    // The response carries Update's return value, while the records use the route
                    // id.
                    Id = Convert.ToString(service.Update(varTipos_de_Especialistas));

                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                                                                          "sp_UpdTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), true, null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {
                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                                                                          "sp_UpdTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), false, e.Message);
                    serviceBitacora.Insert(bitacora);

                    // A ServiceException answers 500 with its message, after the failure record is
                    // written.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors =
                    (from m in this.ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, 
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Especialistas",
                    new JavaScriptSerializer().Serialize(varTipos_de_Especialistas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Has no model check: the id alone is the input, and it is serialized on its own (5
        /// becomes "5") as the record payload.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string Id = "-1";

            try
            {
                // Delete's return value, converted to text, is the 200 body.
                Id = Convert.ToString(service.Delete(id));

                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                                                                      "sp_DelTipos_de_Especialistas", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                                                                      "sp_DelTipos_de_Especialistas", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza los datos generales de un elemento del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <param name="varTipos_de_Especialistas_Datos_Generales">Tipos_de_EspecialistasModel con valores.</param>
        /// <returns>Modelo de tipo HttpResponseMessage con Id.</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipos_de_Especialistas varTipos_de_Especialistas_Datos_Generales)
        {
                // Has no ModelState check and no route id. The body's Clave identifies the record
                // in both records, and they use the same name as Put,
                // "sp_UpdTipos_de_Especialistas".
                string Id = "-1";

                try
                {
                    Id = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Especialistas_Datos_Generales));

                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                                                                          "sp_UpdTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas_Datos_Generales), true, null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {
                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                                                                          "sp_UpdTipos_de_Especialistas", new JavaScriptSerializer().Serialize(varTipos_de_Especialistas_Datos_Generales), false, e.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene los datos generales de un elemento del tipo Tipos_de_Especialistas.
        /// </summary>
        /// <param name="id">Id del elemento a obtener.</param>
        /// <returns>Modelo de tipo Tipos_de_EspecialistasModel.</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paging query with a filter built from the id instead of GetByKey. For
            // example, id 12 gives the filter Tipos_de_Especialistas.Clave='12', with
            // startRowIndex 1 and maximumRows 1.
            Tipos_de_EspecialistasPagingModel geTeP =
                service.ListaSelAll(1, 1, "Tipos_de_Especialistas.Clave='" + id.ToString() + "'", "");

            // First() throws InvalidOperationException when no row matches, so an unknown id ends
            // in an unhandled exception rather than a 200.
            Tipos_de_Especialistas tipos_de_Especialistas1 = geTeP.Tipos_de_Especialistass.First();

            // Only Clave, Descripcion and Clave_Rol are copied into a fresh object, so every other
            // property is sent with its default value.
            Tipos_de_Especialistas oCliente = new Tipos_de_Especialistas();

            oCliente.Clave = tipos_de_Especialistas1.Clave;
            oCliente.Descripcion = tipos_de_Especialistas1.Descripcion;
            oCliente.Clave_Rol = tipos_de_Especialistas1.Clave_Rol;

            return Request.CreateResponse(HttpStatusCode.OK, oCliente, Configuration.Formatters.JsonFormatter);
        }
		
        /// <summary>
        /// Obtiene un ID.
        /// </summary>
        /// <returns>Modelo de tipo HttpResponseMessage con Id.</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_EspecialistasGenerateID()
        {
            // An empty model is inserted, and the key the service returns is the generated id
            // handed to the client.
            Tipos_de_Especialistas tipos_de_EspecialistasModel = new Tipos_de_Especialistas();

            string Id = "-1";
			
			try
            {
                // As in Post, the text result is parsed back with Convert.ToInt32 for the record.
                // A failure records 0 and returns 500.
                Id  = Convert.ToString(service.Insert(tipos_de_EspecialistasModel));
                
                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT,
                                                                          "sp_Tipos_de_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(tipos_de_EspecialistasModel), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                 //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                                                                          "sp_Tipos_de_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(tipos_de_EspecialistasModel), false, e.Message);
                 serviceBitacora.Insert(bitacora);
                    
                 return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }
		
        /// <summary>
        /// Unlike the other actions, the tunnel actions carry no Authorize attribute. The inner
        /// request, sent with the headers TokenManager builds from the given credentials, is what
        /// reaches the Authorize-protected action.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string result = String.Empty;
            // The headers are replaced as a whole with the collection TokenManager returns.
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Builds baseApi followed by "api/Tipos_de_Especialistas/GetAll".
            // WebClient.DownloadString throws WebException when the inner call answers with an
            // error status, and nothing here catches it.
            result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The inner JSON is parsed into models and serialized again by the JsonFormatter, so
            // the client receives a list rather than a string.
            var list = (new JavaScriptSerializer()).Deserialize<List<Zalrimex.Core.Classes.Tipos_de_Especialistas.Tipos_de_Especialistas>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string result = String.Empty;
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls the inner Get action with the id in the query string, then parses the reply
            // and serializes it again, as in GetAllTunnel.
            result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var module = (new JavaScriptSerializer()).Deserialize<Zalrimex.Core.Classes.Tipos_de_Especialistas.Tipos_de_Especialistas>(result);
            return Request.CreateResponse(HttpStatusCode.OK, module, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string result = String.Empty;
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set here because the inner body is passed through as text. The other
            // download tunnels keep WebClient's default encoding.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString, so quotes and spaces in a filter survive the query string. Web
            // API matches query names without regard to case, so they bind to ListaSelAll's where
            // and order.
            result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The inner JSON text is returned unparsed as text/plain, unlike the other tunnels,
            // which send their result through the JsonFormatter.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Tipos_de_Especialistas.Tipos_de_Especialistas emp, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";
                // The body is serialized with JavaScriptSerializer and sent as application/json to
                // the inner Post.
                string body = (new JavaScriptSerializer()).Serialize(emp);

                // The inner reply is already JSON text, for example "17" with its quotes. Creating
                // the response wraps it again as a JSON string, so the client receives "\"17\"".
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", body);
                
                var result = response;
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Tipos_de_Especialistas.Tipos_de_Especialistas emp, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";
                string body = (new JavaScriptSerializer()).Serialize(emp);

                // The model's Clave is used as the query id, so it always matches the body and
                // passes Put's id check.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", body);

                var result = response;
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                // Content-Type is set even though the DELETE body sent below is an empty string.
                client.Headers["Content-Type"] = "application/json";

                // UploadString is used so the DELETE verb can be given explicitly, and the inner
                // reply is wrapped as a JSON string, as in PostTunnel.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

                var result = response;
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

        }

    }
}
