/*
 * Exposes MS_Musculos records over HTTP, reading and writing them through IMS_MusculosService and
 * returning results as JSON. Each write action (insert, update, delete, ID generation) also writes
 * one entry through serviceBitacora. That entry carries the stored procedure name, the serialized
 * payload, a success flag and any error message, whether the attempt succeeded, failed in the
 * service or was rejected by model validation. The tunnel actions take user and password, turn
 * them into an authentication header on a WebClient, call the matching action under baseApi plus
 * ApiControllerUrl, and relay what comes back. The constructor must have run before any tunnel URL
 * is built, because it sets both baseApi and the static ApiControllerUrl.
 */
using Zalrimex.Core.Classes.MS_Musculos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.MS_Musculos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Net.Http.Headers;
using System.Web.Http.Routing;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    public class MS_MusculosController : BaseApiController
    {
        /// <summary>
        /// Data access used by every read and write action.
        /// </summary>
        private IMS_MusculosService service;
        /// <summary>
        /// Log sink that receives exactly one entry per write attempt, on each success or failure
        /// path.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier argument to every BitacoraHelper.GetBitacora call, so
        /// all log entries from this controller share it.
        /// </summary>
        private static int object_id = 44578;

        /// <summary>
        /// Prefix for every tunnel URL; it is concatenated directly with ApiControllerUrl, so the
        /// configured value needs a trailing slash for the paths to join correctly.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances and reassigned to the same value by each
        /// constructor.
        /// </summary>
        public static string ApiControllerUrl { get; set; }


        public MS_MusculosController(IMS_MusculosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If DBBaseURL is absent from appSettings the indexer yields null and ToString throws,
            // so the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Musculos";
        }


        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever the service returns is sent with status 200; this action has no separate
            // not-found branch.
            MS_Musculos item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<MS_Musculos> nInterlocutores = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, nInterlocutores, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings go to the service unchanged.
            MS_MusculosPagingModel nMS_Musculoss = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten by a separate count over the same filter, so it reports the
            // total number of matching rows rather than the size of this page; order does not
            // affect the count.
            nMS_Musculoss.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, nMS_Musculoss, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same response shape as GetAll, but the list comes from SelAllComplete instead of
            // SelAll.
            IList<MS_Musculos> nInterlocutores = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, nInterlocutores, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards caller-supplied filter and sort text to the service
            // as is.
            IList<MS_Musculos> nMS_Musculoss = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, nMS_Musculoss, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(MS_Musculos varMS_Musculos)
        {
            // Only a valid model reaches the insert; otherwise execution falls through to the
            // error collection below and returns 400.
            if (ModelState.IsValid)
            {
                // Replaced by the service result before any 200 response, so this initial value is
                // never sent back.
                var UsuarioIdInsert = "-1";
                try
                {
                    // The returned key is kept as text for the response and converted back to int
                    // for the log. Only ServiceException is caught below, so any other exception,
                    // including a FormatException from Convert.ToInt32, propagates without a log
                    // entry.
                    UsuarioIdInsert = Convert.ToString(service.Insert(varMS_Musculos)); ;
                    Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(UsuarioIdInsert), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), true, null);
                    serviceBitacora.Insert(nSESBitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the log records 0 as the record id,
                    // and the service message is returned with 500.
                    Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), false, ex.Message);
                    serviceBitacora.Insert(nSESBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, UsuarioIdInsert, Configuration.Formatters.JsonFormatter);
            }

            //Devuelve los errores de not NULL
            var errors = ModelState.SelectMany(
                 m => m.Value.Errors.Select
                (
                     err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message
                 )
             ).ToList();
            // Each model error contributes its ErrorMessage, or the exception message when
            // ErrorMessage is empty. The messages are joined with commas for the log, while the
            // client receives the list itself.
            Spartan_Bitacora_SQL nSESBitacora1 = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), false, String.Join(",", errors.ToArray()));
            serviceBitacora.Insert(nSESBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }



        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, MS_Musculos varMS_Musculos)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // the errors list below is empty, so the client gets 400 with an empty array and the
            // log message is an empty string.
            if (ModelState.IsValid && id == varMS_Musculos.Folio)
            {
                var UsuarioIdInsert = "-1";
                try
                {
                    // The update result is returned as text, just as Post returns the new key.
                    UsuarioIdInsert = Convert.ToString(service.Update(varMS_Musculos)); ;
                    // The route id, already checked to match Folio, identifies the record in the
                    // log.
                    Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), true, null);
                    serviceBitacora.Insert(nSESBitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), false, ex.Message);
                    serviceBitacora.Insert(nSESBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, UsuarioIdInsert, Configuration.Formatters.JsonFormatter);
            }

            //Devuelve los errores de not NULL
            var errors = ModelState.SelectMany(
                 m => m.Value.Errors.Select
                (
                     err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message
                 )
             ).ToList();
            // This failure log uses the route id even when the body's Folio differs from it.
            Spartan_Bitacora_SQL nSESBitacora1 = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos), false, String.Join(",", errors.ToArray()));
            serviceBitacora.Insert(nSESBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete performs no validation; the id goes straight to the service.
            var UsuarioIdInsert = "-1";
            try
            {
                UsuarioIdInsert = Convert.ToString(service.Delete(id)); ;
                // The logged payload is the serialized id, since there is no body.
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Musculos", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(nSESBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Musculos", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(nSESBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, UsuarioIdInsert, Configuration.Formatters.JsonFormatter);
        }


      


        /// <summary>
        /// Takes the record id from the body's Folio instead of the route, and checks neither
        /// ModelState nor an id match before updating.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]

        public HttpResponseMessage Put_Datos_Generales(MS_Musculos varMS_Musculos_Datos_Generales)
        {

            var UsuarioIdInsert = "-1";
            try
            {
                UsuarioIdInsert = Convert.ToString(service.Update_Datos_Generales(varMS_Musculos_Datos_Generales));
                // Logged under the same procedure name as a full Put, so log entries do not
                // distinguish the two kinds of update.
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varMS_Musculos_Datos_Generales.Folio), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos_Datos_Generales), true, null);
                serviceBitacora.Insert(nSESBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varMS_Musculos_Datos_Generales.Folio), BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Musculos", new JavaScriptSerializer().Serialize(varMS_Musculos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(nSESBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, UsuarioIdInsert, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches through the paged query with a Folio filter built from the numeric id and
            // takes the first row. If no row matches, First throws InvalidOperationException
            // instead of producing a not-found response.
            MS_Musculos varMS_Musculos = service.ListaSelAll(startRowIndex: 1, maximumRows: 1, Where: "MS_Musculos.Folio='" + id + "'", order: "").MS_Musculoss.First();
            // Only Folio, Musculo and Musculo_Musculos are copied; every other property of the
            // response object keeps its default value.
            MS_Musculos itemDatosGenerales = new MS_Musculos();
            itemDatosGenerales.Folio = varMS_Musculos.Folio;
            itemDatosGenerales.Musculo = varMS_Musculos.Musculo;
            itemDatosGenerales.Musculo_Musculos = varMS_Musculos.Musculo_Musculos;

            return Request.CreateResponse(HttpStatusCode.OK, itemDatosGenerales, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage MS_MusculosGenerateID()
        {
            // Inserts a blank record to obtain a new key, so this GET changes data and each call
            // creates one row.
            MS_Musculos nMS_Musculos = new MS_Musculos();
            var UsuarioIdInsert = "-1";
            try
            {
                UsuarioIdInsert = Convert.ToString(service.Insert(nMS_Musculos));
                // Logged as an insert under its own procedure name, so log entries can be told
                // apart from normal Post inserts.
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(UsuarioIdInsert), BitacoraHelper.TypeSql.INSERT, "sp_MS_MusculosGenerateID", new JavaScriptSerializer().Serialize(nMS_Musculos), true, null);
                serviceBitacora.Insert(nSESBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL nSESBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_MusculosGenerateID", new JavaScriptSerializer().Serialize(nMS_Musculos), false, ex.Message);
                serviceBitacora.Insert(nSESBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, UsuarioIdInsert, Configuration.Formatters.JsonFormatter);
        }



        #region Metodos Tunnel


        /// <summary>
        /// Obtiene todos los MS_Musculos por medio del tunnel
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            // Carries no Authorize attribute; the caller's credentials arrive as query parameters
            // and are turned into the header for the downstream request. A non-success downstream
            // status surfaces as a WebException rather than being relayed.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downstream JSON is parsed into a list and serialized again by this API's JSON
            // formatter.
            List<MS_Musculos> nMS_Musculoss = new JavaScriptSerializer().Deserialize<List<MS_Musculos>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, nMS_Musculoss, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene un MS_Musculos por medio del tunnel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Builds the downstream Get URL with the id as a query parameter, then deserializes
            // the single record the same way as GetAllTunnel.
            var result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            MS_Musculos varMS_Musculos = new JavaScriptSerializer().Deserialize<MS_Musculos>(result);
            return Request.CreateResponse(HttpStatusCode.OK, varMS_Musculos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene un listado de MS_Musculos por medio del tunnel o que cumplan las condiciones search o los select de códigos
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="Where"></param>
        /// <param name="Order"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set here so the downstream text is decoded correctly before being relayed.
            client.Encoding = System.Text.Encoding.UTF8;
            // Empty filter or sort values are left out of the query string, and non-empty ones are
            // escaped; for example, Where "Folio=3" becomes "&Where=Folio%3D3".
            var result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows="
                + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );
            // The downstream body is passed through as plain text without being parsed, unlike the
            // other tunnel reads.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
            return response;
        }

        /// <summary>
        /// Inserta un MS_Musculos por medio del tunnel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(MS_Musculos emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The body is serialized with JavaScriptSerializer and marked as JSON so the
            // downstream Post can bind it to MS_Musculos.
            client.Headers["Content-Type"] = "application/json";
            string jsonMS_MusculosDTO = new JavaScriptSerializer().Serialize(emp);
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonMS_MusculosDTO);
            // The result is the raw downstream response text, which the JSON formatter encodes
            // again as a JSON string value rather than parsing it.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        } 
        
        /// <summary>
        /// Actualiza un MS_Musculos por medio del tunnel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(MS_Musculos emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string jsonMS_MusculosDTO = new JavaScriptSerializer().Serialize(emp);
            // Using emp.Folio as the route id ensures it equals the body's Folio, which the
            // downstream Put requires before it will update.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonMS_MusculosDTO);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Elimina un MS_Musculos por medio del tunnel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Sends DELETE through UploadString with an empty body; the id travels only in the
            // query string.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        #endregion

    }
}
