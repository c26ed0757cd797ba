/*
 * Exposes authorized HTTP endpoints that read, page, insert, update and delete
 * Estatus_de_Suscripcion records through an injected service, and records write attempts as log
 * entries built by BitacoraHelper.GetBitacora and stored through a second service. Write endpoints
 * call the service, log, then answer 200 with the service result as a string, 500 with a
 * ServiceException message, or 400 with the model-state errors. A second group of tunnel endpoints
 * does not call the service; it forwards each call over HTTP to this same route under the
 * configured base URL. Each tunnel authenticates with a header built from the user and password it
 * is given.
 */
using oAuth.WebApi.Controllers;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Estatus_de_Suscripcion;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_de_Suscripcion;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive through the constructor, and the constructor also reads configuration,
    /// so a missing DBBaseURL setting stops the controller from being built.
    /// </summary>
    public class Estatus_de_SuscripcionController : BaseApiController
    {
        /// <summary>
        /// Data access for Estatus_de_Suscripcion records, used by every endpoint except the
        /// tunnels.
        /// </summary>
        private IEstatus_de_SuscripcionService service;
        /// <summary>
        /// Receives one log entry per write attempt: on success, on a caught ServiceException, and
        /// on the 400 branches of Post and Put.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        
        /// <summary>
        /// The tunnel URLs are built by plain concatenation with ApiControllerUrl, so this setting
        /// needs its trailing slash to form a valid path.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static and reassigned by every constructor call, so all instances share one value, which
        /// the tunnels read to build their paths.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Estatus_de_SuscripcionController(IEstatus_de_SuscripcionService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, so ToString throws
            // NullReferenceException here in that case.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_de_Suscripcion";
        }

        /// <summary>
        /// Passed as the second argument of every GetBitacora call, so all log entries from this
        /// controller carry the same value.
        /// </summary>
        private static int object_id = 44400;

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // No not-found check is made; whatever GetByKey returns is serialized with status 200.
            Estatus_de_Suscripcion item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Estatus_de_Suscripcion> list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two service calls that share the same where filter.
            Estatus_de_SuscripcionPagingModel _retur = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount counts all matching rows, not just this page; e.g. maximumRows 10 with 35
            // matches gives at most 10 items and RowCount 35.
            _retur.RowCount = this.service.ListaSelAllCount(where);
            return this.Request.CreateResponse<Estatus_de_SuscripcionPagingModel>(HttpStatusCode.OK, _retur, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Estatus_de_Suscripcion> list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload over the parameterless GetAll when the request supplies
            // where and order; both are passed to the service unchanged.
            IList<Estatus_de_Suscripcion> list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Estatus_de_Suscripcion varEstatus_de_Suscripcion)
        {
            // An invalid model skips the service entirely and falls through to the 400 branch
            // below.
            if (ModelState.IsValid)
            {
                // The "-1" never reaches a 200 response, because a ServiceException returns early
                // and any other exception propagates.
                string _retur = "-1";
                try
                {
                    // The insert result becomes the response body, and the log call below converts
                    // it back with Convert.ToInt32, which needs that result to be numeric.
                    _retur = Convert.ToString(service.Insert(varEstatus_de_Suscripcion));

                    // The log entry gets the new key, the INSERT type, the procedure name, the
                    // entity serialized with JavaScriptSerializer, true and no message.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                        object_id,
                        Convert.ToInt32(_retur),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                        true,
                        null);

                    // This call sits inside the try, so a ServiceException thrown while writing
                    // the entry is also handled by the catch below.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the entry is logged under key 0.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                        true,
                        null);

                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    // The body is only the exception message, with status 500; the caller receives
                    // no key.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every model-state error into one list and uses the exception's message
            // whenever ErrorMessage is empty; e.g. two errors give a two-item list, joined with
            // commas for the log.
            var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            // The validation failure is logged with key 0, false and the joined error text before
            // responding.
            Spartan_Bitacora_SQL varSpartan_Bitacora_SQLInsert = BitacoraHelper.GetBitacora(Request,
            object_id,
            0,
            BitacoraHelper.TypeSql.INSERT,
            "sp_InsEstatus_de_Suscripcion",
            new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
            false,
            string.Join(",", errorList.ToArray()));

            serviceBitacora.Insert(varSpartan_Bitacora_SQLInsert);

            // The error list itself is the 400 body, so the client sees each message separately.
            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_de_Suscripcion varEstatus_de_Suscripcion)
        {
            // Requires the route id to equal the body's Clave; e.g. id 5 with Clave 6 goes to the
            // 400 branch, whose error list may then be empty because the mismatch adds no
            // model-state error.
            if (ModelState.IsValid && id == varEstatus_de_Suscripcion.Clave)
            {
                string _retur = "-1";
                try
                {

                    // The result of Update, converted to a string, becomes the 200 body.
                    _retur = Convert.ToString(service.Update(varEstatus_de_Suscripcion));

                    // Logs under the route id, which equals Clave on this path.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstatus_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                        true,
                        null);

                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    // The failure entry carries false and the exception message, unlike the
                    // success entry.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstatus_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                        false,
                        ex.Message);

                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
            }
            // Same flattening as in Post; an empty ErrorMessage falls back to the exception's
            // message.
            var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            // Logged under the route id even when the id and Clave disagree.
            Spartan_Bitacora_SQL varSpartan_Bitacora_SQLUpdate = BitacoraHelper.GetBitacora(Request,
            object_id,
            id,
            BitacoraHelper.TypeSql.UPDATE,
            "sp_UpdEstatus_de_Suscripcion",
            new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
            false,
            string.Join(",", errorList.ToArray()));

            serviceBitacora.Insert(varSpartan_Bitacora_SQLUpdate);

            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete takes no body and makes no model check; only the route id is used.
            string _retur = "-1";
            try
            {

                _retur = Convert.ToString(service.Delete(id));

                // The payload is just the serialized id; e.g. id 7 is logged as "7".
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(id),
                    true,
                    null);

                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message);

                // The failed delete is logged under the same id, with false and the exception
                // message.
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this makes no model-state or id check; the log key comes from the body's
        /// Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_de_Suscripcion varEstatus_de_Suscripcion_Datos_Generales)
        {
            string _retur = "-1";
            try
            {
                // Calls Update_Datos_Generales, but the log entries below record the same
                // procedure name as Put.
                _retur = Convert.ToString(service.Update_Datos_Generales(varEstatus_de_Suscripcion_Datos_Generales));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    varEstatus_de_Suscripcion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion_Datos_Generales),
                    true,
                    null);

                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    varEstatus_de_Suscripcion_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion_Datos_Generales),
                    false,
                    ex.Message);

                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a one-row page filtered on the id as a string literal, then takes First(),
            // which throws InvalidOperationException when no row matches.
            Estatus_de_Suscripcion rows = service.ListaSelAll(1, 1, "Estatus_de_Suscripcion.Clave='" + id + "'", "").Estatus_de_Suscripcions.First();
            // Only Clave and Descripcion are copied into a fresh object, so every other property
            // of the response keeps its default value.
            Estatus_de_Suscripcion _retur = new Estatus_de_Suscripcion();
            _retur.Clave = rows.Clave;
            _retur.Descripcion = rows.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_de_SuscripcionGenerateID() 
        {
            // A default-constructed entity is inserted, so the response returns whatever key the
            // service produces for that empty record.
            Estatus_de_Suscripcion varEstatus_de_Suscripcion = new Estatus_de_Suscripcion();
            string _retur = "-1";
            try
            {

                _retur = Convert.ToString(service.Insert(varEstatus_de_Suscripcion));

                // The same Insert call is made as in Post, but it is logged under a different
                // procedure name.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    Convert.ToInt32(_retur),
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_de_SuscripcionGenerateID",
                    new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                    true,
                    null);

                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,
                    object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_de_SuscripcionGenerateID",
                    new JavaScriptSerializer().Serialize(varEstatus_de_Suscripcion),
                    true,
                    null);

                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _retur, Configuration.Formatters.JsonFormatter);
        }

        /* ******************************* tuneles para el consumidor webapi ************************** */
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Instead of calling the service, each tunnel gets an authentication header for the
            // given credentials and calls the matching authorized endpoint over HTTP.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Builds the URL base + "api/Estatus_de_Suscripcion/GetAll"; a non-success status
            // surfaces as an uncaught WebException.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized and then serialized again by the JSON formatter, so
            // only properties the entity type knows survive.
            List<Estatus_de_Suscripcion> empList = new JavaScriptSerializer().Deserialize<List<Estatus_de_Suscripcion>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, empList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query value, matching the id parameter of Get.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Estatus_de_Suscripcion emp = new JavaScriptSerializer().Deserialize<Estatus_de_Suscripcion>(result);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel sets UTF-8 on the client, so non-ASCII text in the downloaded body
            // decodes correctly.
            WebClient client = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are escaped and appended only when non-empty; e.g. Where "Clave=3"
            // becomes "&Where=Clave%3D3", and an empty Order adds nothing.
            String result = client.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote JSON is passed through as text/plain without being deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_de_Suscripcion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is assigned, because that assignment replaces the
            // whole collection.
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String stremp = serializer.Serialize(emp);
            // The remote body comes back as raw text, and the JSON formatter encodes it as one
            // JSON string, not as the parsed value.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", stremp);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_de_Suscripcion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String stremp = serializer.Serialize(emp);
            // The query id is taken from emp.Clave, so the remote Put's id check passes.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", stremp);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE with an empty body so that the remote response text
            // can be read back.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        /* ******************************* tuneles para el consumidor webapi ************************** */
    }
}
