/*
 * Exposes Presentacion records over ASP.NET Web API. The authorized actions read, page, insert,
 * update and delete through IPresentacionService. Each write then adds an audit entry through
 * ISpartan_Bitacora_SQLService; BitacoraHelper builds it from the fixed object_id, the record key,
 * the operation type, a procedure name and the JSON-serialized input. A write logs a success entry
 * after the service call, or a failure entry with the error text before it returns 500 or 400. The
 * Tunnel actions call the api/Presentacion routes under the configured base URL over HTTP, using
 * TokenManager headers built from the user and password, and relay the results.
 */
using Zalrimex.Core.Classes.Presentacion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Presentacion; 
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers {
    public class PresentacionController : BaseApiController
    {
        /// <summary>
        /// Data access for Presentacion rows; every read and write action goes through it.
        /// </summary>
        IPresentacionService service;
        /// <summary>
        /// Receives one audit entry per write attempt, whether it succeeds or fails.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address that the Tunnel actions prefix to ApiControllerUrl, read from configuration
        /// when the controller is constructed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, but reassigned on every construction, so all instances share the same route
        /// prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }        
        /// <summary>
        /// Passed as the object identifier to every audit entry this controller writes.
        /// </summary>
        private static int object_id = 43970;
        public PresentacionController(IPresentacionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist, since calling ToString on a missing (null)
            // setting throws. It is joined to "api/Presentacion" by plain concatenation, so it
            // should end with a slash.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Presentacion";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var item = service.GetByKey(id);
            var response = Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var list = service.SelAll();
            var response = Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, String where = "", String order = "")
        {
            // Fetches one page using the paging arguments and the raw where/order text as given.
            var pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count query with the same filter, so the client gets
            // the page rows plus the full matching row count.
            pagingModel.RowCount = service.ListaSelAllCount(where);
            var response = Request.CreateResponse(HttpStatusCode.OK, pagingModel, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var list = service.SelAllComplete();
            var response = Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The leading false is passed straight to the service alongside the caller's filter
            // and ordering text.
            var list = service.SelAll(false, where, order);
            var response = Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        public HttpResponseMessage Post(Core.Classes.Presentacion.Presentacion varPresentacion)
        { 
            // Only a valid model reaches the service; an invalid one is logged as a failed insert
            // and answered with 400.
            if (ModelState.IsValid)
            {
                var returnMsg = "-1";
                try
                {
                    // The insert result is turned into text and later returned to the client as
                    // the body of the 200 response.
                    returnMsg = Convert.ToString(service.Insert(varPresentacion));
                    // Convert.ToInt32 requires the insert result to be numeric text, because it
                    // becomes the record key of the success audit entry.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(returnMsg),
                        BitacoraHelper.TypeSql.INSERT,
                     "sp_InsPresentacion",
                        (new JavaScriptSerializer()).Serialize(varPresentacion),
                        true
                        );
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }catch(ServiceException ex)
                {
                    // Failed inserts have no key yet, so the audit entry uses 0.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id,0,
                        BitacoraHelper.TypeSql.INSERT,
                     "sp_InsPresentacion",
                        (new JavaScriptSerializer()).Serialize(varPresentacion),
                        false,
                        ex.Message
                        );
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers every model error, using its message or, when that is empty, the message
                // of its exception. For example, a missing field plus a bad number gives two
                // strings, which are joined with commas for the log and returned as a list in the
                // 400 body.
                var errorMessages = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id,0,
                        BitacoraHelper.TypeSql.INSERT,
                     "sp_InsPresentacion",
                        (new JavaScriptSerializer()).Serialize(varPresentacion),
                        false,
                        string.Join(",", errorMessages.ToArray())
                        );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessages);
            }
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Core.Classes.Presentacion.Presentacion varPresentacion)
        {
            // The route id must equal Clave in the body. For example, id=5 with Clave=6 takes the
            // 400 branch even when the model is valid.
            if (ModelState.IsValid && id == varPresentacion.Clave)
            {
                var returnMsg = "-1";
                try
                {
                    // The update result is returned as text; the audit entry uses the route id as
                    // its key.
                    returnMsg = Convert.ToString(service.Update(varPresentacion));
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id,
                      BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdPresentacion",
                      (new JavaScriptSerializer()).Serialize(varPresentacion),
                      true
                      );
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id,
                     BitacoraHelper.TypeSql.UPDATE,
                  "sp_UpdPresentacion",
                     (new JavaScriptSerializer()).Serialize(varPresentacion),
                     false,
                     ex.Message
                     );
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error gathering as Post, but the entry is logged as an UPDATE against the
                // route id.
                var errorMessages = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                      BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdPresentacion",
                      (new JavaScriptSerializer()).Serialize(varPresentacion),
                      false,
                      string.Join(",", errorMessages.ToArray())
                      );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessages);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var returnMsg = "-1";
            try
            {
                // The delete result becomes the response text; the audit payload is just the
                // serialized id.
                returnMsg = Convert.ToString(service.Delete(id));
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id,
                  BitacoraHelper.TypeSql.DELETE,
               "sp_DelPresentacion",
                  (new JavaScriptSerializer()).Serialize(id),
                  true
                  );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // A failure is logged with the same key and payload as a success, flagged false,
                // and carries the exception message.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id,
                 BitacoraHelper.TypeSql.DELETE,
              "sp_DelPresentacion",
                 (new JavaScriptSerializer()).Serialize(id),
                 false,
                 ex.Message
                 );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Has no ModelState check and no route id. The key for both the update and the audit entry
        /// comes only from Clave in the body.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Core.Classes.Presentacion.Presentacion varPresentacion_Datos_Generales)
        {
            var returnMsg = "-1";
            try
            {
                // Calls the general-data update on the service, but the audit entry records the
                // procedure name sp_UpdPresentacion.
                returnMsg = Convert.ToString(service.Update_Datos_Generales(varPresentacion_Datos_Generales));
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varPresentacion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                 "sp_UpdPresentacion",
                    (new JavaScriptSerializer()).Serialize(varPresentacion_Datos_Generales),
                    true
                    );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varPresentacion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                 "sp_UpdPresentacion",
                    (new JavaScriptSerializer()).Serialize(varPresentacion_Datos_Generales),
                    false, 
                    ex.Message
                    );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paging query with a one-row page and a filter built from the id. For
            // example, id=7 gives Presentacion.Clave='7'. First() throws when no row matches.
            var item = service.ListaSelAll(1,1,"Presentacion.Clave='" + id.ToString() + "'", "").Presentacions.First();

            // Only Clave and Descripcion are copied, so the response carries the general-data
            // fields and the rest stay at their defaults.
            Core.Classes.Presentacion.Presentacion varPresentacion = new Core.Classes.Presentacion.Presentacion();
            varPresentacion.Clave = item.Clave;
            varPresentacion.Descripcion = item.Descripcion;

            var response = Request.CreateResponse(HttpStatusCode.OK, varPresentacion, Configuration.Formatters.JsonFormatter);
            return response;
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage PresentacionGenerateID()
        {
            // A new, unfilled Presentacion is inserted so that the service produces a key before
            // any data exists.
            var item = new Core.Classes.Presentacion.Presentacion();
            var returnMsg = "-1";
            try
            {
                // The returned text serves both as the response body and, once parsed as an
                // integer, as the key in the audit entry.
                returnMsg = Convert.ToString(service.Insert(item));
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(returnMsg),
                    BitacoraHelper.TypeSql.INSERT,
                 "sp_PresentacionGenerateID", 
                    (new JavaScriptSerializer()).Serialize(item),
                    true
                    );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // On failure nothing was created, so the entry uses key 0 with the same procedure
                // name.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0,
                    BitacoraHelper.TypeSql.INSERT,
                 "sp_PresentacionGenerateID", 
                    (new JavaScriptSerializer()).Serialize(item),
                    false,
                    ex.Message
                    );
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Has no Authorize attribute. Credentials arrive as query parameters, and TokenManager
        /// turns them into headers for the outgoing request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var webClient = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            // DownloadString throws a WebException when the remote call does not succeed, so
            // errors surface as exceptions rather than as status codes.
            string JSONstring = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer Jss = new JavaScriptSerializer();
            // Deserializes into typed entities and returns them as JSON in a fresh 200 response.
            List<Core.Classes.Presentacion.Presentacion> entityList = Jss.Deserialize<List<Core.Classes.Presentacion.Presentacion>>(JSONstring);

            var response = Request.CreateResponse(HttpStatusCode.OK, entityList, Configuration.Formatters.JsonFormatter);
            
            return response;
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            // The id is appended to the query string, as in "/Get?id=7", and the single entity is
            // deserialized and returned.
            string JSONstring = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            JavaScriptSerializer Jss = new JavaScriptSerializer();
            Core.Classes.Presentacion.Presentacion entity = Jss.Deserialize<Core.Classes.Presentacion.Presentacion>(JSONstring);

            var response = Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
            
            return response;
        }      
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            // UTF8 is set so that the downloaded JSON text is decoded as UTF-8.
            var webClient = new WebClient() { 
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), 
                Encoding = System.Text.Encoding.UTF8 
            };

            // Where and Order are escaped and appended only when non-empty. For example, 0, 10 and
            // Where "a=1" produce "?startRowIndex=0&maximumRows=10&Where=a%3D1".
            string JSONstring = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downloaded JSON is passed through as text/plain instead of being deserialized,
            // so any paging fields reach the client as the remote sent them.
            var response = new HttpResponseMessage(HttpStatusCode.OK) {
                Content = new StringContent(JSONstring, Encoding.UTF8, "text/plain") };

            return response;
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Core.Classes.Presentacion.Presentacion emp, string user, string password)
        {
            var webClient = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // Marks the body as JSON so that the remote Post action can bind the serialized
            // entity.
            webClient.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer Jss = new JavaScriptSerializer();
            string JSONstring = Jss.Serialize(emp);
            // returnMsg is the remote response body as a string, which is then wrapped again as a
            // JSON string value.
            var returnMsg = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSONstring);

            var response = Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
            
            return response;
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Core.Classes.Presentacion.Presentacion emp, string user, string password)
        {
            var webClient = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer Jss = new JavaScriptSerializer();
            string JSONstring = Jss.Serialize(emp);
            // The Id in the query string comes from emp.Clave, which keeps it equal to the body
            // key that the remote Put compares against.
            var returnMsg = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", JSONstring);

            var response = Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
            
            return response;
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";

            // UploadString with the DELETE method and an empty body issues the delete and returns
            // the remote response text.
            var returnMsg = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            var response = Request.CreateResponse(HttpStatusCode.OK, returnMsg, Configuration.Formatters.JsonFormatter);
        
            return response;
        }
    }
}
