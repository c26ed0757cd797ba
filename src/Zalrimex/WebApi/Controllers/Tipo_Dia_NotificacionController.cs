/*
 * Exposes HTTP endpoints to read, page, create, update and delete Tipo_Dia_Notificacion records,
 * handing storage to ITipo_Dia_NotificacionService and writing a log entry through
 * ISpartan_Bitacora_SQLService for each write attempt. Read actions return the service result as
 * JSON with status 200. Write actions call the service first, then build an entry with
 * BitacoraHelper.GetBitacora from the request, object_id, the record key, the SQL kind and a
 * procedure name, and insert it on success and on a caught ServiceException. Tunnel actions turn a
 * user and password into auth headers with TokenManager and call this controller's own authorized
 * routes over HTTP, at DBBaseURL plus ApiControllerUrl.
 */
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipo_Dia_Notificacion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_Dia_Notificacion;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Each action that changes data logs its outcome before responding, so a failure in the
    /// logging call also fails the request.
    /// </summary>
    public class Tipo_Dia_NotificacionController : BaseApiController
    {

        ITipo_Dia_NotificacionService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so all instances share it; the tunnel actions read it to build the address of
        /// this controller's routes.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }
        /// <summary>
        /// Base address for the tunnel calls, read from configuration once per controller instance.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44698;
        public Tipo_Dia_NotificacionController(ITipo_Dia_NotificacionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, the indexer returns null and ToString throws, so
            // construction fails. The value is joined directly to "api/Tipo_Dia_Notificacion",
            // which has no leading slash, so the setting needs its own trailing "/".
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            // Reassigned on every construction, always to the same route prefix.
            ApiControllerUrl = "api/Tipo_Dia_Notificacion";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch: the response is 200 with whatever the service returns
            // for this key.
            Tipo_Dia_Notificacion tipo_dia_notificacion =
                service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, tipo_dia_notificacion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_Dia_Notificacion> tipo_dia_notificacions =
                service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, tipo_dia_notificacions, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Runs two service calls: one fetches the requested page, the other counts every row
            // matching the same filter, ignoring order. RowCount therefore holds the total across
            // all pages, not the page size. Get_Datos_Generales calls the same paging method with
            // 1 and 1 to fetch a single row.
            Tipo_Dia_NotificacionPagingModel listaTipo_Dia_Notificacion =
                                service.ListaSelAll(startRowIndex, maximumRows, where, order);
            listaTipo_Dia_Notificacion.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, listaTipo_Dia_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_Dia_Notificacion> tipo_dia_notificacions =
                service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, tipo_dia_notificacions, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Filter and order text go to the service unchanged.
            IList<Tipo_Dia_Notificacion> tipo_dia_notificacions =
                service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, tipo_dia_notificacions, Configuration.Formatters.JsonFormatter);
        }

        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_Dia_NotificacionGenerateID()
        {
            // Inserts an entity with only default values so the store hands back a new key, which
            // is returned to the caller as a string.
            Tipo_Dia_Notificacion n = new Tipo_Dia_Notificacion();
            String retvalStr = "-1";
            try
            {
                // The key is turned into a string and then parsed back with Convert.ToInt32 for
                // the log entry. Only ServiceException is caught, so a FormatException from that
                // parse or any error from the log insert propagates out of the action.
                retvalStr = Convert.ToString(service.Insert(n));

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    Convert.ToInt32(retvalStr),
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Tipo_Dia_NotificacionGenerateID",
                    new JavaScriptSerializer().Serialize(n),
                    true,
                    null
                );
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // No key was produced, so the entry uses 0 as the record key; the action then
                // answers 500 with the exception text.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Tipo_Dia_NotificacionGenerateID",
                    new JavaScriptSerializer().Serialize(n),
                    true,
                    null
                );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retvalStr, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage Post(Tipo_Dia_Notificacion varTipo_Dia_Notificacion)
        {

            // Only a bound model with no validation errors reaches the insert; otherwise the
            // request is logged and rejected with 400.
            if (this.ModelState.IsValid)
            {
                String retvalStr = "-1";
                try
                {
                    // The response body is the service's insert result as a string, for example
                    // "12" if the new key is 12.
                    retvalStr = Convert.ToString(service.Insert(varTipo_Dia_Notificacion));

                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        Convert.ToInt32(retvalStr),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsTipo_Dia_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                        true,
                        null
                    );
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsTipo_Dia_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                        true,
                        null
                    );
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retvalStr, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects one text per model error: its ErrorMessage, or the message of its
                // exception when ErrorMessage is empty.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty
                                            ? err.ErrorMessage
                                            : err.Exception.Message).ToList();

                // Logged as a failure, with the messages joined by commas, for example "A,B" for
                // errors A and B, before the 400 response carries the list itself.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_InsTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                    false,
                    String.Join(",", errorList.ToArray())
                );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_Dia_Notificacion varTipo_Dia_Notificacion)
        {
            // The route id must equal the body's Clave. With id 5 and Clave 6 on a valid model,
            // control goes to the else branch, where errorList is empty, so the log message is ""
            // and the 400 body is an empty list.
            if (ModelState.IsValid && id == varTipo_Dia_Notificacion.Clave)
            {
                String retvalStr = "-1";
                try
                {
                    // The response carries the service's update result converted to a string.
                    retvalStr = Convert.ToString(service.Update(varTipo_Dia_Notificacion));

                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_Dia_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                        true,
                        null
                    );
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Unlike the insert actions, a caught failure here is logged with false and
                    // the exception message.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_Dia_Notificacion",
                        new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                        false,
                        ex.Message
                    );
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retvalStr, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Reached both for validation errors and for an id mismatch; only the former
                // produces messages.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty
                                            ? err.ErrorMessage
                                            : err.Exception.Message).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion),
                    false,
                    String.Join(",", errorList.ToArray())
                );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Deletes by key alone; no body is read.
            String retvalStr = "-1";
            try
            {
                retvalStr = Convert.ToString(service.Delete(id));

                // The logged payload is the id itself serialized as JSON, for example 7, not a
                // full record.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(id),
                    true,
                    null
                );
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message
                );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retvalStr, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// No model-state check and no route id: the key comes only from the body's Clave, and the
        /// log entry uses the same procedure name as the full Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_Dia_Notificacion varTipo_Dia_Notificacion_Datos_Generales)
        {
            // Only ServiceException is handled; any other error propagates without a log entry.
            String retvalStr = "-1";
            try
            {
                retvalStr = Convert.ToString(service.Update_Datos_Generales(varTipo_Dia_Notificacion_Datos_Generales));

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    varTipo_Dia_Notificacion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion_Datos_Generales),
                    true,
                    null
                );
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    varTipo_Dia_Notificacion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdTipo_Dia_Notificacion",
                    new JavaScriptSerializer().Serialize(varTipo_Dia_Notificacion_Datos_Generales),
                    false,
                    ex.Message
                );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retvalStr, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter on Clave from the id, then takes the first row of a one-row page.
            // First throws InvalidOperationException when no row matches, and nothing here catches
            // it.
            Tipo_Dia_Notificacion entity = service.ListaSelAll(1, 1, "Tipo_Dia_Notificacion.Clave='" + id + "'", "").Tipo_Dia_Notificacions.First();

            // A fresh object receives only Clave and Descripcion, so every other property in the
            // response keeps its default value.
            Tipo_Dia_Notificacion datosGenerales = new Tipo_Dia_Notificacion();
            datosGenerales.Clave = entity.Clave;
            datosGenerales.Descripcion = entity.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, datosGenerales, Configuration.Formatters.JsonFormatter);
        }

        #region "TUNNEL METHODS"
        /// <summary>
        /// The tunnel actions carry no Authorize attribute; the caller's user and password become
        /// auth headers for an HTTP call to this controller's authorized routes.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws a WebException when the called route answers with an error status,
            // and this action does not catch it.
            string resultado = token.DownloadString(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/GetAll");
            var serializer = new JavaScriptSerializer();
            // The JSON text is parsed into objects and then serialized again by the JSON
            // formatter.
            var resultadoList = serializer.Deserialize<List<Tipo_Dia_Notificacion>>(resultado);
            return Request.CreateResponse(HttpStatusCode.OK, resultadoList, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string resultado = token.DownloadString(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/Get?id=" + id);
            var serializer = new JavaScriptSerializer();
            var resultadoList = serializer.Deserialize<Tipo_Dia_Notificacion>(resultado);
            // A JSON null from the called route deserializes to null and is returned with status
            // 200.
            return Request.CreateResponse(HttpStatusCode.OK, resultadoList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            token.Encoding = System.Text.Encoding.UTF8;//Se corrige este parametro para convertir correctamente el charset de UTF8
            // Where and Order are escaped and appended only when non-empty, so a blank filter
            // sends just the two paging numbers.
            string resultado = token.DownloadString(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows="
                + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
            );
            // The called route's JSON is passed through as plain text, without being parsed as in
            // the other tunnel actions.
            var results = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(resultado, System.Text.Encoding.UTF8, "text/plain")
            };
            return results;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_Dia_Notificacion emp, String user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Marking the body as JSON lets the called Post action bind the record from it.
            token.Headers[HttpRequestHeader.ContentType] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The called Post already answers with a JSON string, so the text returned here is
            // wrapped as a JSON string a second time.
            string resultado = token.UploadString(new Uri(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_Dia_Notificacion emp, String user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            token.Headers[HttpRequestHeader.ContentType] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The query id is taken from the record's own Clave, so the called Put's id check
            // always sees matching values.
            string resultado = token.UploadString(new Uri(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            var token = new WebClient();
            token.Headers = TokenManager.GetAuthenticationHeader(user, password);
            token.Headers[HttpRequestHeader.ContentType] = "application/json";
            // The called Delete takes its key from the query; the request body is empty.
            string resultado = token.UploadString(new Uri(this.baseApi + Tipo_Dia_NotificacionController.ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
