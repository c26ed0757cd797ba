/*
 * Exposes web API endpoints that read, page, insert, update and delete Semanas records through the
 * injected ISemanasService and return the results as JSON. Each write path records an entry in the
 * Spartan_Bitacora_SQL log through the second service, for both success and failure, before it
 * answers. The log entry carries the fixed object_id, the affected key, the stored procedure name
 * and the serialized payload. The Tunnel actions take a user and password from the query. They
 * call this same controller again over HTTP at the configured DBBaseURL plus ApiControllerUrl,
 * then relay the answer.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Semanas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Semanas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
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
    /// Web API controller for Semanas; both services arrive through the constructor and are used by
    /// every action in the same request.
    /// </summary>
    public class SemanasController : BaseApiController
    {
        // ------------------------------------------
        //
        // IServices
        //
        // ------------------------------------------
        private ISemanasService service;
        /// <summary>
        /// Writes the audit log entries built by BitacoraHelper after each insert, update or delete
        /// attempt.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Root address that the Tunnel actions call; ApiControllerUrl is appended to it to reach
        /// this controller remotely.
        /// </summary>
        public string baseApi;
       
        // ------------------------------------------
        //
        // Controller
        //
        // ------------------------------------------
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Stores the two services and reads DBBaseURL from appSettings; if that key is missing the
        /// indexer returns null and ToString throws, so the controller cannot be built.
        /// ApiControllerUrl is static and is rewritten with the same value on every construction.
        /// </summary>
        public SemanasController(ISemanasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Semanas";
        }

        /// <summary>
        /// Identifier passed as the object argument to every BitacoraHelper.GetBitacora call in
        /// this controller, so all log rows from here share it.
        /// </summary>
        private static int object_id = 44864;

        // ------------------------------------------
        //
        // GET api/Semanas/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, including a null when nothing matches, goes back with
            // status 200.
            Semanas Semanas = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Semanas, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/SelAll
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns the full list from SelAll with no filter or ordering.
            IList<Semanas> Semanass = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Semanass, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/ListaSelAll/5
        //
        // ------------------------------------------

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call and the total from a second call with the same
            // where text. With startRowIndex 1 and maximumRows 10, a client gets up to ten rows
            // plus the overall matching count needed to draw pager controls.
            SemanasPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten here, so any count set inside ListaSelAll is replaced by the
            // ListaSelAllCount result.
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/SelAllComplete
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but fetched through SelAllComplete.
            IList<Semanas> Semanass = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Semanass, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/SelAll/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are handed unchanged to SelAll for filtering and
            // sorting.
            IList<Semanas> Semanass = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Semanass, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // POST api/Semanas
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Semanas varSemanas)
        {
            // Only a model that passed binding and validation reaches the service; otherwise the
            // else branch logs and returns 400.
            if (ModelState.IsValid)
            {
                // Starts at -1 so the variable has a value before the insert; on success it is
                // replaced by the service result.
                string result = "-1";
                try
                {
                    // The insert result becomes the response body and, through Convert.ToInt32,
                    // the key in the success log entry. A non-numeric result would throw
                    // FormatException there, which the ServiceException handler does not catch.
                    result = Convert.ToString(service.Insert(varSemanas));

                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            System.Convert.ToInt32(result),
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            true,
                                                            null);

                    // This log call sits inside the try, so a ServiceException thrown by it also
                    // lands in the catch. The client then receives 500 even though the insert
                    // already ran.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exc)
                {
                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            0,
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            false,
                                                            exc.Message);

                    // The failure entry uses key 0 because no new key was produced, and it stores
                    // the exception message as the error text.
                    serviceBitacora.Insert(bitacora);

                    // Returns 500 with only the exception message as the body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }

                // Success answers 200 with the inserted key as a JSON string.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Error Validation.
                List<string> messages = (from m in ModelState
                                         from err in m.Value.Errors
                                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            0,
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            false,
                                                            string.Join(",", messages.ToArray()));

                // The log records all validation messages joined by commas; each message is the
                // error text, or the exception message when the text is empty.
                serviceBitacora.Insert(bitacoraError);

                // Answers 400 with the list of messages, not the joined string.
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        // ------------------------------------------
        //
        // PUT api/Semanas/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Semanas varSemanas)
        {
            // Besides validity, the route id must equal the body's Clave. With id 5 and Clave 6
            // the else branch runs and returns 400; since ModelState may hold no errors in that
            // case, the message list can be empty.
            if ((ModelState.IsValid) && (id == varSemanas.Clave))
            {
                string result = "-1";
                try
                {
                    // The update result, converted to text, is what the client receives on
                    // success.
                    result = Convert.ToString(service.Update(varSemanas));

                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.UPDATE,
                                                            "sp_UpdSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            true,
                                                            null);

                    // As in Post, a ServiceException thrown while logging is caught below and
                    // turns a completed update into a 500 answer.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exc)
                {
                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.UPDATE,
                                                            "sp_UpdSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            false,
                                                            exc.Message);

                    // Unlike Post, the failure entry keeps the route id, because the key is known
                    // before the update.
                    serviceBitacora.Insert(bitacora);

                    // Service failures return 500 carrying the exception message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Error Validation.
                List<string> messages = (from m in ModelState
                                         from err in m.Value.Errors
                                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.UPDATE,
                                                            "sp_UpdSemanas",
                                                            new JavaScriptSerializer().Serialize(varSemanas),
                                                            false,
                                                            string.Join(",", messages.ToArray()));

                // Logs the rejected update under the route id with the joined validation messages.
                serviceBitacora.Insert(bitacoraError);

                // Sends the individual messages back with 400.
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        /// <summary>
        /// Deletes by key with the same validate, call, log and respond sequence as Post and Put;
        /// the logged payload is the serialized id, not a record.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The Delete result becomes the response text on success.
                    result = Convert.ToString(service.Delete(id));

                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.DELETE,
                                                            "sp_DelSemanas",
                                                            new JavaScriptSerializer().Serialize(id),
                                                            true,
                                                            null);

                    // Success entry keyed by the deleted id under the DELETE type.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exc)
                {
                    // Insert into Bitacora.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.DELETE,
                                                            "sp_DelSemanas",
                                                            new JavaScriptSerializer().Serialize(id),
                                                            false,
                                                            exc.Message);

                    // The failure entry keeps the id and stores the service's exception message.
                    serviceBitacora.Insert(bitacora);

                    // Service errors map to 500 with the message as body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Error Validation.
                List<string> messages = (from m in ModelState
                                         from err in m.Value.Errors
                                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            id,
                                                            BitacoraHelper.TypeSql.DELETE,
                                                            "sp_DelSemanas",
                                                            new JavaScriptSerializer().Serialize(id),
                                                            false,
                                                            string.Join(",", messages.ToArray()));

                // Records the rejected delete with its validation messages before answering.
                serviceBitacora.Insert(bitacoraError);

                // Returns 400 with the validation messages.
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        // ------------------------------------------
        //
        // PUT api/Semanas_Datos_Generales/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Semanas varSemanas_Datos_Generales)
        {
            // Updates only the general-data fields through Update_Datos_Generales. There is no
            // ModelState check and no route id; the key used for logging is read from the body's
            // Clave.
            string result = "-1";
            try
            {
                // The service result is returned as text and the log entry reuses the
                // sp_UpdSemanas name.
                result = Convert.ToString(service.Update_Datos_Generales(varSemanas_Datos_Generales));

                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        Request,
                                                        object_id,
                                                        varSemanas_Datos_Generales.Clave,
                                                        BitacoraHelper.TypeSql.UPDATE,
                                                        "sp_UpdSemanas",
                                                        new JavaScriptSerializer().Serialize(varSemanas_Datos_Generales),
                                                        true,
                                                        null);

                // A ServiceException from this log call is also handled by the catch below.
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exc)
            {
                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacora2 = BitacoraHelper.GetBitacora(
                                                        Request,
                                                        object_id,
                                                        varSemanas_Datos_Generales.Clave,
                                                        BitacoraHelper.TypeSql.UPDATE,
                                                        "sp_UpdSemanas",
                                                        new JavaScriptSerializer().Serialize(varSemanas_Datos_Generales),
                                                        false,
                                                        exc.Message);

                // Failure entry for the general-data update, keyed by the body's Clave.
                serviceBitacora.Insert(bitacora2);

                // Answers 500 with the exception message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }

            // Success returns 200 with the update result as JSON.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/SelDatos_Generales/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
             // Reads one row by building a filter from the id, for example "Semanas.Clave='5'" for
             // id 5, with page start 1 and page size 1. First() throws InvalidOperationException
             // when the page is empty, and nothing here catches it.
             Semanas Semanas = service.ListaSelAll(1,
                                                           1,
                                                           "Semanas.Clave='" + id + "'",
                                                           "").Semanass.First();

            // Builds a fresh Semanas and copies only the general-data fields; every other property
            // keeps its default value in the response.
            Semanas Semanas_Datos_Generales = new Semanas();
            Semanas_Datos_Generales.Clave = Semanas.Clave;
            Semanas_Datos_Generales.Ano = Semanas.Ano;
            Semanas_Datos_Generales.Semana = Semanas.Semana;
            Semanas_Datos_Generales.Fecha_inicio = Semanas.Fecha_inicio;
            Semanas_Datos_Generales.Fecha_fin = Semanas.Fecha_fin;
            Semanas_Datos_Generales.Mes_inicio = Semanas.Mes_inicio;
            Semanas_Datos_Generales.Mes_fin = Semanas.Mes_fin;
            
            // Sends the trimmed record with status 200.
            return Request.CreateResponse(HttpStatusCode.OK, Semanas_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // GET api/SemanasGenerateID/5
        //
        // ------------------------------------------
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage SemanasGenerateID()
        {
            // Inserts an empty, default-constructed Semanas so the service produces a new key,
            // which the client can then fill with later updates.
            Semanas row = new Semanas();
            string result = "-1";
            try
            {
                // The insert result is the generated key; it is also parsed with Convert.ToInt32
                // for the log entry.
                result = Convert.ToString(service.Insert(row));

                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        Request,
                                                        object_id,
                                                        System.Convert.ToInt32(result),
                                                        BitacoraHelper.TypeSql.INSERT,
                                                        "sp_SemanasGenerateID",
                                                        new JavaScriptSerializer().Serialize(row),
                                                        true,
                                                        null);

                // Logs the generation under sp_SemanasGenerateID with the serialized empty row.
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exc)
            {
                // Insert into Bitacora.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        Request,
                                                        object_id,
                                                        0,
                                                        BitacoraHelper.TypeSql.INSERT,
                                                        "sp_SemanasGenerateID",
                                                        new JavaScriptSerializer().Serialize(row),
                                                        false,
                                                        exc.Message);

                // On failure the entry uses key 0 and the exception message.
                serviceBitacora.Insert(bitacora);

                // Service failure returns 500 with the message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }

            // Returns the new key as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // ------------------------------------------
        //
        // Tunnel
        //
        // ------------------------------------------

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Has no Authorize attribute; TokenManager turns the user and password from the query
            // into authentication headers. The request then goes to GetAll on this same controller
            // at baseApi. Any WebException from WebClient propagates unhandled.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is parsed into a list and serialized again by the JSON formatter, so
            // the caller gets the same shape as GetAll.
            List<Semanas> Semanass = new JavaScriptSerializer().Deserialize<List<Semanas>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, Semanass, Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Same credential handling as GetAllTunnel, calling the remote Get with the id in the
            // query string.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            // The remote body is turned back into a Semanas object before being returned as JSON.
            Semanas Semanas = new JavaScriptSerializer().Deserialize<Semanas>(result);
            return Request.CreateResponse(HttpStatusCode.OK, Semanas, Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the remote response as UTF-8 so non-ASCII text in the rows survives.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Empty Where or Order values are left out and non-empty ones are percent-escaped.
            // With 1, 10 and Where "x=1" the path ends in
            // ListaSelAll?startRowIndex=1&maximumRows=10&Where=x%3D1.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote JSON is passed through unchanged as text/plain instead of being parsed
            // and serialized again.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Semanas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The body is sent as JSON so the remote Post can bind it to a Semanas.
            wc.Headers["Content-Type"] = "application/json";
            string objEmp = new JavaScriptSerializer().Serialize(emp);
            // strMessage is the remote response body, already JSON. Returning it through
            // CreateResponse encodes it again, so a remote "12" reaches the caller as a JSON
            // string containing the quoted text.
            string strMessage = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", objEmp);

            return Request.CreateResponse(HttpStatusCode.OK, strMessage, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Semanas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            // Credentials become headers the same way as in the other Tunnel actions.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string objEmp = new JavaScriptSerializer().Serialize(emp);
            // The remote id is taken from emp.Clave, so the remote Put's check that the route id
            // equals Clave holds for this call.
            string strMessage = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", objEmp);

            // Relays the remote answer, JSON-encoded a second time as in PostTunnel.
            return Request.CreateResponse(HttpStatusCode.OK, strMessage, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            // Builds an authenticated client for the remote Delete.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // Issues a DELETE with an empty body; the key travels only in the query string.
            string strMessage = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");


            // Returns the remote Delete body wrapped as a JSON string with status 200.
            return Request.CreateResponse(HttpStatusCode.OK, strMessage, Configuration.Formatters.JsonFormatter);
        }
    }
}
