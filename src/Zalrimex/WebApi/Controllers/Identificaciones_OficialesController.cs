/*
 * An ASP.NET Web API controller that serves create, read, update and delete requests for
 * Identificaciones_Oficiales records through the injected service and returns each result as JSON.
 * Every write path (Post, Put, Delete, Put_Datos_Generales and the ID generator) also writes an
 * audit row through serviceBitacora, on success and on ServiceException alike. Each audit row is
 * built by BitacoraHelper.GetBitacora from this controller's object_id, the record key, the
 * operation type, a procedure name and the JSON-serialized payload. The *Tunnel methods carry no
 * [Authorize]. They turn a user and password into authentication headers and replay the call over
 * HTTP against this same route under the configured base URL, then relay the reply.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Identificaciones_Oficiales;
using Zalrimex.Services.Identificaciones_Oficiales;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// One instance per request under Web API. The constructor sets both the instance URL prefix
    /// and the shared static route, and the tunnel methods depend on both.
    /// </summary>
    public class Identificaciones_OficialesController : BaseApiController
    {
        #region Fields

        /// <summary>
        /// Passed as the second argument to every GetBitacora call in this controller, so all audit
        /// rows written here carry the same object tag.
        /// </summary>
        private static int object_id = 44381;

        /// <summary>
        /// Performs every read and write on the records; the controller itself holds no record
        /// state.
        /// </summary>
        private IIdentificaciones_OficialesService service;
        /// <summary>
        /// Receives one audit row per write attempt, built by BitacoraHelper in each write method.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL. The route is appended by plain concatenation with no
        /// separator added, so the configured value needs its own trailing slash.
        /// </summary>
        public string baseApi;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Static, so every controller instance shares it, and each constructor call writes the
        /// same value again. The tunnels build URLs such as baseApi +
        /// "api/Identificaciones_Oficiales" + "/GetAll".
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion Properties

        #region Constructors

        public Identificaciones_OficialesController(Zalrimex.Services.Identificaciones_Oficiales.IIdentificaciones_OficialesService service,
            Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, so ToString throws here and
            // the controller cannot be constructed without a DBBaseURL entry.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Identificaciones_Oficiales";
        }

        #endregion Constructors

        #region Methods

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The JSON formatter is passed explicitly, so the reply is JSON whatever Accept header
            // the client sends; every action here does the same.
            var varIdentificaciones_Oficiales = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varIdentificaciones_Oficiales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varIdentificaciones_Oficiales = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varIdentificaciones_Oficiales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Returns only the requested page; the service applies where and order.
            var varEnlacesPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a second query with the same filter, so clients get the full
            // match count for paging and not just the page length.
            varEnlacesPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varEnlacesPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varIdentificaciones_Oficiales = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varIdentificaciones_Oficiales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload selected when where and order are supplied; both strings go to the service
        /// unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varIdentificaciones_Oficiales = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varIdentificaciones_Oficiales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post([FromBody] Identificaciones_Oficiales varIdentificaciones_Oficiales)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The value returned by Insert is the new record's key. It is converted to
                    // text for the reply and parsed back to an int just below, to tag the audit
                    // row.
                    result = Convert.ToString(service.Insert(varIdentificaciones_Oficiales));

                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT,
                      "sp_InsIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), true);
                    serviceBitacora.Insert(Bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    // No record was created, so the failed insert is logged with key 0 before the
                    // 500 reply carrying the exception message.
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                      "sp_InsIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), true);
                    serviceBitacora.Insert(Bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Flattens all model-state errors. Binding failures often have an empty ErrorMessage,
            // so the exception's message is used instead. The list is logged comma-joined and
            // returned as the 400 body.
            List<string> errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()));
            Spartan_Bitacora_SQL Bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                      "sp_InsIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), false, String.Join(",", errors.ToArray()));
            serviceBitacora.Insert(Bitacora2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, [FromBody] Identificaciones_Oficiales varIdentificaciones_Oficiales)
        {
            // The route id must equal the body's Clave. For example, id 5 with Clave 7 skips the
            // update and falls to the 400 branch even when the model is valid, and the error list
            // is then empty.
            if (ModelState.IsValid && id == varIdentificaciones_Oficiales.Clave)
            {

                string result = "-1";
                try
                {
                    // The text of Update's return value becomes the reply body on success.
                    result = Convert.ToString(service.Update(varIdentificaciones_Oficiales));
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                      "sp_UpdIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), true);
                    serviceBitacora.Insert(Bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                      "sp_UpdIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), false, e.Message);
                    serviceBitacora.Insert(Bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            List<string> errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()));
            // Rejected updates are logged under the route id, not the body's Clave.
            Spartan_Bitacora_SQL Bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
            "sp_UpdIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), false, String.Join(",", errors.ToArray()));
            serviceBitacora.Insert(Bitacora2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // The audit payload here is only the serialized id. For id 5 it is the text 5,
                // because there is no entity body.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                  "sp_DelIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(Bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                  "sp_DelIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this skips the ModelState check and the id match. The key comes only from
        /// the body's Clave, and the audit rows reuse the full update's procedure name.
        /// </summary>
        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales([FromBody] Identificaciones_Oficiales varIdentificaciones_Oficiales_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Update_Datos_Generales receives the whole body; this method does not limit which
                // fields are sent.
                result = Convert.ToString(service.Update_Datos_Generales(varIdentificaciones_Oficiales_Datos_Generales));
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varIdentificaciones_Oficiales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                  "sp_UpdIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales_Datos_Generales), true);
                serviceBitacora.Insert(Bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varIdentificaciones_Oficiales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                 "sp_UpdIdentificaciones_Oficiales", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks the service for a single row filtered on Clave. Because id is an int, only
            // digits enter the filter text. If nothing matches, First throws
            // InvalidOperationException.
            var varIdentificaciones_Oficiales = service.ListaSelAll(1, 1, "Identificaciones_Oficiales.Clave='" + id + "'", "").Identificaciones_Oficialess.First();
            // Copies only Clave and Descripcion into a new object, so the reply leaves every other
            // field at its default.
            var varIdentificaciones_Oficiales_DatosGenerales = new Identificaciones_Oficiales()
            {
                Clave = varIdentificaciones_Oficiales.Clave,
                Descripcion = varIdentificaciones_Oficiales.Descripcion,
            };
            return Request.CreateResponse(HttpStatusCode.OK, varIdentificaciones_Oficiales_DatosGenerales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Identificaciones_OficialesGenerateID()
        {
            // A blank entity is inserted only to get a new key from the service; the reply is that
            // key as text.
            var varIdentificaciones_Oficiales = new Identificaciones_Oficiales();
            string result = "-1";
            
            try
            {
                result = Convert.ToString(service.Insert(varIdentificaciones_Oficiales));

                // The new key is parsed back to an int for the audit row, as in Post.
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT,
                  "sp_Identificaciones_OficialesGenerateID", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), true);
                serviceBitacora.Insert(Bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                // Failed key generation is logged with key 0.
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                  "sp_Identificaciones_OficialesGenerateID", new JavaScriptSerializer().Serialize(varIdentificaciones_Oficiales), true);
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// No [Authorize]. The caller's user and password come from the query string, and
        /// TokenManager turns them into the headers used for the inner call to GetAll.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The using block disposes the WebClient. DownloadString throws WebException on a
            // non-success status, and nothing here catches it.
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)})
            {
                var content = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

                // The downloaded JSON is parsed into entities and serialized again by the Web API
                // JSON formatter.
                var response = new JavaScriptSerializer().Deserialize<List<Identificaciones_Oficiales>>(content);
               
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Forwards to Get with the id in the query string and returns the single parsed
                // entity.
                var content = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

                Identificaciones_Oficiales list = new JavaScriptSerializer().Deserialize<Identificaciones_Oficiales>(content);

                return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            }
        }
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set only on this client so that non-ASCII text in the downloaded page
            // decodes correctly.
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are escaped and appended only when non-empty. For example,
                // startRowIndex 1, maximumRows 10 and no filter give
                // .../ListaSelAll?startRowIndex=1&maximumRows=10.
                var content = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows
                    + (string.IsNullOrEmpty(Where)?"":"&Where=" + Uri.EscapeDataString(Where))
                    + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The page body is relayed as raw text/plain without parsing, unlike the other
                // tunnels.
                HttpResponseMessage res = new HttpResponseMessage(System.Net.HttpStatusCode.OK)
                {
                    Content = new StringContent(content, System.Text.Encoding.UTF8, "text/plain"),
                };
                return res;
            }
        }
       
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel([FromBody] Identificaciones_Oficiales emp, string user, string password)
        {
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Added after the authentication headers are assigned, so it joins that header
                // collection instead of replacing it.
                client.Headers["Content-Type"] = "application/json";
                var json_data = new JavaScriptSerializer().Serialize(emp);
                // UploadString returns the target's reply text, the JSON-encoded new key.
                // Returning it as a string value makes the formatter encode it once more.
                var content = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json_data);
                return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
            }
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel([FromBody] Identificaciones_Oficiales emp, string user, string password)
        {
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                client.Headers["Content-Type"] = "application/json";
                var json_data = new JavaScriptSerializer().Serialize(emp);
                // The Id in the query is taken from emp.Clave, so the target Put's check that id
                // equals Clave passes.
                var content = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json_data);
                return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
            }
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                client.Headers["Content-Type"] = "application/json";
                // Sends DELETE with an empty body; the target reads only the id from the query
                // string.
                var content = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
            }
        }
        #endregion Methods
    }
}
