/*
 * Exposes an HTTP API for Especialidades records. Authorized actions pass each request to the
 * injected IEspecialidadesService and return its result as JSON. Insert, update and delete actions
 * also build a log entry with BitacoraHelper.GetBitacora and store it through the second injected
 * service, both when the call succeeds and when it fails. The tunnel actions have no Authorize
 * attribute: they get authentication headers from TokenManager for a user and password taken from
 * the query, call the api/Especialidades routes at the DBBaseURL base address with WebClient, and
 * relay the reply.
 */
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Especialidades;
using Zalrimex.Services.Especialidades;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    public class EspecialidadesController : BaseApiController
    {
        /// <summary>
        /// Handles every read and write of Especialidades records in this controller.
        /// </summary>
        private IEspecialidadesService service;

        /// <summary>
        /// Stores the log entries that each write action builds after calling the main service.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address that every tunnel action puts in front of ApiControllerUrl; it is read once
        /// per controller instance.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so all instances share it; each constructor call sets it again to the same route
        /// prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the object argument to every GetBitacora call, so all log entries from this
        /// controller carry the same value.
        /// </summary>
        private static int object_id = 44378;

        public EspecialidadesController(IEspecialidadesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString throws and the controller
            // cannot be built without a DBBaseURL entry.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            EspecialidadesController.ApiControllerUrl = "api/Especialidades";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200; this action has no separate
            // not-found branch.
            Especialidades objEspecialidades = this.service.GetByKey(id, false);
            return this.Request.CreateResponse<Especialidades>(HttpStatusCode.OK, objEspecialidades, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Especialidades> objEspecialidaadess = this.service.SelAll(false);
            return this.Request.CreateResponse<IList<Especialidades>>(HttpStatusCode.OK, objEspecialidaadess, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two separate service calls that use the same
            // filter. RowCount is therefore the filtered total, not the page size: with
            // maximumRows 10 and 35 matching rows, the page holds at most 10 items and RowCount is
            // 35.
            EspecialidadesPagingModel objEspecialidadessPaging = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            objEspecialidadessPaging.RowCount = this.service.ListaSelAllCount(where);
            return this.Request.CreateResponse<EspecialidadesPagingModel>(HttpStatusCode.OK, objEspecialidadessPaging, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Especialidades> objEspecialidaadess = this.service.SelAllComplete(false);
            return this.Request.CreateResponse<IList<Especialidades>>(HttpStatusCode.OK, objEspecialidaadess, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are passed to the service unchanged.
            IList<Especialidades> objEspecialidaadess = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse<IList<Especialidades>>(HttpStatusCode.OK, objEspecialidaadess, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Especialidades varEspecialidades)
        {
            string result = "-1";
            // An invalid body never reaches the service; it is logged and answered with 400 in the
            // else branch.
            if (ModelState.IsValid)
            {
                try
                {
                    // The new key is turned into a string for the reply and then parsed back with
                    // Convert.ToInt32 for the log entry. A non-numeric value would raise a
                    // FormatException, which the ServiceException catch below does not handle.
                    result = Convert.ToString(service.Insert(varEspecialidades));

                    // Logs the INSERT with the new key, the procedure name and the body serialized
                    // with JavaScriptSerializer.
                    var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), true);
                    serviceBitacora.Insert(objBitacora);

                    return this.Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists when the insert fails, so the log entry uses 0.
                    var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), true);
                    serviceBitacora.Insert(objBitacora);

                    // Only the exception message goes back. No formatter is passed, so content
                    // negotiation picks the format.
                    return this.Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Flattens the errors of every ModelState entry into one list. Errors that came
                // from an exception can have an empty ErrorMessage, and for those the exception's
                // own message is used.
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                // The messages are joined with commas into a single log field, and the entry is
                // marked as failed.
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(objBitacora);

                return this.Request.CreateResponse<List<String>>(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Especialidades varEspecialidades)
        {
            string result = "-1";
            // The route id must equal the body's Clave. A PUT to id 5 with Clave 7 goes to the
            // else branch and gets 400 even when ModelState is valid, and in that case errorList
            // can be empty.
            if (ModelState.IsValid && id == varEspecialidades.Clave)
            {
                try
                {
                    result = Convert.ToString(service.Update(varEspecialidades));

                    // The route id keys the log entry; the check above makes it equal to the
                    // body's Clave.
                    var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), true);
                    serviceBitacora.Insert(objBitacora);

                    return this.Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // The failed update is logged with the exception message before the 500 reply.
                    var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), false, ex.Message);
                    serviceBitacora.Insert(objBitacora);
                    return this.Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Built the same way as in Post, so a reply to a failed model check lists the same
                // messages that are logged.
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(objBitacora);

                return this.Request.CreateResponse<List<String>>(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Only the key is sent; there is no body and no model check.
                result = Convert.ToString(service.Delete(id));

                // The serialized id becomes the log data; id 12, for example, serializes to 12.
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(objBitacora);

                return this.Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(objBitacora);
                return this.Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Especialidades varEspecialidades_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, this action checks neither ModelState nor a route id, and the body's
                // Clave alone picks the record.
                result = Convert.ToString(service.Update_Datos_Generales(varEspecialidades_Datos_Generales));

                // The log reuses the sp_UpdEspecialidades name and keys the entry by the body's
                // Clave.
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, varEspecialidades_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades_Datos_Generales), true);
                serviceBitacora.Insert(objBitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, varEspecialidades_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEspecialidades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(objBitacora);

                return this.Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
            }
            // Reached only when the try block completes, so the reply carries the service result.
            return this.Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a one-row page filtered on Clave. For id 12 the filter is
            // Especialidades.Clave='12'. First throws InvalidOperationException when no row
            // matches, so an unknown id escapes as an exception rather than a 200 reply.
            Especialidades varEspecialidades_Obtener = service.ListaSelAll(1, 1, "Especialidades.Clave='" + id + "'", "").Especialidadess.First<Especialidades>();

            // Only the fields listed below are copied into a fresh object; every other property
            // keeps its default value.
            Especialidades varEspecialidades_Datos_Generales = new Especialidades();
            varEspecialidades_Datos_Generales.Clave = varEspecialidades_Obtener.Clave;
            varEspecialidades_Datos_Generales.Especialidad = varEspecialidades_Obtener.Especialidad;
            varEspecialidades_Datos_Generales.Profesion = varEspecialidades_Obtener.Profesion;
            varEspecialidades_Datos_Generales.Profesion_Profesiones = varEspecialidades_Obtener.Profesion_Profesiones;
            varEspecialidades_Datos_Generales.Estatus = varEspecialidades_Obtener.Estatus;
            varEspecialidades_Datos_Generales.Estatus_Estatus = varEspecialidades_Obtener.Estatus_Estatus;
            varEspecialidades_Datos_Generales.Imagen = varEspecialidades_Obtener.Imagen;
            varEspecialidades_Datos_Generales.Imagen_Zalrimex_File = varEspecialidades_Obtener.Imagen_Zalrimex_File;
            return this.Request.CreateResponse<Especialidades>(HttpStatusCode.OK, varEspecialidades_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage EspecialidadesGenerateID()
        {
            // Inserts an empty entity so that the service generates a key, and returns that key to
            // the caller.
            Especialidades varEspecialidades = new Especialidades();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varEspecialidades));
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_EspecialidadesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), true);
                serviceBitacora.Insert(objBitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                // A failed insert has no key, so the entry is logged with 0.
                var objBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_EspecialidadesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEspecialidades), true);
                serviceBitacora.Insert(objBitacora);

                return this.Request.CreateResponse<string>(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient request = new WebClient();
            // Replaces the whole header collection with the one TokenManager builds from the
            // query's user and password.
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The URL is formed by plain concatenation, so baseApi must end with a slash for the
            // route to join correctly. WebClient throws WebException on a non-success status, and
            // this action does not catch it.
            string result = request.DownloadString(this.baseApi + EspecialidadesController.ApiControllerUrl + "/GetAll");
            // The remote JSON is read with JavaScriptSerializer and written again with the Web API
            // JSON formatter.
            List<Especialidades> varEspecialidades =
            new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Especialidades>>(result);

            return this.Request.CreateResponse<List<Especialidades>>(HttpStatusCode.OK, varEspecialidades, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is passed as a query parameter to the remote Get route.
            string result = request.DownloadString(this.baseApi + EspecialidadesController.ApiControllerUrl + "/Get?id=" + id.ToString());
            Especialidades varEspecialidades =
            new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Especialidades>(result);

            return this.Request.CreateResponse<Especialidades>(HttpStatusCode.OK, varEspecialidades, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The downloaded bytes are decoded as UTF-8, so non-ASCII text in names comes through
            // intact.
            request.Encoding = Encoding.UTF8;
            // Where and Order are added only when non-empty, and each is escaped with
            // Uri.EscapeDataString; Clave=3, for example, becomes Clave%3D3.
            string result = request.DownloadString(this.baseApi + EspecialidadesController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body is passed on unchanged as text/plain and is never deserialized, so
            // the caller receives the remote JSON text as it was sent.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Especialidades emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so that the remote Post can bind it to an Especialidades
            // parameter.
            request.Headers["Content-Type"] = "application/json";

            string d = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The remote reply is wrapped as a JSON string, so the caller receives that reply text
            // quoted inside another JSON string.
            string response = request.UploadString(new Uri(this.baseApi + EspecialidadesController.ApiControllerUrl + "/Post"), "POST", d);
            return this.Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Especialidades emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            string d = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The route id is taken from the body's Clave, so the remote Put's id check succeeds
            // for any body it forwards.
            string response = request.UploadString(new Uri(this.baseApi + EspecialidadesController.ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", d);
            return this.Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body; only the query id picks the
            // record.
            string response = request.UploadString(new Uri(this.baseApi + EspecialidadesController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return this.Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
