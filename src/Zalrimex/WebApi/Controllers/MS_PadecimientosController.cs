/*
 * Exposes HTTP endpoints for MS_Padecimientos records: reads, paged listing, insert, update,
 * delete and a partial update, plus tunnel actions that forward the same calls over HTTP. Reads go
 * straight to IMS_PadecimientosService and return JSON. Each write calls the service and then
 * records an audit entry through BitacoraHelper and the log service, on success and on a caught
 * ServiceException. The tunnel actions build an authenticated WebClient and call this controller's
 * own routes at the configured base URL.
 */
namespace Zalrimex.WebApi.Controllers
{
    using Core.Classes.MS_Padecimientos;
    using Core.Exceptions.Service;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Web;
    using System.Web.Http;
    using Zalrimex.Services.MS_Padecimientos;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    using System.Web.Script.Serialization;
    public class MS_PadecimientosController : BaseApiController
    {
        /// <summary>
        /// Data service that does every read and write for the entity; injected by the constructor.
        /// </summary>
        private IMS_PadecimientosService service;
        /// <summary>
        /// Log service that receives the audit entry built after each write attempt.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static object identifier passed as the second argument to every
        /// BitacoraHelper.GetBitacora call in this controller, so all its audit entries share it.
        /// </summary>
        private static int object_id = 44730;

        /// <summary>
        /// Static, so it is shared by all instances; the constructor assigns it the same route
        /// prefix each time, and the tunnel actions append action names to it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #region Constructor
        public MS_PadecimientosController(IMS_PadecimientosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Padecimientos";
        }
        #endregion

        #region CRUD Methods
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            MS_Padecimientos MS_Padecimiento = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimiento, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<MS_Padecimientos> MS_Padecimientos = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimientos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total are two service calls with the same filter, so RowCount
            // counts all matching rows, not only the returned page; for example startRowIndex 1
            // and maximumRows 10 may return 10 rows with RowCount 37.
            MS_PadecimientosPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<MS_Padecimientos> MS_Padecimientos = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimientos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload instead of the parameterless GetAll when the query
            // string carries where and order.
            IList<MS_Padecimientos> MS_Padecimientos = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimientos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(MS_Padecimientos varMS_Padecimientos)
        {
            if (this.ModelState.IsValid)
            {
                var TransaccionId = "-1";

                try
                {
                    // The service's return value becomes the new key; it is converted back to int
                    // so the audit entry points at the inserted row.
                    TransaccionId = Convert.ToString(this.service.Insert(varMS_Padecimientos));
                    Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(TransaccionId), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), true, null);
                    serviceBitacora.Insert(logBitacora);
                }
                catch (ServiceException ex)
                {
                    // On failure no key exists, so the audit entry uses 0 and stores the exception
                    // message, and the client receives 500 with that message.
                    Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), false, ex.Message);
                    serviceBitacora.Insert(logBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, TransaccionId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the model-state errors into one list; an error with an empty
                // ErrorMessage contributes its exception message instead. Two errors "Required"
                // and "" with exception "Bad format" give ["Required","Bad format"], logged as
                // "Required,Bad format".
                List<string> lstModelErrors = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), false, string.Join(",", lstModelErrors.ToArray()));
                serviceBitacora.Insert(logBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, lstModelErrors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Padecimientos varMS_Padecimientos)
        {
            // The route id must equal the body's Folio as well as the model being valid; a
            // mismatch falls to the 400 branch.
            if (this.ModelState.IsValid && id == varMS_Padecimientos.Folio)
            {
                var TransaccionId = "-1";

                try
                {
                    TransaccionId = Convert.ToString(this.service.Update(varMS_Padecimientos));
                    Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), true, null);
                    serviceBitacora.Insert(logBitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), false, ex.Message);
                    serviceBitacora.Insert(logBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, TransaccionId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When only the id and Folio disagree the model state holds no errors, so the 400
                // body is an empty list and the logged message is empty.
                List<string> lstModelErrors = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos), false, string.Join(",", lstModelErrors.ToArray()));
                serviceBitacora.Insert(logBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, lstModelErrors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var TransaccionId = "-1";

            try
            {
                // The audit payload for a delete is just the serialized id, since no entity body
                // is received.
                TransaccionId = Convert.ToString(this.service.Delete(id));
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Padecimientos", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(logBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Padecimientos", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(logBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, TransaccionId, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Padecimientos varMS_Padecimientos_Datos_Generales)
        {
            var TransaccionId = "-1";

            try
            {
                // Unlike Put, there is no model-state or id check here; the Folio inside the body
                // picks the row and is also the audit key, and the log entry reuses the update
                // procedure name.
                TransaccionId = Convert.ToString(this.service.Update_Datos_Generales(varMS_Padecimientos_Datos_Generales));
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Padecimientos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos_Datos_Generales), true, null);
                serviceBitacora.Insert(logBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Padecimientos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Padecimientos", new JavaScriptSerializer().Serialize(varMS_Padecimientos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(logBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, TransaccionId, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with a one-row page and a filter on the key; id 7 builds the
            // filter "MS_Padecimientos.Folio='7'". First throws InvalidOperationException when no
            // row matches, so a missing id does not produce a 200.
            MS_Padecimientos varMS_Padecimientos = this.service.ListaSelAll(1, 1, "MS_Padecimientos.Folio='" + id + "'", "").MS_Padecimientoss.First();
            // Copies only Folio, Categoria and Categoria_Categorias_de_platillos into a new object
            // so the response carries just those fields, with every other property at its default.
            MS_Padecimientos _varMS_Padecimientos = new MS_Padecimientos();
            _varMS_Padecimientos.Folio = varMS_Padecimientos.Folio;
            _varMS_Padecimientos.Categoria = varMS_Padecimientos.Categoria;
            _varMS_Padecimientos.Categoria_Categorias_de_platillos = varMS_Padecimientos.Categoria_Categorias_de_platillos;

            return Request.CreateResponse(HttpStatusCode.OK, _varMS_Padecimientos, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Read Methods
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MS_PadecimientosGenerateID()
        {
            // An entity with default values is inserted only to obtain a new key, which is
            // returned as a string; the audit entry records it under the GenerateID procedure
            // name.
            MS_Padecimientos varMS_Padecimientos = new MS_Padecimientos();
            var TransaccionId = "-1";

            try
            {
                TransaccionId = Convert.ToString(this.service.Insert(varMS_Padecimientos));
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(TransaccionId), BitacoraHelper.TypeSql.INSERT, "sp_MS_PadecimientosGenerateID", new JavaScriptSerializer().Serialize(varMS_Padecimientos), true, null);
                serviceBitacora.Insert(logBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL logBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_PadecimientosGenerateID", new JavaScriptSerializer().Serialize(varMS_Padecimientos), false, ex.Message);
                serviceBitacora.Insert(logBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, TransaccionId, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Tunnel Methods
        /// <summary>
        /// The tunnel actions take a user and password in place of the Authorize attribute and
        /// exchange them for an authentication header before forwarding the call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            // The header collection from TokenManager replaces the client's headers entirely, so
            // it must be assigned before any header is added to it.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON is fetched as text, deserialized into entities and serialized again for the
            // response.
            string _MS_Padecimientos = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            List<MS_Padecimientos> MS_Padecimientos = new JavaScriptSerializer().Deserialize<List<MS_Padecimientos>>(_MS_Padecimientos);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimientos, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // For id 5 this requests baseApi followed by "api/MS_Padecimientos/Get?id=5".
            string _MS_Padecimiento = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
            MS_Padecimientos MS_Padecimiento = new JavaScriptSerializer().Deserialize<MS_Padecimientos>(_MS_Padecimiento);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Padecimiento, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Forces UTF-8 so the downloaded JSON text decodes the same way it is sent back.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are escaped and are left out entirely when empty; startRowIndex 0,
            // maximumRows 20 and Order "Folio" give
            // "/ListaSelAll?startRowIndex=0&maximumRows=20&Order=Folio".
            string _MS_Padecimientos = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((String.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((String.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The paged result is passed on as the raw downloaded text with a text/plain type,
            // without being deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(_MS_Padecimientos, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Padecimientos emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers are assigned, since that assignment replaces
            // the whole header collection.
            webClient.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The remote Post returns the new key as JSON text; that text is wrapped again as a
            // JSON string rather than parsed.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Padecimientos emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The route id is taken from the body's Folio, so the remote Put's check that id
            // equals Folio holds for the forwarded entity.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
