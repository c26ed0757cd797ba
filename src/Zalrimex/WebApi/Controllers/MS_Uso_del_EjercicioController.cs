/*
 * Serves one record type over ASP.NET Web API, with reads, paged lists, inserts, updates and
 * deletes going through IMS_Uso_del_EjercicioService. Each write action also builds an audit entry
 * with BitacoraHelper.GetBitacora and stores it through serviceBitacora, both when the service
 * succeeds and when it throws ServiceException. The Tunnel actions have no Authorize attribute.
 * They take a user and password, turn them into headers with TokenManager, and call this same
 * controller's authorized actions over HTTP at the DBBaseURL setting plus ApiControllerUrl. So
 * each tunnel depends on the matching authorized action and on that setting pointing at a host
 * that serves it.
 */
using Newtonsoft.Json;
using Zalrimex.Core.Classes.MS_Uso_del_Ejercicio;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.MS_Uso_del_Ejercicio;
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Linq;
using System.Web;
using System.Web.Http.ModelBinding;
using oAuth.WebAPI.Consumer;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
namespace Zalrimex.WebApi.Controllers
{
    public class MS_Uso_del_EjercicioController : BaseApiController
    {
        /// <summary>
        /// Passed as the entity identifier to every GetBitacora call, so all audit entries from
        /// this controller share it; being static, all instances see the same value.
        /// </summary>
        private static int object_id = 44612;
        private IMS_Uso_del_EjercicioService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public static string ApiControllerUrl { get; set; }
        public string baseApi;

        public MS_Uso_del_EjercicioController(IMS_Uso_del_EjercicioService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Read on every construction; if the key is absent the indexer yields null and
            // ToString throws, so the controller cannot be built.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Uso_del_Ejercicio";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through to the service unchanged; the response is 200 with
            // whatever GetByKey returns.
            MS_Uso_del_Ejercicio MS_Uso_del_Ejercicio = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_Ejercicio, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var response = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            MS_Uso_del_EjercicioPagingModel result = null;
            // Rows and total come from two separate service calls given the same filter. RowCount
            // is the full match count, not the page size: a 10-row page out of 35 matches carries
            // RowCount 35.
            result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Returned as 200 JSON with no filter or paging applied.
            IList<MS_Uso_del_Ejercicio> MS_Uso_del_Ejerciciolist = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_Ejerciciolist, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and order strings are handed to the service exactly as received in the
            // query.
            IList<MS_Uso_del_Ejercicio> MS_Uso_del_Ejerciciolist = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_Ejerciciolist, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(MS_Uso_del_Ejercicio varMS_Uso_del_Ejercicio)
        {
            // Model binding errors and validation attributes on the body decide this branch; an
            // invalid body never reaches the service.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // Insert's return value becomes the response body as a string and is converted
                    // back to an int to key the audit entry. If it is not numeric, Convert.ToInt32
                    // throws FormatException, which this catch does not handle.
                    result = Convert.ToString(service.Insert(varMS_Uso_del_Ejercicio));
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), true);
                    this.serviceBitacora.Insert(b);
                }
                catch (ServiceException ex)
                {
                    // No key was produced, so the entry is keyed with 0 and the error response
                    // carries only the exception message.
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), true);
                    this.serviceBitacora.Insert(b);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            // Uses each error's message, or its exception's message when the text is empty, so
            // binding failures such as malformed JSON still give readable text.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();
            // A rejected body is still audited, keyed 0, with the error texts joined by commas,
            // before the 400 reply lists them.
            var b2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), false, string.Join(",", errors.ToArray()));
            this.serviceBitacora.Insert(b2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Uso_del_Ejercicio varMS_Uso_del_Ejercicio)
        {
            // The route id must equal the body's Folio. For example, id 5 with Folio 7 falls to
            // the 400 branch; the audit entry is keyed 5, and the error list may be empty if the
            // model itself was valid.
            if (ModelState.IsValid && id == varMS_Uso_del_Ejercicio.Folio)
            {
                string result = "-1";
                try
                {
                    // The service's return value is sent back as the response body in string form.
                    result = Convert.ToString(service.Update(varMS_Uso_del_Ejercicio));
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), true);
                    this.serviceBitacora.Insert(b);
                }
                catch (ServiceException ex)
                {
                    // Unlike the success entry, this one passes false and the exception text, so
                    // failed updates can be told apart in the log.
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), false, ex.Message);
                    this.serviceBitacora.Insert(b);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }
            // Reached both for invalid models and for id/Folio mismatches; only the former
            // contribute messages.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();
            var result2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio), false, string.Join(",", errors.ToArray()));
            this.serviceBitacora.Insert(result2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Delete has no model to validate, so the only failure path is a ServiceException
                // from the service.
                result = Convert.ToString(service.Delete(id));
                // The audit payload is just the serialized id, since there is no body to record.
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(id), true);
                this.serviceBitacora.Insert(b);
            }
            catch (ServiceException ex)
            {
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                this.serviceBitacora.Insert(b);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Partial update taking its key from the body's Folio instead of the route. It does not
        /// check ModelState or compare ids, and it logs under the same procedure name as Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Uso_del_Ejercicio varMS_Uso_del_Ejercicio_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Update_Datos_Generales returns a value that is sent back as a string, as in Put.
                result = Convert.ToString(service.Update_Datos_Generales(varMS_Uso_del_Ejercicio_Datos_Generales));
                var oSpartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varMS_Uso_del_Ejercicio_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio_Datos_Generales), true);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                var oSpartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varMS_Uso_del_Ejercicio_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Uso_del_Ejercicio", new JavaScriptSerializer().Serialize(varMS_Uso_del_Ejercicio_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a one-row page filtered by Folio and takes its first item; if nothing
            // matches, First throws InvalidOperationException and no 200 is produced.
            MS_Uso_del_Ejercicio MS_Uso_del_Ejercicio = service.ListaSelAll(1, 1, "MS_Uso_del_Ejercicio.Folio='" + id.ToString() + "'", "").MS_Uso_del_Ejercicios.First<MS_Uso_del_Ejercicio>();
            // Copies only three fields into a fresh object, so the response carries those and
            // every other property keeps its default.
            MS_Uso_del_Ejercicio MS_Uso_del_EjercicioR = new MS_Uso_del_Ejercicio();
            MS_Uso_del_EjercicioR.Folio = MS_Uso_del_Ejercicio.Folio;
            MS_Uso_del_EjercicioR.Uso_del_Ejercicio = MS_Uso_del_Ejercicio.Uso_del_Ejercicio;
            MS_Uso_del_EjercicioR.Uso_del_Ejercicio_Tipo_de_Ejercicio_Rutina = MS_Uso_del_Ejercicio.Uso_del_Ejercicio_Tipo_de_Ejercicio_Rutina;
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_EjercicioR, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MS_Uso_del_EjercicioGenerateID()
        {
            // Inserts an empty object to obtain a new key and returns that key as a string,
            // logging it as an INSERT under its own procedure name.
            MS_Uso_del_Ejercicio obj = new MS_Uso_del_Ejercicio();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(obj));
                var oSpartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MS_Uso_del_EjercicioGenerateID", new JavaScriptSerializer().Serialize(obj), true);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // On failure the entry is keyed 0, as in Post.
                var oSpartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MS_Uso_del_EjercicioGenerateID", new JavaScriptSerializer().Serialize(obj), true);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each tunnel builds a new WebClient with headers from the supplied credentials. A
            // non-success reply from the inner call makes DownloadString or UploadString throw
            // WebException, which no tunnel catches.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The inner GetAll reply is deserialized into a list and serialized again, so the
            // caller gets the same data through this action's JSON formatter.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            List<MS_Uso_del_Ejercicio> MS_Uso_del_Ejercicio = serializer.Deserialize<List<MS_Uso_del_Ejercicio>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_Ejercicio, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id travels as a query parameter to the inner Get action; the reply is
            // re-serialized like GetAllTunnel's.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            MS_Uso_del_Ejercicio MS_Uso_del_Ejercicio = serializer.Deserialize<MS_Uso_del_Ejercicio>(result);
            return Request.CreateResponse(HttpStatusCode.OK, MS_Uso_del_Ejercicio, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII text in the JSON decodes correctly, since this body
            // is passed through as is.
            client.Encoding = Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped, so Where "Folio=3"
            // becomes "&Where=Folio%3D3". The reply is not deserialized: it goes back verbatim as
            // text/plain.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(result, Encoding.UTF8, "text/plain");
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Uso_del_Ejercicio emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // JavaScriptSerializer writes the body, so the inner Post binds it as JSON; the reply,
            // the new key or an error text, is wrapped as a JSON string.
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string parameters = serializer.Serialize(emp);
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", parameters);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Uso_del_Ejercicio emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string parameters = serializer.Serialize(emp);
            // Folio is sent as the route id, so the inner Put's check that id equals Folio passes
            // for whatever Folio the body carries.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", parameters);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id in the query is all
            // the inner Delete reads.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }

}
