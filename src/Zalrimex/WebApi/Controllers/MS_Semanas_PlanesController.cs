/*
 * Exposes HTTP endpoints that read, page, insert, update and delete MS_Semanas_Planes records
 * keyed by Folio, handing every data operation to the injected IMS_Semanas_PlanesService. Each
 * write endpoint calls the service first and then builds a Spartan_Bitacora_SQL entry through
 * BitacoraHelper, tagged with object_id and a stored procedure name. It stores that entry through
 * the bitacora service on both the success path and the caught ServiceException path, and the
 * latter returns 500 with the exception message. The Tunnel endpoints carry no [Authorize]. They
 * get headers from TokenManager using the user and password passed in, then call this controller's
 * own routes under baseApi and relay the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

using Zalrimex.Core.Classes.MS_Semanas_Planes;
using System.Net.Http.Headers;
using oAuth.WebApi.Helpers;
using System.Configuration;
using Zalrimex.Core.Exceptions.Service;
using System.Text;
using Zalrimex.Services.MS_Semanas_Planes;

namespace Zalrimex.WebApi.Controllers
{
    public class MS_Semanas_PlanesController : BaseApiController
    {
        #region Variables
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call in this class,
        /// so all log entries written here share the same value.
        /// </summary>
        private static int object_id = 44602;
        private IMS_Semanas_PlanesService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Constructor
        public MS_Semanas_PlanesController(IMS_Semanas_PlanesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is missing, the indexer returns null and ToString throws,
            // so the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // ApiControllerUrl is static, so each construction rewrites the value shared by all
            // instances; it is always the same string here.
            ApiControllerUrl = "api/MS_Semanas_Planes";
        }
        #endregion
        #region Methods
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever the service returns, including null, is sent with status 200.
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and its total are fetched by two separate service calls with the same where
            // text. RowCount is then overwritten with the total so the client can work out how
            // many pages exist.
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // This overload is chosen when the request carries where and order in the query
            // string. Otherwise the parameterless GetAll handles the call.
            var result = service.SelAll(where : where, order : order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage Post(MS_Semanas_Planes varMS_Semanas_Planes)
        {
            // An invalid model skips the service entirely and falls through to the 400 path below.
            if (this.ModelState.IsValid)
            {
                var result = "-1";

                try
                {
                    Spartan_Bitacora_SQL bitacora;
                    // The service's insert result is taken as the new key. Convert.ToInt32 on the
                    // next line throws a FormatException or OverflowException if that result is
                    // not an integer, and neither is a ServiceException, so the catch does not
                    // handle it.
                    result = Convert.ToString(this.service.Insert(varMS_Semanas_Planes));
                    // The arguments are the request, object_id, the record key, the operation, the
                    // procedure name, the JSON of the submitted body, a flag and a message.
                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex) {
                    Spartan_Bitacora_SQL bitacoraError;
                    // No key exists after a failed insert, so 0 is logged as the record key.
                    bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), true, null);
                    serviceBitacora.Insert(bitacoraError);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            // Every model error is flattened into one list. When an error has an empty
            // ErrorMessage, the message of its Exception is used instead.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL bitacoraModelStateError;
            // The errors are logged as one comma-joined string, e.g. "A" and "B" become "A,B", and
            // the same list is returned as the 400 body.
            bitacoraModelStateError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(bitacoraModelStateError);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
        
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Semanas_Planes varMS_Semanas_Planes)
        {
            // The route id must equal the body's Folio. For example, PUT with id=5 and Folio=7
            // goes to the 400 path even when the model is valid, and then the error list is empty
            // and an empty string is logged.
            if (this.ModelState.IsValid && id == varMS_Semanas_Planes.Folio)
            {
                var result = "-1";

                try
                {
                    Spartan_Bitacora_SQL bitacora;
                    result = Convert.ToString(this.service.Update(varMS_Semanas_Planes));
                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex) {
                    Spartan_Bitacora_SQL bitacoraError;
                    // A failed update logs false with ex.Message, while the success path above
                    // logs true with null.
                    bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), false, ex.Message);
                    serviceBitacora.Insert(bitacoraError);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL bitacoraModelStateError;
            bitacoraModelStateError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(bitacoraModelStateError);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var result = "-1";

            try
            {
                Spartan_Bitacora_SQL bitacora;
                result = Convert.ToString(this.service.Delete(id));
                // Delete has no body, so the serialized id is logged as the payload, e.g. id 12 is
                // logged as "12".
                bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Semanas_Planes", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex) {
                Spartan_Bitacora_SQL bitacoraError;
                bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Semanas_Planes", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Semanas_Planes varMS_Semanas_Planes_Datos_Generales)
        {
	           // Unlike Put, this method checks neither ModelState nor a route id. The key comes
	           // only from the body's Folio, which is also the key written to the log.
	           var result = "-1";

            try
            {
                Spartan_Bitacora_SQL bitacora;
                // Update_Datos_Generales is the service call, but both log entries record the
                // procedure name sp_UpdMS_Semanas_Planes.
                result = Convert.ToString(this.service.Update_Datos_Generales(varMS_Semanas_Planes_Datos_Generales));
                bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Semanas_Planes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex) {
                Spartan_Bitacora_SQL bitacoraError;
                bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, varMS_Semanas_Planes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Semanas_Planes", new JavaScriptSerializer().Serialize(varMS_Semanas_Planes_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
           
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            var result = new MS_Semanas_Planes();
            // Reads one row through the paged query, filtered on Folio with page start 1 and size
            // 1. When no row matches, First throws InvalidOperationException, which this method
            // does not catch.
            result = this.service.ListaSelAll(1, 1, "MS_Semanas_Planes.Folio='" + id.ToString() + "'", "").MS_Semanas_Planess.First();
            // Only Folio, Semanas and Semanas_Semanas_Planes are copied, so every other property
            // in the response keeps its default value.
            var va_resultado = new MS_Semanas_Planes() { 
                                         Folio = result.Folio,
                Semanas = result.Semanas,
                Semanas_Semanas_Planes = result.Semanas_Semanas_Planes,
            };
            return Request.CreateResponse(HttpStatusCode.OK, va_resultado, Configuration.Formatters.JsonFormatter);
        }








        [Authorize]
        [HttpGet]
        public HttpResponseMessage MS_Semanas_PlanesGenerateID()
        {
            // A new MS_Semanas_Planes with default values is inserted, and the key the service
            // returns is sent back to the client.
            var tmpMS_Semanas_Planes = new MS_Semanas_Planes();
            var result = "-1";

            try
            {
                Spartan_Bitacora_SQL bitacora;
                result = Convert.ToString(this.service.Insert(tmpMS_Semanas_Planes));
                // The entry is logged under the procedure name sp_MS_Semanas_PlanesGenerateID even
                // though the service's ordinary Insert is called.
                bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MS_Semanas_PlanesGenerateID", new JavaScriptSerializer().Serialize(tmpMS_Semanas_Planes), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacoraError;
                bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Semanas_PlanesGenerateID", new JavaScriptSerializer().Serialize(tmpMS_Semanas_Planes), true, null);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #region Tunner
        #region GET
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webService = new WebClient();
            // Assigning Headers replaces the whole header collection with the one TokenManager
            // builds from the given user and password.
            webService.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException when the remote call fails, and that exception
            // propagates out of this method.
            var result = webService.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is turned into typed objects and then written back out through this
            // controller's JSON formatter.
            var products = new JavaScriptSerializer().Deserialize<List<MS_Semanas_Planes>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, products, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webService = new WebClient();
            webService.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var result = webService.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var product = new JavaScriptSerializer().Deserialize<MS_Semanas_Planes>(result);
            return Request.CreateResponse(HttpStatusCode.OK, product, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webService = new WebClient();
            webService.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this Tunnel sets UTF-8 for decoding the reply; GetAllTunnel and GetTunnel keep
            // WebClient's default encoding.
            webService.Encoding = Encoding.UTF8;
            // Where and Order are added only when they are not empty, and they are escaped, e.g.
            // "Folio=3" becomes "&Where=Folio%3D3". Web API binds query names case-insensitively,
            // so they reach ListaSelAll's where and order.
            var result = webService.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote reply is passed through as plain text without being deserialized, so the
            // client gets the downstream JSON text unchanged.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
        }

        #endregion

        #region POST

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Semanas_Planes emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is replaced; if it were set before, the
            // replacement would discard it.
            request.Headers["Content-Type"] = "application/json";

            string serializedJson = new JavaScriptSerializer().Serialize(emp);
            // The reply body is a JSON text. CreateResponse writes that string again as a JSON
            // string value, so the client receives it quoted.
            var response = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", serializedJson);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region PUT

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Semanas_Planes emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            string serializedJson = new JavaScriptSerializer().Serialize(emp);
            // Folio is sent as the route id so that Put's check that the id equals the body's
            // Folio passes.
            var response = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", serializedJson);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region DELETE

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            // UploadString is used to issue the DELETE verb. The body is empty because Delete
            // reads only the id from the query string.
            var response = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #endregion
        #endregion
    }
}
