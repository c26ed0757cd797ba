/*
 * Serves Web API endpoints for Tipos_de_Incidencias records: reads by key, full lists, filtered
 * lists and paged lists, plus insert, update, partial update, delete and key generation, all
 * passed to ITipos_de_IncidenciasService. Every write method also records an audit entry of type
 * Spartan_Bitacora_SQL, built by BitacoraHelper.GetBitacora and stored through the bitacora
 * service, both when the service call succeeds and when it throws ServiceException. The Tunnel
 * methods do not touch the service. They rebuild the same calls as HTTP requests to baseApi +
 * ApiControllerUrl, using headers from TokenManager.GetAuthenticationHeader(user, password), and
 * pass the remote result back. The constructor must run first, since it reads baseApi from
 * configuration and sets the URL the tunnels depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_User;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;
using TrackerTypeEnum = oAuth.WebApi.Helpers.BitacoraHelper.TypeSql;

using Zalrimex.Services.Tipos_de_Incidencias;
using Zalrimex.Core.Classes.Tipos_de_Incidencias;


using Zalrimex.Services.Spartan_Bitacora_SQL;

using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    public class Tipos_de_IncidenciasController : BaseApiController
    {
        #region Local Objects and Constructor

        #region ACA
	/// <summary>
	/// Passed as the object identifier to every GetBitacora call in this controller, so all audit
	/// entries written here share this value.
	/// </summary>
	private static int object_id = 44797;
	#endregion

        /// <summary>
        /// Injected through the constructor and used for every record read and write.
        /// </summary>
        private ITipos_de_IncidenciasService service;
        /// <summary>
        /// Used only to store the audit entries built by BitacoraHelper.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Prefix for every tunnel URL. It is joined to ApiControllerUrl by plain string
        /// concatenation, so any separator between the two must already be part of the configured
        /// value.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so one value is shared by all instances. Each construction overwrites it with
        /// the same route text.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

        public Tipos_de_IncidenciasController(ITipos_de_IncidenciasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {

            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, and calling ToString on that throws, so
            // the controller cannot be built without a DBBaseURL setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Incidencias";
        }

        #endregion

        #region Custom methods

        #region Get
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Responds with whatever GetByKey returns, always with status 200, formatted by the
            // JSON formatter whatever the request's Accept header says.
            Tipos_de_Incidencias varTipos_de_Incidencias = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Incidencias, Configuration.Formatters.JsonFormatter);
        }
        #endregion Get

        #region GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipos_de_Incidencias> ListaSpartan_Modulos = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Modulos, Configuration.Formatters.JsonFormatter);
        }
        #endregion GetAll

        #region BACA

        #region ListaSelAll
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one query, and the total comes from a second query that uses the
            // same where text. For example, 95 matching rows with maximumRows 10 give at most 10
            // items and a RowCount of 95.
            Tipos_de_IncidenciasPagingModel varTipos_de_Incidenciass = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varTipos_de_Incidenciass.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Incidenciass, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region GetAllComplete
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipos_de_Incidencias> ListaSpartan_Modulos = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Modulos, Configuration.Formatters.JsonFormatter);
        }
        #endregion GetAllComplete

        #region GetAll by Where and Order
        /// <summary>
        /// Overload of GetAll that hands the caller's where and order text to the service
        /// unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Tipos_de_Incidencias> ListaSpartan_Modulos = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Modulos, Configuration.Formatters.JsonFormatter);
        }
        #endregion GetAll by Where and Order

        #region Post
        [Authorize]
        public HttpResponseMessage Post(Tipos_de_Incidencias varTipos_de_Incidencias)
        {
            if (ModelState.IsValid)
            {
                // Overwritten when the insert succeeds. The failure path returns before this value
                // is used.
                string varNewId = "-1";

                Spartan_Bitacora_SQL varBitacora;
                try
                {
                    // The key returned by the service is turned into a string for the response and
                    // converted back to an integer for the audit entry, so it must be numeric.
                    varNewId = Convert.ToString(service.Insert(varTipos_de_Incidencias));

                    // The success audit entry is written only after the insert returns. Because
                    // this call sits inside the try block, a ServiceException from the audit write
                    // is handled by the catch below.
                    varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varNewId), TrackerTypeEnum.INSERT, "sp_InsTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), true);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException e)
                {
                    // No key exists on failure, so the audit entry uses 0 as the record key.
                    varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, TrackerTypeEnum.INSERT, "sp_InsTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), true);
                    serviceBitacora.Insert(varBitacora);

                    // Returns status 500 with only the exception message as the body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varNewId, Configuration.Formatters.JsonFormatter);
            }
            // Collects every model-binding error. When an error's message is empty, the text of
            // its exception is used instead.
            var errors = ModelState.Where(m => m.Value.Errors.Any()).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            // Audit entry for the rejected request, marked false, with all error messages joined
            // by commas.
            Spartan_Bitacora_SQL varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, TrackerTypeEnum.INSERT, "sp_InsTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(varBitacoraError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
        #endregion Post

        #region Put
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipos_de_Incidencias varTipos_de_Incidencias)
        {
            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // control falls to the 400 path with an empty error list, so the audit message is an
            // empty string.
            if (ModelState.IsValid && id == varTipos_de_Incidencias.Clave)
            {
                Spartan_Bitacora_SQL varBitacora;
                string response = "-1";
                try
                {
                    // The service's update result is returned to the caller as a string.
                    response = Convert.ToString(service.Update(varTipos_de_Incidencias));

                    varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TrackerTypeEnum.UPDATE, "sp_UpdTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), true);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException e)
                {
                    // On failure the audit entry still uses the route id and stores the exception
                    // message.
                    varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TrackerTypeEnum.UPDATE, "sp_UpdTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), false, e.Message);
                    serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Where(m => m.Value.Errors.Any()).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            Spartan_Bitacora_SQL varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, TrackerTypeEnum.UPDATE, "sp_UpdTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(varBitacoraError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            Spartan_Bitacora_SQL varBitacora;
            string response = "-1";
            try
            {
                // Delete has no body to validate, so the service is called directly with the route
                // id.
                response = Convert.ToString(service.Delete(id));

                // The audit payload is just the serialized id, because no entity is available
                // here.
                varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TrackerTypeEnum.DELETE, "sp_DelTipos_de_Incidencias", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TrackerTypeEnum.DELETE, "sp_DelTipos_de_Incidencias", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion Put

        #region Put_Datos_Generales
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipos_de_Incidencias varTipos_de_Incidencias_Datos_Generales)
        {
            // Unlike Put, this method has neither a ModelState check nor a route id. The key comes
            // only from the body's Clave.
            string response = "-1";
            try
            {
                // Calls the service's partial-update method. The audit entries below use the same
                // procedure name as the full update, so both kinds appear alike in the log.
                response = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Incidencias_Datos_Generales));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Incidencias_Datos_Generales.Clave, TrackerTypeEnum.UPDATE, "sp_UpdTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias_Datos_Generales), true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Incidencias_Datos_Generales.Clave, TrackerTypeEnum.UPDATE, "sp_UpdTipos_de_Incidencias", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion Put_Datos_Generales

        #region Get_Datos_Generales
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter from the integer id, for example Tipos_de_Incidencias.Clave='5', and
            // asks for a one-row page starting at 1. First throws InvalidOperationException when
            // no row matches.
            Tipos_de_Incidencias varTipos_de_Incidencias_Usuario = service.ListaSelAll(1, 1, "Tipos_de_Incidencias.Clave='" + id.ToString() + "'", "").Tipos_de_Incidenciass.First();
            // A fresh object is built and only Clave and Descripcion are copied, so every other
            // field in the response keeps its default value.
            Tipos_de_Incidencias conf = new Tipos_de_Incidencias();
            conf.Clave = varTipos_de_Incidencias_Usuario.Clave;
            conf.Descripcion = varTipos_de_Incidencias_Usuario.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, conf, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region GenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_IncidenciasGenerateID()
        {
            // Inserts an empty entity only to get a new key from the service. That key is the
            // response body.
            Tipos_de_Incidencias varTipos_de_Incidencias = new Tipos_de_Incidencias();
            string varNewId = "-1";
            try
            {
                varNewId = Convert.ToString(service.Insert(varTipos_de_Incidencias));

                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varNewId), TrackerTypeEnum.INSERT, "sp_Tipos_de_IncidenciasGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                // As in Post, the failure entry uses key 0 because no key was produced.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, TrackerTypeEnum.INSERT, "sp_Tipos_de_IncidenciasGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Incidencias), true);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varNewId, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #endregion



        #endregion
        #region Tunnel

        /// <summary>
        /// Funcion GetAllTunnel: implementa la peticion al webservice para obtener todos los registros
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // This method carries no Authorize attribute. The user and password from the query
            // string produce the headers for the remote call.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // DownloadString throws WebException when the remote endpoint answers with an
                // error status. The exception is not caught here.
                var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                // The remote JSON is deserialized into entities and then serialized again by this
                // controller's JSON formatter.
                var objeto = new JavaScriptSerializer().Deserialize<List<Tipos_de_Incidencias>>(response);
                return Request.CreateResponse(HttpStatusCode.OK, objeto, Configuration.Formatters.JsonFormatter);
            }
        }

        /// <summary>
        /// Funcion GetTunnel: Implementa la peticion al WebService para obtener un elemento por su id
        /// </summary>
        /// <param name="id">clave entero de un elemento</param>
        /// <returns>objeto JSON</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Forwards to the remote Get action with the id in the query string and relays the
                // single entity.
                var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
                var objeto = new JavaScriptSerializer().Deserialize<Tipos_de_Incidencias>(response);
                return Request.CreateResponse(HttpStatusCode.OK, objeto, Configuration.Formatters.JsonFormatter);
            }
        }
        /// <summary>
        /// Funcion ListaSelAllTunnel: Implementa la peticion al WebService para obtener la lista paginada
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel sets UTF8 on the client, so the downloaded text is decoded as
            // UTF-8.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are URL-escaped and left out entirely when null or empty. For
                // example, the Where text Clave=5 becomes &Where=Clave%3D5.
                var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" + "startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The remote body is passed back unparsed as text/plain, not reformatted as JSON
                // like the other tunnels.
                var objeto = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
                return objeto;
                
            }
        }

        /// <summary>
        /// Funcion PostTunnel: Implementa la peticion al WebService para agregar un elemento
        /// </summary> 
        /// <param name="emp">objeto del tipo Tipos_de_Incidencias</param>
        /// <returns>Response</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipos_de_Incidencias emp, string user, string password)
        {
            using (WebClient client = new WebClient())
            {
                // Assigning Headers replaces the whole collection, so Content-Type has to be set
                // on the next line, after this assignment.
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";

                string serializedItem = new JavaScriptSerializer().Serialize(emp);

                // The remote response text is wrapped by the JSON formatter, so the caller
                // receives it as a JSON string value.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post" ), "POST", serializedItem);
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipos_de_Incidencias emp, string user, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";

                string serializedItem = new JavaScriptSerializer().Serialize(emp);

                // The target key comes from emp.Clave, which keeps the remote Put check that the
                // route id matches the body key.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializedItem);
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers = TokenManager.GetAuthenticationHeader(user, password);
                client.Headers["Content-Type"] = "application/json";

                // UploadString sends the DELETE with an empty body. The remote reply is relayed as
                // a JSON string.
                var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }
        #endregion
        

    }
}
