/*
 * Exposes Detalle_Antecedentes_No_Patologicos records as a JSON Web API, passing reads and writes
 * to the injected service. Each write (insert, update, delete, ID generation) is followed by a
 * Bitacora log entry built by BitacoraHelper. That entry is written on success and on
 * ServiceException, with the entity serialized as JSON and object_id as the object code. The
 * Tunnel actions never touch the service. Instead, they build a URL from the DBBaseURL setting
 * plus ApiControllerUrl and call this same API over HTTP, with headers that TokenManager builds
 * from a user name and password. They then relay the answer.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Detalle_Antecedentes_No_Patologicos;
using Zalrimex.Services.Detalle_Antecedentes_No_Patologicos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Antecedentes_No_PatologicosController : BaseApiController
    {
        /// <summary>
        /// Object code passed unchanged to every BitacoraHelper.GetBitacora call in this class.
        /// </summary>
        private static int object_id = 44342;
        private IDetalle_Antecedentes_No_PatologicosService service;
		private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// The Tunnel actions append ApiControllerUrl directly to this value with no separator, so
		/// the setting needs a trailing slash.
		/// </summary>
		public string baseApi;
		
        /// <summary>
        /// Static, so it is shared by all instances; each constructor run assigns it the same value
        /// again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Antecedentes_No_PatologicosController(IDetalle_Antecedentes_No_PatologicosService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
			// AppSettings returns null for a missing key, and ToString on null throws, so the
			// controller cannot be constructed without DBBaseURL.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Detalle_Antecedentes_No_Patologicos";
		}

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Detalle_Antecedentes_No_Patologicos entity = this.service.GetByKey(id, false);
            // Answers 200 with whatever GetByKey returned, serialized by the JSON formatter.
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);

        }

        // GET: api/Detalle_Antecedentes_No_Patologicos
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var list = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,
                            string where = "", string order = "") {

            // The page and the total come from two separate service calls filtered by the same
            // where text. RowCount therefore counts every matching row, not only this page: with
            // 35 matches and maximumRows 10, the page holds up to 10 rows and RowCount is 35.
            Detalle_Antecedentes_No_PatologicosPagingModel paginado = service.ListaSelAll(startRowIndex, maximumRows,
                                                                  where, order);
            paginado.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, paginado, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var list = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Web API picks this overload over the parameterless GetAll when the query string carries
        /// both where and order.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var list = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        // POST: api/Detalle_Antecedentes_No_Patologicos
        [Authorize]
        public HttpResponseMessage Post([FromBody]Detalle_Antecedentes_No_Patologicos varDetalle_Antecedentes_No_Patologicos)
        {
            string ret = "-1";

            if (ModelState.IsValid)
            {
                try
                {
                    // The service's returned key is kept as a string because it is both logged and
                    // sent back as the response body.
                    ret = Convert.ToString(this.service.Insert(varDetalle_Antecedentes_No_Patologicos));

                    // Convert.ToInt32 turns the key back into an int for the log entry, and the
                    // entity is serialized again as the log payload.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_No_Patologicos",
                        new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), true, null);

                    // Only ServiceException is caught, so any other exception from the insert or
                    // the log write escapes this action.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists on failure, so the entry uses 0; the same error message is
                    // logged and returned with status 500.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_No_Patologicos",
                        new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), false, ex.Message);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-binding error into one list; an error whose ErrorMessage is
                // empty falls back to its exception's message.
                var message = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The log entry gets the messages joined with commas, while the client gets them
                // as a JSON array with status 400.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_No_Patologicos",
                    new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), false, String.Join(",", message.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        // PUT: api/Detalle_Antecedentes_No_Patologicos/5
        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, [FromBody]Detalle_Antecedentes_No_Patologicos varDetalle_Antecedentes_No_Patologicos)
        {
            string ret = "-1";

            // Both checks must pass: the route id must equal the body's Folio, so PUT with id 5
            // and Folio 7 takes the else branch.
            if (ModelState.IsValid && id == varDetalle_Antecedentes_No_Patologicos.Folio)
            {
                try
                {
                    ret = Convert.ToString(this.service.Update(varDetalle_Antecedentes_No_Patologicos));

                    // The route id, equal to Folio at this point, keys the log entry.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_No_Patologicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), true, null);

                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_No_Patologicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), false, ex.Message);

                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When only the id check failed, ModelState holds no errors, so both the returned
                // list and the logged text are empty.
                var message = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_No_Patologicos",
                      new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos), false, String.Join(",", message.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string ret = "-1";
            try
            {
                // Delete has no ModelState check; the id alone decides which row the service
                // removes.
                ret = Convert.ToString(this.service.Delete(id));

                // Only the id is known, so the log payload is the id serialized on its own: 5
                // becomes the text 5.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Antecedentes_No_Patologicos",
                   new JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Antecedentes_No_Patologicos",
                   new JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Partial update through Update_Datos_Generales with no ModelState or id check. The key
        /// comes only from the body's Folio, which keys both log entries, and they are logged under
        /// the same procedure name as Put.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales([FromBody]Detalle_Antecedentes_No_Patologicos varDetalle_Antecedentes_No_Patologicos_Datos_Generales)
        {
            string ret = "-1";

            try
            {
                ret = Convert.ToString(this.service.Update_Datos_Generales(varDetalle_Antecedentes_No_Patologicos_Datos_Generales));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    varDetalle_Antecedentes_No_Patologicos_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_No_Patologicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos_Datos_Generales), true, null);

                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    varDetalle_Antecedentes_No_Patologicos_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_No_Patologicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_No_Patologicos_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches a single row by filtering ListaSelAll on Folio with a page size of 1; id 12
            // produces the filter Detalle_Antecedentes_No_Patologicos.Folio='12'.
            List<Detalle_Antecedentes_No_Patologicos> lis = service.ListaSelAll(1, 1,
                            "Detalle_Antecedentes_No_Patologicos.Folio" + "='" + id + "'", "").Detalle_Antecedentes_No_Patologicoss.ToList();

            // First throws InvalidOperationException when the page is empty.
            Detalle_Antecedentes_No_Patologicos entity = lis.First();

            // Copies only the key and this group's fields into a fresh object, so every other
            // member goes out at its default. Sustancia_Sustancias and
            // Frecuencia_Frecuencia_Sustancias are copied alongside Sustancia and Frecuencia.
            Detalle_Antecedentes_No_Patologicos entityReturn = new Detalle_Antecedentes_No_Patologicos();
            entityReturn.Folio = entity.Folio;

            entityReturn.Sustancia = entity.Sustancia;
            entityReturn.Sustancia_Sustancias = entity.Sustancia_Sustancias;

            entityReturn.Frecuencia = entity.Frecuencia;
            entityReturn.Frecuencia_Frecuencia_Sustancias = entity.Frecuencia_Frecuencia_Sustancias;

            entityReturn.Cantidad = entity.Cantidad;

            return Request.CreateResponse(HttpStatusCode.OK, entityReturn, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize, HttpGet]
        public HttpResponseMessage Detalle_Antecedentes_No_PatologicosGenerateID()
        {
            // Inserts a default-constructed entity so the service hands back a new key. That key
            // becomes the response body and is logged under the GenerateID procedure name rather
            // than the insert one.
            Detalle_Antecedentes_No_Patologicos entity = new Detalle_Antecedentes_No_Patologicos();
            string ret = "-1";

            try
            {
                ret = Convert.ToString(this.service.Insert(entity));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Antecedentes_No_PatologicosGenerateID",
                    new JavaScriptSerializer().Serialize(entity), true, null);

                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Antecedentes_No_PatologicosGenerateID",
                    new JavaScriptSerializer().Serialize(entity), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Calls GetAll on the host in DBBaseURL with the credentials turned into headers by
            // TokenManager; the JSON is deserialized into entities and serialized again for the
            // response.
            string url = baseApi + ApiControllerUrl + "/GetAll";
            string allJson;
            allJson = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(url);
            var requestModel = new JavaScriptSerializer().Deserialize<List<Detalle_Antecedentes_No_Patologicos>>(allJson);

            return Request.CreateResponse(HttpStatusCode.OK, requestModel, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Same round trip as GetAllTunnel, but for one record, with the id placed in the query
            // string.
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id;
            string allJson;
            allJson = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(url);
            var requestModel = new JavaScriptSerializer().Deserialize<Detalle_Antecedentes_No_Patologicos>(allJson);

            return Request.CreateResponse(HttpStatusCode.OK, requestModel, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows,
                            string Where, string Order,
                            string user, string password)
        {
            // Where and Order are escaped with Uri.EscapeDataString and left out when empty, so
            // the target falls back to its empty-string defaults; Where "a = 1" is sent as
            // a%20%3D%201.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where)? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order)? "" : "&Order=" + Uri.EscapeDataString(Order));

            string allJson; 
            // Setting Encoding to UTF8 makes DownloadString decode the reply as UTF-8 instead of
            // the WebClient default.
            allJson = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            }.DownloadString(url);

            // The JSON is passed through unparsed as text/plain, unlike the other tunnels, which
            // deserialize it first.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(allJson, System.Text.Encoding.UTF8, "text/plain")
            };
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Antecedentes_No_Patologicos emp, string user, string password)
        {
            // The remote Post returns the new key as a JSON string, which is wrapped again as a
            // JSON string here.
            string url = baseApi + ApiControllerUrl + "/Post";
            WebClient serviceClient = new WebClient();
            serviceClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            serviceClient.Headers["Content-Type"] = "application/json";
            string jsonPost = new JavaScriptSerializer().Serialize(emp);
            // If the remote answers 400 or 500, UploadString throws WebException, so the remote
            // error body is not returned as this action's response.
            var result = serviceClient.UploadString(new Uri(url), "POST", jsonPost);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Antecedentes_No_Patologicos emp, string user, string password)
        {
            // The query's Id is taken from emp.Folio, so the remote Put's id check matches the
            // body's Folio.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;
            WebClient serviceClient = new WebClient();
            serviceClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            serviceClient.Headers["Content-Type"] = "application/json";
            string jsonPut = new JavaScriptSerializer().Serialize(emp);
            var result = serviceClient.UploadString(new Uri(url), "PUT", jsonPut);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id;
            WebClient serviceClient = new WebClient();
            serviceClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            serviceClient.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; the Content-Type header is set but no content
            // follows.
            var result = serviceClient.UploadString(new Uri(url), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
