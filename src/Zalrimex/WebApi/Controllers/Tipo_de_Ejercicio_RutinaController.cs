/*
 * Exposes HTTP endpoints that read, page, insert, update and delete records of one entity type by
 * handing each call to an injected service. Reads send the service result back as JSON. Each write
 * wraps the service call in a try block, then builds a log entry through BitacoraHelper from the
 * static object_id, a stored procedure name and the serialized payload, and inserts it whether the
 * call returned or threw a ServiceException. A second group of tunnel actions calls this same
 * controller over HTTP with WebClient, using headers built from a user and password, and relays
 * the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using System.Net.Http.Headers;
using System.Web;

using Zalrimex.Services.Spartan_Bitacora_SQL;

using Zalrimex.Core.Classes.Tipo_de_Ejercicio_Rutina;
using Zalrimex.Services.Tipo_de_Ejercicio_Rutina;
using System.Configuration;

using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive only through the constructor, so the application's dependency resolver
    /// must be able to supply them.
    /// </summary>
    public class Tipo_de_Ejercicio_RutinaController : BaseApiController
    {
        private ITipo_de_Ejercicio_RutinaService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        //url del controlador apenas
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Each construction also resets the static ApiControllerUrl, which the tunnel actions
        /// append to baseApi to form the target address.
        /// </summary>
        public Tipo_de_Ejercicio_RutinaController(ITipo_de_Ejercicio_RutinaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The tunnel actions join this value directly to "api/Tipo_de_Ejercicio_Rutina", so
            // the setting must end with a slash. A missing key makes ToString throw a
            // NullReferenceException here, which fails construction.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            //este lo uso apenas
            ApiControllerUrl = "api/Tipo_de_Ejercicio_Rutina";
        }

        /// <summary>
        /// Passed as the object identifier to every log entry this controller writes.
        /// </summary>
        private static int object_id = 44603;

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200; there is no separate not-found
            // branch.
            Tipo_de_Ejercicio_Rutina var = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            
        }

        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count query that uses only the where filter, so
            // RowCount covers all matching rows, not just the page. For example, with 45 matches
            // and maximumRows 10, the page holds at most 10 rows while RowCount is 45.
            result.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

/// <summary>
/// Overloads GetAll; Web API selects this one when both where and order appear in the query string.
/// </summary>
[System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

[System.Web.Http.Authorize]
        public HttpResponseMessage Post(Tipo_de_Ejercicio_Rutina varTipo_de_Ejercicio_Rutina)
        {
            // An invalid model state skips the service entirely and goes to the else branch below,
            // which still writes a log entry.
            if (this.ModelState.IsValid)
            {
                string id = "-1";
                try
                {
                    // The key returned by Insert is kept as a string for the response and
                    // converted back to int for the log entry.
                    id = Convert.ToString(service.Insert(varTipo_de_Ejercicio_Rutina));

                    var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), true, null);
                    serviceBitacora.Insert(log);
                }

                catch (ServiceException ex)
                {
                    // No key exists when Insert throws, so the entry uses 0 as the record id.
                    var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), true, null);

                    serviceBitacora.Insert(log);

                    // Only ServiceException is caught here; any other exception escapes without a
                    // log entry and is handled by the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // On success the body is the new key as a JSON string, for example "17".
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //recolectamos mensajes de error personalizados + mensajes de error del sistema
                List<string> messages = (from m in this.ModelState
                                         from err in m.Value.Errors
                                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Enviamos error + descripción
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_InsTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), false, string.Join(",", messages.ToArray()));

                serviceBitacora.Insert(log);

                // messages holds one text per model error: its ErrorMessage, or the exception's
                // message when ErrorMessage is empty.
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
                
            }
        }

[System.Web.Http.HttpPut]
[System.Web.Http.Authorize]
        public HttpResponseMessage Put(int id, Tipo_de_Ejercicio_Rutina varTipo_de_Ejercicio_Rutina)
        {
            // The request needs both a valid model state and a route id that matches the body's
            // Folio. With a valid state but id 5 against Folio 6, the else branch answers 400 with
            // an empty messages list.
            if (this.ModelState.IsValid && id == varTipo_de_Ejercicio_Rutina.Folio)
            {
                string result = "-1";

                try
                {
                    result = Convert.ToString(service.Update(varTipo_de_Ejercicio_Rutina));

                    var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), true, null);

                    serviceBitacora.Insert(log);
                }
                catch (ServiceException ex)
                {
                    // The failure entry records false and the exception message, and keeps the
                    // route id because the target record already exists.
                    var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), false, ex.Message);

                    serviceBitacora.Insert(log);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //recolectamos mensajes de error personalizados + mensajes de error del sistema
                List<string> messages = (from m in this.ModelState
                                         from err in m.Value.Errors
                                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Enviamos error + descripción
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina), false, string.Join(",", messages.ToArray()));

                // The log entry carries the comma-joined model error texts as its detail.
                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

[System.Web.Http.HttpDelete]
[System.Web.Http.Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";

            try
            {
                result = Convert.ToString(service.Delete(id));

                // No body is received here, so the logged payload is the id itself, serialized as
                // a JSON number.
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // The body is Delete's return value converted to text.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

/// <summary>
/// Unlike Put, this action takes no route id and does not check model state; the Folio inside the
/// body selects the record.
/// </summary>
[System.Web.Http.HttpPut]
[System.Web.Http.Authorize]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Ejercicio_Rutina varTipo_de_Ejercicio_Rutina_Datos_Generales)
        {
            string result = "-1";
            try
            {
                //metodo para actualizar solo campos visibles
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Ejercicio_Rutina_Datos_Generales));
                // The log entry reuses the update procedure name and takes its record id from the
                // body's Folio.
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Ejercicio_Rutina_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina_Datos_Generales), true, null);

                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {

                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Ejercicio_Rutina_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdTipo_de_Ejercicio_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Ejercicio_Rutina_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

[System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks the paged list for one row starting at index 1, filtered on Folio. First throws
            // InvalidOperationException when no row matches, so an unknown id ends in an error
            // response rather than an empty result.
            Tipo_de_Ejercicio_Rutina orig2 = (from e in service.ListaSelAll(1, 1, "Tipo_de_Ejercicio_Rutina.Folio='" + id + "'", "").Tipo_de_Ejercicio_Rutinas
                               select e).First();

            // A fresh instance receives only the four general fields below, so every other
            // property goes out with its default value.
            Tipo_de_Ejercicio_Rutina var = new Tipo_de_Ejercicio_Rutina();

            var.Folio = orig2.Folio;
                var.Descripcion = orig2.Descripcion;
                var.Tipo_de_Rutina = orig2.Tipo_de_Rutina;
                var.Nombre_para_Secuencia = orig2.Nombre_para_Secuencia;

                return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

[System.Web.Http.HttpGet]
[System.Web.Http.Authorize]
        public HttpResponseMessage Tipo_de_Ejercicio_RutinaGenerateID()
        {
            // An entity with all properties at their defaults is inserted just to obtain a new
            // key, which is returned as text.
            Tipo_de_Ejercicio_Rutina emp = new Tipo_de_Ejercicio_Rutina();

            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(emp));
                // Convert.ToInt32 turns the returned key back into an int for the log entry.
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_Tipo_de_Ejercicio_RutinaGenerateID", new JavaScriptSerializer().Serialize(emp), true, null);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {
                var log = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_Tipo_de_Ejercicio_RutinaGenerateID", new JavaScriptSerializer().Serialize(emp), true, null);

                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        //TUNNEL

        [System.Web.Http.HttpGet]

        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            // The outgoing call is authenticated by headers that TokenManager builds from the user
            // and password query values.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws a WebException when the target answers with an error status,
            // so failures of the inner call surface as exceptions here.
            var res = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON is parsed into entities and serialized again by the JSON formatter, rather
            // than passed through as text.
            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Tipo_de_Ejercicio_Rutina>>(res);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]

        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended to the query string as its decimal text.
            var res = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Tipo_de_Ejercicio_Rutina>(res);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]

        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            //secureToken
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // With UTF8 set, DownloadString decodes the response as UTF-8, which keeps non-ASCII
            // characters intact.
            webClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are added only when non-empty, and Uri.EscapeDataString escapes them
            // so that an '=' or '&' inside a filter does not split the query. For example, Where
            // "Folio=3" becomes "&Where=Folio%3D3".
            var res = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex="+ startRowIndex + "&" + "maximumRows="+ maximumRows +(string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The inner response passes through as plain text without parsing, so the client
            // receives the JSON exactly as produced, RowCount included.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(res, System.Text.Encoding.UTF8, "text/plain"),

            };
        }

        [System.Web.Http.HttpPost]

        public HttpResponseMessage PostTunnel(Tipo_de_Ejercicio_Rutina emp, string user, string password)
        {

            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the line above replaces the whole headers collection;
            // setting it earlier would lose it.
            webClient.Headers["Content-Type"] = "application/json";
            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // UploadString returns the inner response body, which is the JSON string produced by
            // Post, and that text is wrapped again as a JSON string here.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]

        public HttpResponseMessage PutTunnel(Tipo_de_Ejercicio_Rutina emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The target id comes from the body's Folio, which satisfies the id check in Put.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]

        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // An empty body is sent with DELETE; the inner Delete action reads only the id from
            // the query string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
