/*
 * Exposes create, read, update and delete endpoints for Tipo_Frecuencia_Notificacion records,
 * passing each one to the injected service and answering with JSON. Every write endpoint (insert,
 * update, delete, ID generation) also builds an entry with BitacoraHelper.GetBitacora and stores
 * it through the audit service, whether the call succeeds or raises a ServiceException. The Tunnel
 * endpoints carry no Authorize attribute. They take a user and password, get an authentication
 * header from TokenManager, and call this same controller over HTTP at baseApi plus
 * ApiControllerUrl. Both values must be set before any tunnel call runs: the constructor sets the
 * static route and config supplies the base address.
 */
using Autofac;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_Frecuencia_Notificacion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive through the constructor, so a container must register implementations
    /// of both interfaces before Web API can build this controller.
    /// </summary>
    public class Tipo_Frecuencia_NotificacionController : BaseApiController
    {
        #region Propiedades
        /// <summary>
        /// Passed as the object identifier on every audit entry this controller writes, so all of
        /// its log rows share this value.
        /// </summary>
        private static int object_id = 44697;
        Zalrimex.Services.Tipo_Frecuencia_Notificacion.ITipo_Frecuencia_NotificacionService service;
        Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read once per controller instance from the DBBaseURL app setting; if that key is absent
        /// the indexer yields null and ToString throws, so construction fails. The tunnel URLs join
        /// this value directly to "api/...", so it must end with a slash.
        /// </summary>
        public string baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
        /// <summary>
        /// Static, so every instance shares it; each constructor run assigns the same route again,
        /// and the tunnel methods read it to build their target URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Builder
        public Tipo_Frecuencia_NotificacionController(Zalrimex.Services.Tipo_Frecuencia_Notificacion.ITipo_Frecuencia_NotificacionService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            ApiControllerUrl = "api/Tipo_Frecuencia_Notificacion";
        }
        #endregion

        #region API_Methods
        /// <summary>
        /// Select Tipo_Frecuencia_Notificacion
        /// </summary>
        /// <param name="id">Int32</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed through to the service unchanged; the entity, or
            // whatever the service returns for a missing key, is serialized as is.
            var varTipo_Frecuencia_Notificacion = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// SelAll de Tipo_Frecuencia_Notificacion
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Web API picks this overload when the request has no where or order query values;
            // with both present it picks GetAll(where, order).
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion> varTipo_Frecuencia_Notificacion = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // Gets one page of rows for the given filter and sort order; empty strings are the
            // defaults when the client omits them.
            var varTipo_Frecuencia_Notificacion = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a separate count query using the same filter, so the client
            // gets the total across all pages. For example, 25 matches read with maximumRows 10
            // return 10 rows and RowCount 25.
            varTipo_Frecuencia_Notificacion.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Select Tipo_Frecuencia_Notificacions
        /// </summary>
        /// <returns>HttpResponseMessage JSON</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but it calls the service's SelAllComplete query rather than
            // SelAll.
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion> varTipo_Frecuencia_Notificacion = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            // The where and order strings go to the service unchanged, so their syntax is whatever
            // the service's SelAll accepts.
            IList<Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion> varTipo_Frecuencia_Notificacion = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        #region POST
        /// <summary>
        /// Insert Tipo_Frecuencia_Notificacion
        /// </summary>
        /// <param name="varTipo_Frecuencia_Notificacion">Tipo_Frecuencia_Notificacion</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion varTipo_Frecuencia_Notificacion)
        {
            // Starts at "-1"; any path that reaches the OK response has already replaced it with
            // the inserted key.
            string result = "-1";
            if (ModelState.IsValid)
            {
                try
                {
                    // The service returns the new key, which is converted to a string for the
                    // response and parsed back to an int for the audit entry; a non-numeric result
                    // would make Convert.ToInt32 throw.
                    result = Convert.ToString(service.Insert(varTipo_Frecuencia_Notificacion));
                    // A successful insert is audited with the new key, the procedure name, the
                    // entity serialized by JavaScriptSerializer and a true success flag.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), true, null);
                    serviceBitacora.Insert(varBitacoraIns);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is caught here, so other exception types skip the
                    // audit and propagate. The failure entry uses key 0 because no key was
                    // created, and stores the exception message.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), false, ex.Message);
                    serviceBitacora.Insert(varBitacoraIns);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into a list of strings, using the exception
                // message whenever ErrorMessage is empty. For example, two invalid fields give two
                // strings.
                var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The audit entry joins the errors with commas, so errors "A" and "B" are stored
                // as "A,B", while the client receives the list itself with status 400.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varBitacoraIns);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        #endregion
        #region PUT
        /// <summary>
        /// Update Tipo_Frecuencia_Notificacion
        /// </summary>
        /// <param name="id">Tipo_Frecuencia_Notificacion ID</param>
        /// <param name="varTipo_Frecuencia_Notificacion">Tipo_Frecuencia_Notificacion Object</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion varTipo_Frecuencia_Notificacion)
        {
            string result = "-1";
            // Proceeds only when the body validates and its Clave equals the route id. For
            // example, PUT with id 5 and Clave 7 falls to the else branch; because the model
            // itself is valid, the error list there is empty.
            if (ModelState.IsValid && id == varTipo_Frecuencia_Notificacion.Clave)
            {
                try
                {
                    result = Convert.ToString(service.Update(varTipo_Frecuencia_Notificacion));
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), true, null);
                    serviceBitacora.Insert(varBitacoraIns);
                }
                catch (ServiceException ex)
                {
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), false, ex.Message);
                    serviceBitacora.Insert(varBitacoraIns);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When the refusal came only from an id mismatch, this list is empty, so the 400
                // body is an empty array and the audit message is an empty string.
                var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varBitacoraIns);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // The id itself is serialized as the audit payload, so deleting key 12 records
                // "12".
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varBitacoraIns);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varBitacoraIns);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        /// <summary>
        /// Update Tipo_Frecuencia_Notificacion
        /// </summary>
        /// <param name="varTipo_Frecuencia_Notificacion_Datos_Generales">Tipo_Frecuencia_Notificacion Object</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion varTipo_Frecuencia_Notificacion_Datos_Generales)
        {
            // Unlike Put, this runs with no model-state check and no comparison against a route
            // id; the body's Clave is the only key used.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_Frecuencia_Notificacion_Datos_Generales));
                // The audit entry uses the body's Clave and the same procedure name as Put, so log
                // rows from both update paths look alike apart from their payloads.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Frecuencia_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion_Datos_Generales), true, null);
                serviceBitacora.Insert(varBitacoraIns);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Frecuencia_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Frecuencia_Notificacion", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varBitacoraIns);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches at most one row by Clave through the paged query; First throws
            // InvalidOperationException when no row matches, so an unknown id fails here and never
            // reaches the response.
            Tipo_Frecuencia_Notificacion varTipo_Frecuencia_Notificacion = service.ListaSelAll(1, 1, "Tipo_Frecuencia_Notificacion.Clave='" + id.ToString() + "'", "").Tipo_Frecuencia_Notificacions.First();
            // Copies only Clave and Descripcion into a new object, so any other properties of the
            // fetched record are left out of the response.
            Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion data = new Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion
            {
                Clave = varTipo_Frecuencia_Notificacion.Clave,
                Descripcion = varTipo_Frecuencia_Notificacion.Descripcion
            };

            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region Metodos Auxiliares Para Uso Interno
        #endregion

        #region Metodos Comunes
        //GenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_Frecuencia_NotificacionGenerateID()
        {
            // An entity with only default property values is inserted, so the call's purpose is to
            // obtain a new key from the service.
            Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion varTipo_Frecuencia_Notificacion = new Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion.Tipo_Frecuencia_Notificacion();
            string result = "-1";
            try
            {
                // On success the new key is returned as a string and also recorded as the audit
                // key; a ServiceException makes the catch record key 0 instead.
                result = Convert.ToString(service.Insert(varTipo_Frecuencia_Notificacion));
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_Frecuencia_NotificacionGenerateID", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), true, null);
                serviceBitacora.Insert(varBitacoraIns);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_Frecuencia_NotificacionGenerateID", new JavaScriptSerializer().Serialize(varTipo_Frecuencia_Notificacion), false, ex.Message);
                serviceBitacora.Insert(varBitacoraIns);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
        #region Tunnel
        /// <summary>
        /// The tunnel methods have no Authorize attribute; the caller's credentials become a header
        /// on an internal call to the matching authorized endpoint.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // TokenManager builds the header collection from the given user and password;
            // WebClient throws a WebException if the internal call returns a non-success status.
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Tipo_Frecuencia_Notificacion> lstTipo_Frecuencia_Notificacion = new JavaScriptSerializer().Deserialize<List<Tipo_Frecuencia_Notificacion>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lstTipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id is appended unencoded, which is enough for an int; the JSON that comes back
            // is deserialized into a single entity and serialized again as the response.
            var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Tipo_Frecuencia_Notificacion tipo_Frecuencia_Notificacion = new JavaScriptSerializer().Deserialize<Tipo_Frecuencia_Notificacion>(json);
            return Request.CreateResponse(HttpStatusCode.OK, tipo_Frecuencia_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, string user, string password)
        {
            // UTF-8 encoding is set so that non-ASCII text in the downloaded JSON is decoded
            // correctly.
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are escaped with Uri.EscapeDataString and dropped entirely when null
            // or empty, so the target endpoint falls back to its empty-string defaults.
            string json = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downloaded JSON is passed on as plain text without being parsed, so the caller
            // receives exactly the body the inner ListaSelAll produced.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_Frecuencia_Notificacion emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var data = new JavaScriptSerializer().Serialize(emp);
            // The string returned by the inner Post (the new key, or its error body on a status
            // that WebClient does not treat as a failure) is wrapped again as a JSON value.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_Frecuencia_Notificacion emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var data = new JavaScriptSerializer().Serialize(emp);
            // The Id query value comes from emp.Clave, so the inner Put's check that the route id
            // matches the body always passes for this call.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int32 id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; the id travels only in the query string.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion

    }
}
