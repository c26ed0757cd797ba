/*
 * Exposes Objetivos records over ASP.NET Web API, with read, insert, update and delete actions
 * that delegate to IObjetivosService. Each write action also builds an entry with
 * BitacoraHelper.GetBitacora and stores it through ISpartan_Bitacora_SQLService, both on success
 * and when the service throws ServiceException. The tunnel actions carry no Authorize attribute:
 * they take user and password, get headers from TokenManager, and call the api/Objetivos routes
 * over HTTP at the base URL read from the DBBaseURL setting. Write actions return the service
 * result as a string, which stays "-1" until the service call returns.
 */
using Zalrimex.Core.Classes.Objetivos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Objetivos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    public class ObjetivosController : BaseApiController
    {
        #region Initializing
        private IObjetivosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static value passed as the object identifier in every audit entry this controller
        /// writes, so changing it changes how all of those entries are attributed.
        /// </summary>
        private static int object_id = 44339;
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and is reassigned by every constructor call;
        /// the tunnel actions read it when they build their URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public ObjetivosController(IObjetivosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so calling ToString makes construction
            // throw when DBBaseURL is absent. That would break every action, not only the tunnel
            // ones.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Objetivos";
        }
        #endregion

        #region Service Base
        
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var objetivos = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, objetivos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var objetivoss = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, objetivoss, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Returns one page of at most maximumRows rows filtered by where and sorted by order.
            var objetivos = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count query with the same filter, so it holds the
            // total number of matching rows rather than the size of the page.
            objetivos.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, objetivos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var objetivoss = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objetivoss, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var objetivoss = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objetivoss, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Objetivos varObjetivos)
        {
            // The invalid-model branch writes a failed INSERT entry with key 0 and answers 400
            // without calling the service.
            if (ModelState.IsValid)
            {
                var id = "-1";
                try
                {
                    // The new key comes back from Insert and is kept as a string for the response.
                    // The next line parses it again with Convert.ToInt32 to key the audit entry.
                    id = Convert.ToString(service.Insert(varObjetivos));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // No key exists after a failed insert, so the entry uses 0 and keeps the
                    // exception message. Exceptions other than ServiceException are not caught
                    // here and are not logged.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), false, e.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errores;

                // Takes each model error's ErrorMessage, or its exception's message when
                // ErrorMessage is empty. For example, errors "A" and "B" are joined below into
                // "A,B" for the log, and the list itself is the 400 body.
                errores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), false, String.Join(",", errores.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errores);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Objetivos varObjetivos)
        {
            // The route id must also equal the body's Clave. When the model is valid but the ids
            // differ, the else branch returns 400 with an empty error list and logs an empty
            // message.
            if (ModelState.IsValid && id == varObjetivos.Clave)
            {
                var id_in = "-1";
                try
                {
                    id_in = Convert.ToString(service.Update(varObjetivos));
                    // Keyed by the route id, which at this point equals varObjetivos.Clave.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), false, e.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, id_in, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errores;

                errores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdObjetivos", new JavaScriptSerializer().Serialize(varObjetivos), false, String.Join(",", errores.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errores);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Only the id is sent to the service. That id is serialized as the entry's data on
            // both outcomes.
            var id_in = "-1";
            try
            {
                id_in = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelObjetivos", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelObjetivos", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, id_in, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action neither checks ModelState nor compares ids. Every audit entry is
        /// keyed by the body's Clave and labelled "sp_UpdObjetivos".
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Objetivos varObjetivos_Datos_Generales)
        {
            var id = "-1";

            try
            {
                id = Convert.ToString(service.Update_Datos_Generales(varObjetivos_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varObjetivos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdObjetivos", new JavaScriptSerializer().Serialize(varObjetivos_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varObjetivos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdObjetivos", new JavaScriptSerializer().Serialize(varObjetivos_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Reads through the paged query with a where clause that embeds the id. First() throws
            // InvalidOperationException when no row matches, which surfaces as a server error
            // rather than a not-found response.
            var varObjetivos = service.ListaSelAll(1, 1, "Objetivos.Clave='" + id + "'", "").Objetivoss.First();
            // Copies only Clave and Descripcion into a fresh object, so every other property in
            // the response keeps its default value.
            Objetivos objetivos_json = new Objetivos();
            objetivos_json.Clave = varObjetivos.Clave;
            objetivos_json.Descripcion = varObjetivos.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, objetivos_json, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ObjetivosGenerateID()
        {
            // Inserts an empty Objetivos only to obtain a new key, so each GET to this action
            // creates a row.
            var varObjetivos = new Objetivos();
            var id = "-1";
            try
            {
                id = Convert.ToString(service.Insert(varObjetivos));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_ObjetivosGenerateID", new JavaScriptSerializer().Serialize(varObjetivos), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_ObjetivosGenerateID", new JavaScriptSerializer().Serialize(varObjetivos), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Service Tunnel

        /// <summary>
        /// Credentials arrive as query parameters and are exchanged through TokenManager for the
        /// headers of the outgoing call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();

            // Assigning Headers replaces the whole collection, so any header has to be set after
            // this line.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            
            // The URL is built by plain concatenation, so baseApi must end with a slash for the
            // path to be valid. DownloadString throws WebException on a failing status, and that
            // exception is not caught.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is turned into objects and then serialized again by the JSON
            // formatter.
            var objs = new JavaScriptSerializer().Deserialize<List<Objetivos>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();

            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var obj = new JavaScriptSerializer().Deserialize<Objetivos>(result);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var webClient = new System.Net.WebClient();

            // Decodes the downloaded body as UTF-8 so that non-ASCII text in the rows survives.
            webClient.Encoding = Encoding.UTF8;

            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Where and Order are URL-escaped and left out entirely when null or empty. For
            // example, startRowIndex 1, maximumRows 10 and no filter produce
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10".
            string result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Passes the remote body through unchanged as text/plain, including the RowCount,
            // instead of deserializing it.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }
        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Objetivos emp, string user, string password)
        {
            WebClient wc = new WebClient();

            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header assignment above, which would otherwise erase it. The remote
            // Post action needs it to bind the JSON body.
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            var serializedResult = serializer.Serialize(emp);

            // The result is the remote response body as a raw string, which is then wrapped again
            // as a JSON string in the reply.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedResult);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpPut]
        public HttpResponseMessage PutTunnel(Objetivos emp, string user, string password)
        {
            WebClient wc = new WebClient();

            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            var serializedResult = serializer.Serialize(emp);

            // Uses emp.Clave as the route id, so the remote Put's check that the route id equals
            // Clave passes for this body.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializedResult);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();

            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // UploadString with the DELETE verb and an empty body sends the request, and the id
            // travels only in the query string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
