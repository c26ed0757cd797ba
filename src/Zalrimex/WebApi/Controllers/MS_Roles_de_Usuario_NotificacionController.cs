/*
 * Serves HTTP endpoints that read and write MS_Roles_de_Usuario_Notificacion records through an
 * injected service. Every write action (insert, update, delete, ID generation) also builds a log
 * entry with BitacoraHelper and stores it through a second service. Each log entry carries the
 * static object_id, the affected key and a stored-procedure name. Read actions pass service
 * results straight to the JSON formatter. The "Tunnel" actions forward the same operations over
 * HTTP to the api/MS_Roles_de_Usuario_Notificacion route under the base URL from the DBBaseURL
 * setting. They authenticate that outgoing call with a header built from the caller's user and
 * password, and the constructor must run first so that baseApi and ApiControllerUrl are set.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Autofac.Integration.WebApi;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes;
using MS_Roles_de_Usuario_Notificacion = Zalrimex.Core.Classes.MS_Roles_de_Usuario_Notificacion;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class MS_Roles_de_Usuario_NotificacionController : BaseApiController
    {       
        /// <summary>
        /// Source of every record read and write made by the non-tunnel actions.
        /// </summary>
        private Zalrimex.Services.MS_Roles_de_Usuario_Notificacion.IMS_Roles_de_Usuario_NotificacionService service;
        /// <summary>
        /// Receives one log entry per write attempt, on both the success and the failure paths.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Object identifier passed to every BitacoraHelper.GetBitacora call in this controller, so
        /// all log entries from here share it.
        /// </summary>
        private static int object_id = 44705;
        public string baseApi;


        /// <summary>
        /// Static, so it is shared by all instances; every constructor assigns the same value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// If DBBaseURL is absent from appSettings, the indexer yields null and ToString throws, so
        /// no instance can be built.
        /// </summary>
        public MS_Roles_de_Usuario_NotificacionController(Zalrimex.Services.MS_Roles_de_Usuario_Notificacion.IMS_Roles_de_Usuario_NotificacionService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Roles_de_Usuario_Notificacion";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // Whatever GetByKey returns, null included, is sent with status 200.
            MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion = service.GetByKey(id, false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varMS_Roles_de_Usuario_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var MS_Roles_de_Usuario_Notificacion = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, MS_Roles_de_Usuario_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet, Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page filtered by where and sorted by order. Both strings pass to the
            // service unchanged.
            var Lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same where but no paging, so RowCount is the total number of
            // matches rather than the page size.
            Lista.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {

            var MS_Roles_de_Usuario_Notificacion = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, MS_Roles_de_Usuario_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as the parameterless GetAll, but the filter and sort strings go to the service
            // unchanged.
            var MS_Roles_de_Usuario_Notificacion = service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, MS_Roles_de_Usuario_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion)
        {
            // Invalid bodies skip the service entirely and take the 400 branch below.
            if (this.ModelState.IsValid)
            {
                // Only an initial value: a ServiceException returns 500 before this is sent.
                var resultInsert = "-1";
                try
                {

                    // The insert result must parse as an integer, because it becomes the log key.
                    // Otherwise Convert.ToInt32 throws a FormatException, which the
                    // ServiceException handler does not catch.
                    resultInsert = Convert.ToString(this.service.Insert(varMS_Roles_de_Usuario_Notificacion));
                    var bitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultInsert), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), true);
                    serviceBitacora.Insert(bitacoraIns);
                    
                }
                catch (ServiceException e)
                {
                    // No key exists after a failed insert, so the entry is logged with key 0. The
                    // client gets status 500 with only the exception message.
                    var bitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), true);
                    serviceBitacora.Insert(bitacoraIns);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultInsert, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list, using the error's own message
                // or, when that is empty, its exception's message.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                // The errors are joined with commas into the log entry, and the entry is marked
                // unsuccessful.
                var bitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraIns);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpPut, Authorize]
        public HttpResponseMessage Put(Int32 id, MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion)
        {
            // The route id must equal the body's Folio. With id=5 and Folio=7, a valid model still
            // lands in the 400 branch, where the error list (and the logged message) is empty.
            if (this.ModelState.IsValid && id == varMS_Roles_de_Usuario_Notificacion.Folio)
            {
                var resultUpdate = "-1";
                try
                {
                    // The service's return value is sent back as a string.
                    resultUpdate = Convert.ToString(service.Update(varMS_Roles_de_Usuario_Notificacion));
                    var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), true);
                    serviceBitacora.Insert(bitacoraUpd);
                }
                catch (ServiceException e)
                {
                    // Unlike the success entry, this one is marked unsuccessful and carries the
                    // exception message.
                    var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), false, e.Message);
                    serviceBitacora.Insert(bitacoraUpd);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultUpdate, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraUpd);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpDelete, Authorize]
        public HttpResponseMessage Delete(Int32 id)
        {
            // Returned only if Delete succeeds and overwrites it; the failure path returns 500
            // instead.
            var resultUpdate = "-1";
            try
            {
                resultUpdate = Convert.ToString(service.Delete(id));
                // Only the key exists here, so the serialized id is logged as the payload.
                var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacoraUpd);
            }
            catch (ServiceException e)
            {
                var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacoraUpd);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultUpdate, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Runs no ModelState check and takes no route id. The key comes from the body's Folio, and
        /// the log uses the same procedure name as the full update.
        /// </summary>
        [HttpPut, Authorize]
        public HttpResponseMessage Put_Datos_Generales(MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion_Datos_Generales)
        {
            var resultUpdate = "-1";
            try
            {
                // Calls the partial update, not Update, so only the service decides which columns
                // change.
                resultUpdate = Convert.ToString(service.Update_Datos_Generales(varMS_Roles_de_Usuario_Notificacion_Datos_Generales));
                var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, varMS_Roles_de_Usuario_Notificacion_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion_Datos_Generales), true);
                serviceBitacora.Insert(bitacoraUpd);
            }
            catch (ServiceException e)
            {
                var bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, varMS_Roles_de_Usuario_Notificacion_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Roles_de_Usuario_Notificacion", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacoraUpd);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultUpdate, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Reads a one-row page whose filter is built from id: id 12 gives
            // MS_Roles_de_Usuario_Notificacion.Folio='12'. When nothing matches, First throws
            // InvalidOperationException.
            MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion = service.ListaSelAll(1, 1, "MS_Roles_de_Usuario_Notificacion.Folio='" + id + "'", "").MS_Roles_de_Usuario_Notificacions.First();
            // Only Folio and the two Nombre_del_Campo properties are copied. Every other property
            // of the response keeps its default value.
            MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion_Datos_Generales = new MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion();
            varMS_Roles_de_Usuario_Notificacion_Datos_Generales.Folio = varMS_Roles_de_Usuario_Notificacion.Folio;
            varMS_Roles_de_Usuario_Notificacion_Datos_Generales.Nombre_del_Campo = varMS_Roles_de_Usuario_Notificacion.Nombre_del_Campo;
            varMS_Roles_de_Usuario_Notificacion_Datos_Generales.Nombre_del_Campo_Nombre_del_campo_en_MS = varMS_Roles_de_Usuario_Notificacion.Nombre_del_Campo_Nombre_del_campo_en_MS;
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varMS_Roles_de_Usuario_Notificacion_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet, Authorize]
        public HttpResponseMessage MS_Roles_de_Usuario_NotificacionGenerateID()
        {
            // A freshly constructed record with default values is inserted, and the key the
            // service reports is returned.
            MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion varMS_Roles_de_Usuario_Notificacion = new MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion();
            var resultInsert = "-1";
            try
            {

                resultInsert = Convert.ToString(this.service.Insert(varMS_Roles_de_Usuario_Notificacion));
                // Logged as an insert, but under the GenerateID procedure name rather than the
                // normal insert name.
                var bitacoraGenerateID = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultInsert), BitacoraHelper.TypeSql.INSERT, "sp_MS_Roles_de_Usuario_NotificacionGenerateID", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), true);
                serviceBitacora.Insert(bitacoraGenerateID);
               
            }
            catch (ServiceException e)
            {
                // Failure is logged with key 0, as in Post.
                var bitacoraGenerateID = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Roles_de_Usuario_NotificacionGenerateID", new JavaScriptSerializer().Serialize(varMS_Roles_de_Usuario_Notificacion), true);
                serviceBitacora.Insert(bitacoraGenerateID);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultInsert, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// The header from TokenManager authenticates the forwarded request made below.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            // A non-success reply from the target makes DownloadString throw a WebException. This
            // action does not catch it.
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer ser = new JavaScriptSerializer();
            // The reply is deserialized into typed records and then serialized again by the JSON
            // formatter.
            var response = ser.Deserialize<List<MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion>>(json);

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            // The id is appended unescaped; it is an int, so no escaping is needed.
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            JavaScriptSerializer ser = new JavaScriptSerializer();
            var response = ser.Deserialize<MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion>(json);

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            // UTF8 makes DownloadString decode the reply as UTF-8, which matches the content type
            // sent back below.
            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            };
            
            // Where and Order are escaped and appended only when non-empty. For example, Where
            // "Folio=3" becomes "&Where=Folio%3D3", and an empty Order adds nothing.
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));


            // The reply is relayed as raw text without deserializing, so the body is exactly what
            // the target returned.
            return new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion emp, string user, string password)
        {
            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            // Set after Headers is assigned, so it joins the authentication header instead of
            // replacing it.
            wc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The target's reply body is wrapped as one JSON string, not parsed.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Roles_de_Usuario_Notificacion.MS_Roles_de_Usuario_Notificacion emp, string user, string password)
        {
            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            wc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The key goes in the query from emp.Folio. This satisfies the target Put's rule that
            // the route id equals the body's Folio.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            wc.Headers["Content-Type"] = "application/json";
            // UploadString needs a body, so an empty string is sent with the DELETE verb.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


    }

}
