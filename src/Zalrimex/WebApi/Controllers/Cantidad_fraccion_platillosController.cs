using Newtonsoft.Json;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Cantidad_fraccion_platillos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Cantidad_fraccion_platillos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Web API controller for Cantidad_fraccion_platillos. Each write action records one
    /// Spartan_Bitacora_SQL entry through serviceBitacora, whether the service call succeeds or
    /// throws ServiceException. The Tunnel region forwards calls to the instance at baseApi using
    /// credentials passed per call.
    /// </summary>
    public class Cantidad_fraccion_platillosController : BaseApiController
    {
        /// <summary>
        /// Se declara el servicio de Cantidad_fraccion_platillos
        /// </summary>
        ICantidad_fraccion_platillosService service;
        /// <summary>
        /// Audit log service. Every Insert, Update and Delete below writes its entry only after the
        /// main service call has returned or thrown.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Joined directly to ApiControllerUrl with no separator, so the DBBaseURL setting needs a
        /// trailing slash to form a valid URL.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so all controller instances share it. Every constructor sets it to the same
        /// value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// id del objeto para bitacora
        /// </summary>
        static int object_id = 44554;

        /// <summary>
        /// Constructor de Cantidad_fraccion_platillosController que recibe los parámetros necesarios para instanciar el servicio de Cantidad_fraccion_platillos
        /// </summary>
        /// <param name="service">Servicio de Cantidad_fraccion_platillos</param>
        /// <param name="bitacoraService">Servicio de bitacora</param>
        public Cantidad_fraccion_platillosController(ICantidad_fraccion_platillosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, AppSettings yields null and ToString throws, so the
            // controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Cantidad_fraccion_platillos";
        }

        /// <summary>
        /// Consulta una Cantidad_fraccion_platillos por su llave primaria
        /// </summary>
        /// <param name="id">Id de la Cantidad_fraccion_platillos</param>
        /// <returns>Retorna la Cantidad_fraccion_platillos</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Se consulta la Cantidad_fraccion_platillos por su llave primaria
            Cantidad_fraccion_platillos varCantidad_fraccion_platillos = service.GetByKey(id, false);

            // Se regresa la Cantidad_fraccion_platillos
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_fraccion_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Consulta todos los Cantidad_fraccion_platillos
        /// </summary>
        /// <returns>Retorna la lista de Cantidad_fraccion_platillos</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Se consulta la lista de Cantidad_fraccion_platillos
            IList<Cantidad_fraccion_platillos> lstCantidad_fraccion_platillos = service.SelAll(false);

            // Se regresa la lista de Cantidad_fraccion_platillos
            return Request.CreateResponse(HttpStatusCode.OK, lstCantidad_fraccion_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///  Consulta las claves y descripciones de todos las Cantidad_fraccion_platillos en base de datos para llenar la grid con paginacion
        /// </summary>
        /// <param name="startRowIndex">Indice para la paginacion</param>
        /// <param name="maximumRows">Numero de registros para la consulta</param>
        /// <param name="where">Filtros para la consulta</param>
        /// <param name="order">Ordenamiento para la consulta</param>
        /// <returns>Retorna la lista de Cantidad_fraccion_platillos</returns>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Se consulta la lista de Cantidad_fraccion_platillos            
            Cantidad_fraccion_platillosPagingModel CESpartan = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // Se consulta el numero total de Cantidad_fraccion_platillos 
            CESpartan.RowCount = service.ListaSelAllCount(where);

            // Se regresa la lista de Cantidad_fraccion_platillos        
            return Request.CreateResponse(HttpStatusCode.OK, CESpartan, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Consulta todos las Cantidad_fraccion_platillos Completos: Padre e Hijos
        /// </summary>
        /// <returns>Retorna la lista de Cantidad_fraccion_platillos</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Se consulta la lista de Cantidad_fraccion_platillos
            IList<Cantidad_fraccion_platillos> lstCantidad_fraccion_platillos = service.SelAllComplete(false);

            // Se regresa la lista de Cantidad_fraccion_platillos
            return Request.CreateResponse(HttpStatusCode.OK, lstCantidad_fraccion_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Consulta todos las Cantidad_fraccion_platillos
        /// </summary>
        /// <param name="where">Filtros para la consulta</param>
        /// <param name="order">Ordenamiento para la consulta</param>
        /// <returns>Retorna la lista de Cantidad_fraccion_platillos</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Se consulta la lista de Cantidad_fraccion_platillos
            IList<Cantidad_fraccion_platillos> lstCantidad_fraccion_platillos = service.SelAll(false, where, order);

            // Se regresa la lista de Cantidad_fraccion_platillos
            return Request.CreateResponse(HttpStatusCode.OK, lstCantidad_fraccion_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para insertar un nuevo registro
        /// </summary>
        /// <param name="varCantidad_fraccion_platillos">Objeto Cantidad_fraccion_platillos</param>
        /// <returns>Retorna el id generado por base de datos</returns>
        [Authorize]
        public HttpResponseMessage Post(Cantidad_fraccion_platillos varCantidad_fraccion_platillos)
        {
            // Se valida que el modelo sea valido            
            if (ModelState.IsValid)
            {
                string id = "-1";

                // Only ServiceException is caught here. Any other exception leaves the action
                // without an audit entry.
                try
                {
                    // Se inserta el registro
                    id = Convert.ToString(service.Insert(varCantidad_fraccion_platillos));

                    // Se registra en bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), true, null);
                    // Written after the insert, so the entry carries the generated id.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                // Excepciones                
                catch (ServiceException ex)
                {
                    // Se registra en bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), true, null);
                    // No id was generated on failure, so the entry records 0.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                    // Si hay una excepcion se regresa la excepcion
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Regresa el id generado
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Get the error messages from ModelState.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), false, String.Join(",", messages.ToArray()));
                // The rejected model is logged with the success flag false and its messages joined
                // with commas. Nothing reaches the service.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Se regresa mensaje de el modelo es invalido
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        /// <summary>
        /// Metodo para actualizar un Cantidad_fraccion_platillos
        /// </summary>
        /// <param name="id">Id de la Cantidad_fraccion_platillos</param>
        /// <param name="varCantidad_fraccion_platillos">Objeto Cantidad_fraccion_platillos</param>
        /// <returns>Retorna el resultado de la operación</returns>
        [HttpPut, Authorize]
        public HttpResponseMessage Put(int id, Cantidad_fraccion_platillos varCantidad_fraccion_platillos)
        {
            // Se valida que el modelo sea valido
            if (ModelState.IsValid && id == varCantidad_fraccion_platillos.Folio)
            {
                string regreso = "-1";

                // The if above sends a valid model whose Folio differs from the route id into the
                // else branch as well.
                try
                {
                    // Se actualiza
                    regreso = Convert.ToString(service.Update(varCantidad_fraccion_platillos));

                    // Se registra en bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), true, null);
                    // The entry records the route id, which the if above has matched to Folio.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                // Excepciones              
                catch (ServiceException ex)
                {

                    // Se registra en bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), false, ex.Message);
                    // The failure entry keeps the route id and stores ex.Message as the error
                    // text.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                    // Si hay una excepcion se regresa la excepcion
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // regreso is the Update result converted to a string. The catch returns before the
                // "-1" default could be sent.
                return Request.CreateResponse(HttpStatusCode.OK, regreso, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Get the error messages from ModelState.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), false, String.Join(",", messages.ToArray()));
                // A valid model with a mismatched id also arrives here. messages is then empty, so
                // the log gets an empty string and the response is BadRequest with an empty list.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Se regresa mensaje de el modelo es invalido
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        /// <summary>
        /// Deletes by id with no model validation. The serialized id itself is the logged payload.
        /// </summary>
        [HttpDelete, Authorize]
        public HttpResponseMessage Delete(int id)
        {
            // Se valida que el modelo sea valido
            string regreso = "-1";

            // As in Post, only ServiceException is logged and turned into a 500 response.
            try
            {
                // Se elimina
                regreso = Convert.ToString(service.Delete(id));

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            // Excepciones              
            catch (ServiceException ex)
            {

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Si hay una excepcion se regresa la excepcion
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, regreso, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Partial update with no ModelState check and no route id. Folio from the body selects the
        /// record and is also the audit id. It is logged under the same procedure name as the full
        /// Put.
        /// </summary>
        [HttpPut, Authorize]
        public HttpResponseMessage Put_Datos_Generales(Cantidad_fraccion_platillos varCantidad_fraccion_platillos_Datos_Generales)
        {
            string regreso = "-1";

            try
            {
                // Se actualiza
                regreso = Convert.ToString(service.Update_Datos_Generales(varCantidad_fraccion_platillos_Datos_Generales));

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varCantidad_fraccion_platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos_Datos_Generales), true, null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            // Excepciones              
            catch (ServiceException ex)
            {
                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varCantidad_fraccion_platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCantidad_fraccion_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Si hay una excepcion se regresa la excepcion
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, regreso, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks ListaSelAll for one row starting at index 1, filtered by Folio. The int id
            // renders as digits only, e.g. 7 gives "Cantidad_fraccion_platillos.Folio='7'".
            // First() throws InvalidOperationException when no row matches.
            Cantidad_fraccion_platillos varCantidad_fraccion_platillos = service.ListaSelAll(1, 1, "Cantidad_fraccion_platillos.Folio='" + id.ToString() + "'", "").Cantidad_fraccion_platilloss.First();

            // Only Folio and Cantidad are copied, so every other property goes out with its
            // default value.
            Cantidad_fraccion_platillos varCantidad_fraccion_platillosIA = new Cantidad_fraccion_platillos();
            varCantidad_fraccion_platillosIA.Folio = varCantidad_fraccion_platillos.Folio;
            varCantidad_fraccion_platillosIA.Cantidad = varCantidad_fraccion_platillos.Cantidad;
            
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_fraccion_platillosIA, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para generar un nuevo id para el Cantidad_fraccion_platillos
        /// </summary>
        /// <returns>Retorna el nuevo id generado</returns>
        [Authorize, HttpGet]
        public HttpResponseMessage Cantidad_fraccion_platillosGenerateID()
        {
            // An empty entity is inserted to obtain the next id, so each call creates a row.
            Cantidad_fraccion_platillos varCantidad_fraccion_platillos = new Cantidad_fraccion_platillos();
            string id = "-1";

            try
            {
                // Se consulta el siguiente id disponible
                id = Convert.ToString(service.Insert(varCantidad_fraccion_platillos));

                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_Cantidad_fraccion_platillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), true, null);
                // Logged under the GenerateID procedure name, unlike Post, even though
                // service.Insert does the work.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            // Excepciones                
            catch (ServiceException ex)
            {
                // Se registra en bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Cantidad_fraccion_platillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_fraccion_platillos), true, null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Si hay una excepcion se regresa la excepcion
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // Regresa el id generado
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnel Web.Api


        /// <summary>
        /// Tunnel: calls GetAll on the baseApi instance with a token header built from user and
        /// password. The result is deserialized and then serialized again for the reply.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient oPagina = new System.Net.WebClient();
            oPagina.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // WebClient.DownloadString throws WebException on a non-success status. Nothing
            // catches it here, so it propagates.
            var html = oPagina.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // Expects the remote body to be a JSON array. A single object or error text makes
            // Deserialize throw.
            List<Cantidad_fraccion_platillos> Cantidad_fraccion_platillossReturn = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Cantidad_fraccion_platillos>>(html);

            return Request.CreateResponse(HttpStatusCode.OK, Cantidad_fraccion_platillossReturn, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient oPagina = new System.Net.WebClient();
            oPagina.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is an int, so it can be appended to the query string without escaping.
            var html = oPagina.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            Cantidad_fraccion_platillos Cantidad_fraccion_platillosReturn = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Cantidad_fraccion_platillos>(html);

            return Request.CreateResponse(HttpStatusCode.OK, Cantidad_fraccion_platillosReturn, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike the other tunnels, the remote JSON is passed through verbatim as text/plain and
        /// never deserialized.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set so non-ASCII text in the remote response decodes correctly.
            client.Encoding = Encoding.UTF8;
            // Where and Order are left out when null or empty and otherwise percent-encoded. For
            // example, Where "Folio=5" is sent as "&Where=Folio%3D5".
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Tunnel for Post. The body is re-serialized and sent as JSON to the remote Post action.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Cantidad_fraccion_platillos emp, string user, string password)
        {
            System.Net.WebClient oPagina = new System.Net.WebClient();
            oPagina.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Must follow the Headers assignment above. That assignment replaces the whole
            // collection, so setting Content-Type first would lose it.
            oPagina.Headers["Content-Type"] = "application/json";
            string jsonData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // strRes is the raw remote body. Returning it through the JSON formatter wraps it as a
            // JSON string again, so a quoted id from the remote arrives escaped inside another
            // string.
            var strRes = oPagina.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, strRes, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Cantidad_fraccion_platillos emp, string user, string password)
        {
            System.Net.WebClient oPagina = new System.Net.WebClient();
            oPagina.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            oPagina.Headers["Content-Type"] = "application/json";
            string jsonData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The remote id comes from emp.Folio, so the remote Put's id == Folio check always
            // holds for the body sent.
            var strRes = oPagina.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, strRes, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient oPagina = new System.Net.WebClient();
            oPagina.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            oPagina.Headers["Content-Type"] = "application/json";
            // UploadString issues the DELETE with an empty body. The id travels only in the query
            // string.
            string strRes = oPagina.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, strRes, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
