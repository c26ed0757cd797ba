/*
 * Exposes HTTP endpoints that read, page, insert, update and delete
 * MS_Suscripciones_Codigos_Referidos_Especialista records through the injected service, and writes
 * one log record through the second service after each write attempt. Reads return the service
 * result as JSON with status 200. Writes turn the service's return value into a string, log a
 * success or failure entry built by BitacoraHelper.GetBitacora, and then answer 200 with that
 * string, 400 with validation messages, or 500 with the ServiceException message. The Tunnel
 * region calls this same controller over HTTP at the configured base address, using auth headers
 * obtained from a user name and password, and passes the remote answer back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Web.Http;
using Zalrimex.Services.MS_Suscripciones_Codigos_Referidos_Especialista;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.MS_Suscripciones_Codigos_Referidos_Especialista;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// The MS_Suscripciones_Codigos_Referidos_Especialista API controller
    /// </summary>
    public class MS_Suscripciones_Codigos_Referidos_EspecialistaController : BaseApiController
    {
        /// <summary>
        /// The Service
        /// </summary>
        private IMS_Suscripciones_Codigos_Referidos_EspecialistaService service;
        /// <summary>
        /// Receives one log record per write attempt, whether it succeeded or failed, from Post,
        /// Put, Delete, Put_Datos_Generales and the ID generator.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Root address that every tunnel method puts in front of ApiControllerUrl; nothing is
        /// inserted between the two strings, so the configured value must end where "api/..." can
        /// follow directly.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Passed unchanged as the first identifier to every BitacoraHelper.GetBitacora call in
        /// this controller.
        /// </summary>
        private static int object_id = 44452;

        /// <summary>
        /// The _apiControllerUrl
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">The <see cref="IMS_Suscripciones_Codigos_Referidos_EspecialistaService"/> for data operations</param>
        public MS_Suscripciones_Codigos_Referidos_EspecialistaController(IMS_Suscripciones_Codigos_Referidos_EspecialistaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is missing, AppSettings returns null and ToString throws,
            // so the controller cannot be constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so this value is shared by all instances and overwritten with the same text
            // on every construction; tunnel URLs append action names such as "/GetAll" to it.
            ApiControllerUrl = "api/MS_Suscripciones_Codigos_Referidos_Especialista";
        }

        /// <summary>
        /// Get an object with the specific Id
        /// </summary>
        /// <param name="id">Id from the Our Business sector to search</param>
        /// <returns>A <see cref="MS_Suscripciones_Codigos_Referidos_Especialista"/></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // No existence check is made here: whatever the service returns is serialized as-is
            // with status 200.
            var existing = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, existing, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get a list of All objects from the corresponding table
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            var listOfFields = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, listOfFields, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get a list of ListaSelAll objects from the corresponding table
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Returns one page of rows; startRowIndex and maximumRows pass straight through to the
            // service, and Get_Datos_Generales uses (1, 1) with this same method to fetch a single
            // row.
            var listOfFields = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is counted with the same filter but without order or paging, so a client
            // can compute the page count from RowCount.
            listOfFields.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, listOfFields, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get a list of All objects from the corresponding table
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            var listOfFields = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, listOfFields, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get a list of All objects from the corresponding table
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where,string order)
        {
            // This overload is selected when both where and order appear in the query string; both
            // are handed to the service unchanged.
            var listOfFields = service.SelAll(false, where, order);
                
            return Request.CreateResponse(HttpStatusCode.OK, listOfFields, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///   Insert a new  Suscripcion Codigos Referido
        /// </summary>
        /// <param name="varMS_Suscripciones_Codigos_Referidos_Especialista">values to set</param>
        [AuthorizeAttribute]
        public HttpResponseMessage Post(MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista)
        {
            // Invalid models never reach the service; they are still logged as failed inserts in
            // the else branch.
            if (ModelState.IsValid)
            {
                // Placeholder that is returned only if Insert completed but produced no value; on
                // a ServiceException the method returns early instead.
                string result = "-1";

                
                try
                {
                    // The service's return value is used as the new key: for example, if Insert
                    // returns 37, result becomes "37", the log entry is keyed 37, and the response
                    // body is "37".
                    result = Convert.ToString(service.Insert(varMS_Suscripciones_Codigos_Referidos_Especialista));
                    // The success flag is true and the error text is null; the whole request
                    // object is serialized with JavaScriptSerializer into the log record.
                    Spartan_Bitacora_SQL bitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), true, null);
                    // This log write sits inside the try, so a ServiceException thrown by it is
                    // caught by the same handler and logged again as a failed insert.
                    serviceBitacora.Insert(bitacoraIns);

                }
                catch (ServiceException se)
                {

                    // No key exists yet after a failed insert, so the entry is keyed 0 and carries
                    // the exception message.
                    Spartan_Bitacora_SQL bitacoraInsEx = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), false, se.Message);
                    serviceBitacora.Insert(bitacoraInsEx);
                    // Only ServiceException is turned into a 500 here; any other exception type
                    // leaves the method unhandled.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens every model-state error into one list, using the error message or, when
                // that is empty, the message of the attached exception.
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                 // The same messages, joined with commas, become the error text of the failure log
                 // entry.
                 Spartan_Bitacora_SQL bitacoraInsNoValid= BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), false, String.Join(",", errorList.ToArray()));
                 serviceBitacora.Insert(bitacoraInsNoValid);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);

            }
        }


        /// <summary>
        /// Update an specific Suscripcion Codigos Referido record
        /// </summary>
        /// <param name="varMS_Suscripciones_Codigos_Referidos_Especialista">Values to set</param>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista)
        {
            // The route id must equal the body's Folio; a mismatch also goes to the else branch,
            // where a model that is otherwise valid produces an empty error list and a 400 with
            // that empty list.
            if (ModelState.IsValid && id == varMS_Suscripciones_Codigos_Referidos_Especialista.Folio)
            {
                string result = "-1";
                
                try
                {
                    // The key for logging comes from the route id rather than from the service
                    // result, so success and failure entries are both keyed by id.
                    result = Convert.ToString(service.Update(varMS_Suscripciones_Codigos_Referidos_Especialista));
                    Spartan_Bitacora_SQL bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), true, null);
                    serviceBitacora.Insert(bitacoraUpd);

                }
                catch (ServiceException se)
                {
                    // Unlike the failed insert, this entry keeps the real key, because the record
                    // being updated is known.
                    Spartan_Bitacora_SQL bitacoraUpdEx = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), false, se.Message);
                    serviceBitacora.Insert(bitacoraUpdEx);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result , Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Built the same way as in Post; when the only problem is the id/Folio mismatch,
                // this list has no entries.
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                
                Spartan_Bitacora_SQL bitacoraUpdNoValid = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), false, String.Join(",",errorList.ToArray()));
                serviceBitacora.Insert(bitacoraUpdNoValid);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        /// <summary>
        /// Deletes by key only; the serialized id, not a record, is stored as the log payload, and
        /// both success and failure entries are keyed by id.
        /// </summary>
        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";

            try
            {
                // The service's return value is converted to a string and sent back with status
                // 200; a ServiceException leaves the placeholder "-1" unused because the method
                // returns 500 first.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(id), true, null);
                serviceBitacora.Insert(bitacoraUpd);

            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL bitacoraUpdEx = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(id), false, se.Message);
                serviceBitacora.Insert(bitacoraUpdEx);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Update an specific Suscripcion Codigos Referido record under MS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales
        /// </summary>
        /// <param name="varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales">Values to set</param>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales)
        {
            // Unlike Put, this path checks neither ModelState nor a route id; the record is
            // identified only by the Folio inside the body.
            string result= "-1";
            
            try
            {
                // Update_Datos_Generales is called on the service, but the log entries reuse the
                // stored-procedure name of the full update.
                result = Convert.ToString(service.Update_Datos_Generales(varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales));
                Spartan_Bitacora_SQL bitacoraUpd = BitacoraHelper.GetBitacora(Request, object_id, varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacoraUpd);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL bitacoraUpdEx = BitacoraHelper.GetBitacora(Request, object_id, varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Suscripciones_Codigos_Referidos_Especialista", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(bitacoraUpdEx);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get an object with the specific Id
        /// </summary>
        /// <param name="id">Id from our business sector to search</param>
        /// <returns>A <see cref="MS_Suscripciones_Codigos_Referidos_Especialista"/></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches the row through the paged listing (first row, page size 1) filtered on
            // Folio; if no row matches, First() throws InvalidOperationException instead of
            // producing an empty response.
            MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista = service.ListaSelAll(1, 1, "MS_Suscripciones_Codigos_Referidos_Especialista.Folio='" + id.ToString() + "'", "").MS_Suscripciones_Codigos_Referidos_Especialistas.First();

            //Objeto de datos generales
            MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales = new MS_Suscripciones_Codigos_Referidos_Especialista();
            
            // Only Folio, Plan_de_Suscripcion and its related
            // Plan_de_Suscripcion_Planes_de_Suscripcion object are copied onto a fresh instance;
            // every other property stays at its default in the response.
            varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales.Folio = varMS_Suscripciones_Codigos_Referidos_Especialista.Folio;
            varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales.Plan_de_Suscripcion = varMS_Suscripciones_Codigos_Referidos_Especialista.Plan_de_Suscripcion;
            varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales.Plan_de_Suscripcion_Planes_de_Suscripcion = varMS_Suscripciones_Codigos_Referidos_Especialista.Plan_de_Suscripcion_Planes_de_Suscripcion;
            
            return Request.CreateResponse(HttpStatusCode.OK, varMS_Suscripciones_Codigos_Referidos_Especialista_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Inserts a newly constructed instance with default values so the service assigns a key,
        /// then returns that key; for example, a new key of 15 produces the body "15" and a log
        /// entry keyed 15.
        /// </summary>
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage MS_Suscripciones_Codigos_Referidos_EspecialistaGenerateID()
        {
            MS_Suscripciones_Codigos_Referidos_Especialista varMS_Suscripciones_Codigos_Referidos_Especialista = new MS_Suscripciones_Codigos_Referidos_Especialista();
            
            string result = "-1";

                try
                {
                    result = Convert.ToString(service.Insert(varMS_Suscripciones_Codigos_Referidos_Especialista));
                    // This is logged under its own procedure name, which keeps generated-ID rows
                    // separate from Post inserts in the log.
                    Spartan_Bitacora_SQL bitacoraIns = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MS_Suscripciones_Codigos_Referidos_EspecialistaGenerateID", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), true, null);
                    serviceBitacora.Insert(bitacoraIns);
                }
                catch (ServiceException se)
                {
                    // On failure the entry is keyed 0, as in Post, because no key was assigned.
                    Spartan_Bitacora_SQL bitacoraInsEx = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Suscripciones_Codigos_Referidos_EspecialistaGenerateID", (new JavaScriptSerializer()).Serialize(varMS_Suscripciones_Codigos_Referidos_Especialista), false, se.Message);
                    serviceBitacora.Insert(bitacoraInsEx);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region TunnelMethods

        /// <summary>
        /// Get a list of MS_Suscripciones_Codigos_Referidos_Especialista objects from the corresponding table
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Every tunnel method follows the same pattern: one WebClient per call, auth headers
            // from TokenManager for the given user and password, then a request to this
            // controller's own route under baseApi.
            using (var client = new WebClient())
            {
                // Assigning Headers replaces the client's whole header collection, so any other
                // header has to be set after this line.
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // WebClient throws WebException on a non-success status, so a remote 401 or 500
                // surfaces as an exception here instead of being passed through as a status code.
                var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

                // The remote JSON is deserialized into typed objects and then serialized again
                // with the Web API JSON formatter, so the client receives this server's
                // formatting.
                List<MS_Suscripciones_Codigos_Referidos_Especialista>  listOfMS_Suscripciones_Codigos_Referidos_Especialista = (new JavaScriptSerializer()).Deserialize<List<MS_Suscripciones_Codigos_Referidos_Especialista>>(response);

                return Request.CreateResponse(HttpStatusCode.OK, listOfMS_Suscripciones_Codigos_Referidos_Especialista, Configuration.Formatters.JsonFormatter);
            }
        }

        /// <summary>
        /// Get a specific  Suscripcion Codigos Referido
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // The id is appended as a query parameter to the remote Get action; the response
                // is deserialized into a single record.
                var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
                MS_Suscripciones_Codigos_Referidos_Especialista MS_Suscripciones_Codigos_Referidos_Especialista = (new JavaScriptSerializer()).Deserialize<MS_Suscripciones_Codigos_Referidos_Especialista>(response);
                return Request.CreateResponse(HttpStatusCode.OK, MS_Suscripciones_Codigos_Referidos_Especialista, Configuration.Formatters.JsonFormatter);
            }
        }

        /// <summary>
        /// List of the Suscripcion Codigos Referido
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set on the client so that non-ASCII text in the remote body decodes
            // correctly, since this method passes the text on unchanged.
            using (var client = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // Where and Order are escaped and left out entirely when null or empty, which lets
                // the remote ListaSelAll fall back to its "" defaults.
                var response = client.DownloadString(
                    baseApi + ApiControllerUrl +
                    "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                    "&maximumRows=" + maximumRows.ToString() +
                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );

                // The remote body is returned as plain text rather than re-serialized, so RowCount
                // and the page arrive exactly as the remote service produced them.
                return new HttpResponseMessage(System.Net.HttpStatusCode.OK)
                {
                    Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
                };
            }
        }

        /// <summary>
        /// Post an  Suscripcion Codigos Referido
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Suscripciones_Codigos_Referidos_Especialista emp, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                // Set after the Headers assignment above so the replacement does not discard it;
                // the remote Post needs JSON to bind the body to the model.
                client.Headers["Content-Type"] = "application/json";

                var serializedMS_Suscripciones_Codigos_Referidos_Especialista = (new JavaScriptSerializer()).Serialize(emp);

                // UploadString returns the remote body as a string.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedMS_Suscripciones_Codigos_Referidos_Especialista);

                // The returned string, which already holds JSON text from the remote call, is
                // serialized again as a JSON string value, so the client receives it quoted and
                // escaped.
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        /// <summary>
        /// Update an specific  Suscripcion Codigos Referido
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Suscripciones_Codigos_Referidos_Especialista emp, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";

                var serializedMS_Suscripciones_Codigos_Referidos_Especialista = (new JavaScriptSerializer()).Serialize(emp);

                // The Id in the query is taken from emp.Folio, which satisfies the remote Put's
                // requirement that the route id equal the body's Folio.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", serializedMS_Suscripciones_Codigos_Referidos_Especialista);

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }


        /// <summary>
        /// Delete an specific  Suscripcion Codigos Referido
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                // The Content-Type header is sent even though the DELETE request carries an empty
                // body.
                client.Headers["Content-Type"] = "application/json";


                // UploadString with an empty payload is used to send the DELETE verb; the remote
                // action reads the id from the query string only.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }



        #endregion
    }
}
