/*
 * Serves HTTP endpoints that read, page, insert, update and delete Tipo_de_Enfoque_del_Ejercicio
 * records through an injected service. Each insert, update or delete attempt is also written as a
 * Spartan_Bitacora_SQL entry through a second injected service. Read actions return the service
 * result through the JSON formatter. Write actions turn a ServiceException into a 500 carrying its
 * message, and turn model validation errors into a 400 carrying the list of messages. The Tunnel
 * actions have no authorization attribute: they build an auth header from a user and password and
 * replay the call over HTTP against baseApi plus ApiControllerUrl, so they depend on both values
 * being set by the constructor.
 */
namespace Zalrimex.WebApi.Controllers
{
    #region Using
    using Core.Classes.Tipo_de_Enfoque_del_Ejercicio;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using System.Linq;
    using Services.Tipo_de_Enfoque_del_Ejercicio;
    using Core.Classes.Spartan_Bitacora_SQL;
    using Core.Exceptions.Service;
    using Services.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    using oAuth.WebAPI.Consumer;
    using System;
    using System.Web.Script.Serialization;
    using System.Configuration;
    #endregion

    #region Controller
    /// <summary>
    /// Web API builds one instance per request, so the instance fields below hold only the injected
    /// services and the configured base address for that request.
    /// </summary>
    public class Tipo_de_Enfoque_del_EjercicioController : BaseApiController
    {
        #region Initial
        private ITipo_de_Enfoque_del_EjercicioService service;
        public string baseApi;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// This is static but reassigned by every constructor call to the same relative route,
        /// which the Tunnel actions append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// This value is passed as the first argument of every BitacoraHelper.GetBitacora call in
        /// this controller, tying each log entry to this resource.
        /// </summary>
        private static int object_id = 44610;
        public Tipo_de_Enfoque_del_EjercicioController(ITipo_de_Enfoque_del_EjercicioService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings yields null for a missing key, so without DBBaseURL the ToString call
            // throws and the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This is joined to baseApi with no separator, so baseApi must end with a slash; for
            // example, a base ending in "/" gives
            // "<base>/api/Tipo_de_Enfoque_del_Ejercicio/GetAll".
            ApiControllerUrl = "api/Tipo_de_Enfoque_del_Ejercicio";
        }
        #endregion

        #region Methods
        // GET api/<controller>/5
        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // gets the data
            Tipo_de_Enfoque_del_Ejercicio entities = service.GetByKey(id, false);
            var response = Request.CreateResponse(HttpStatusCode.OK, entities,
                            Configuration.Formatters.JsonFormatter);
            return response;
        }
        // GET api/<controller>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            // gets the data
            IList<Tipo_de_Enfoque_del_Ejercicio> entities = service.SelAll(false);
            var response = Request.CreateResponse(HttpStatusCode.OK, entities,
                            Configuration.Formatters.JsonFormatter);
            return response;
        }
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var response = new Tipo_de_Enfoque_del_EjercicioPagingModel();
            // The page and the total come from two separate service calls; the total is what lets
            // a client compute how many pages exist.
            response = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count takes only the filter, since ordering does not change how many rows match.
            response.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, response,
                            Configuration.Formatters.JsonFormatter);
        }
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Enfoque_del_Ejercicio> m = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, m,
                                    Configuration.Formatters.JsonFormatter);
        }
        // GET api/<controller>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // gets the data
            IList<Tipo_de_Enfoque_del_Ejercicio> entities = service.SelAll(false, where, order);
            // The where and order strings are handed to the service exactly as received.
            var response = Request.CreateResponse(HttpStatusCode.OK, entities,
                            Configuration.Formatters.JsonFormatter);
            return response;
        }
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Tipo_de_Enfoque_del_Ejercicio varTipo_de_Enfoque_del_Ejercicio)
        {
            if (ModelState.IsValid)
            {
                // Set default value, in case of error
                string id = "-1";
                // use the default settings of the api controller for parsing

                try
                {
                    // The Insert result becomes the response id as a string and is converted back
                    // to int for the log key. A non-numeric result would throw FormatException,
                    // which is not a ServiceException and so is not caught here.
                    id = Convert.ToString(service.Insert(varTipo_de_Enfoque_del_Ejercicio));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    // No key exists after a failed insert, so the log entry is keyed 0.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, id,
                            Configuration.Formatters.JsonFormatter);
            }
            // Validation errors are flattened across all entries, using the exception message when
            // ErrorMessage is empty, as with a binding failure that carries only an exception. For
            // example, two failing fields give a two-string list, which is comma-joined for the
            // log and returned as the 400 body.
            var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL varSpartan_Bitacora_SQL2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(varSpartan_Bitacora_SQL2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        // PUT api/<controller>/5
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Enfoque_del_Ejercicio varTipo_de_Enfoque_del_Ejercicio)
        {

            // The route id must equal the body's Folio. With id 5 and Folio 7, a valid model still
            // takes the 400 path, and the error list is then empty.
            if (ModelState.IsValid && id == varTipo_de_Enfoque_del_Ejercicio.Folio)
            {
                // Set default value, in case of error
                string idResult = "-1";
                try
                {
                    // use the default settings of the api controller for parsing
                    idResult = Convert.ToString(service.Update(varTipo_de_Enfoque_del_Ejercicio));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                }
                catch (ServiceException e)
                {
                    // Unlike the success entry, this entry passes false and the exception message,
                    // so the log records why the update failed.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), false, e.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, idResult,
                                 Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL varSpartan_Bitacora_SQL2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(varSpartan_Bitacora_SQL2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Set default value, in case of error
            string idResult = "-1";
            // The delete key itself, not an entity, is serialized as the log payload.
            try
            {
                // use the default settings of the api controller for parsing
                idResult = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, idResult,
                             Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// This variant does no ModelState check and takes no route id; the body's Folio alone keys
        /// the log, under the same procedure name as Put.
        /// </summary>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Enfoque_del_Ejercicio varTipo_de_Enfoque_del_Ejercicio_Datos_Generales)
        {

            // Set default value, in case of error
            string idResult = "-1";
            try
            {
                // use the default settings of the api controller for parsing
                idResult = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Enfoque_del_Ejercicio_Datos_Generales));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Enfoque_del_Ejercicio_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio_Datos_Generales), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Enfoque_del_Ejercicio_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Enfoque_del_Ejercicio", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, idResult,
                             Configuration.Formatters.JsonFormatter);

        }

        // GET api/<controller>/5
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // This requests a one-row page (start 1, size 1) filtered on Folio, with the id
            // written into the filter text as a quoted literal. First throws
            // InvalidOperationException when nothing matches, and nothing here catches it.
            var tipo_Compra = service.ListaSelAll(1, 1, "Tipo_de_Enfoque_del_Ejercicio.Folio='" + id + "'", "").Tipo_de_Enfoque_del_Ejercicios.First();
            // Only Folio and Descripcion are copied, so every other property of the returned
            // entity keeps its default value.
            Tipo_de_Enfoque_del_Ejercicio entities = new Tipo_de_Enfoque_del_Ejercicio();
            entities.Folio = tipo_Compra.Folio;
            entities.Descripcion = tipo_Compra.Descripcion;

            // gets the data
            var response = Request.CreateResponse(HttpStatusCode.OK, entities,
                            Configuration.Formatters.JsonFormatter);
            return response;
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage Tipo_de_Enfoque_del_EjercicioGenerateID()
        {
            // An empty entity is inserted so the service creates a new record and returns its key,
            // which the caller receives as the new id.
            Tipo_de_Enfoque_del_Ejercicio varTipo_de_Enfoque_del_Ejercicio = new Tipo_de_Enfoque_del_Ejercicio();
            // Set default value, in case of error
            string id = "-1";
            // use the default settings of the api controller for parsing

            try
            {
                id = Convert.ToString(service.Insert(varTipo_de_Enfoque_del_Ejercicio));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Enfoque_del_EjercicioGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                // As in Post, a failed insert has no key, so the log entry uses 0.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_Enfoque_del_EjercicioGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Enfoque_del_Ejercicio), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, id,
                        Configuration.Formatters.JsonFormatter);


        }

        /// <summary>
        /// These actions authenticate against the same API using the supplied credentials instead
        /// of the caller's own token. A non-success reply from the remote call surfaces as a
        /// WebException from WebClient, and these actions do not catch it.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            var o = new System.Net.WebClient { Headers = credentials };
            // This calls this controller's own GetAll route on the configured base and
            // deserializes the JSON before re-serializing it with the JSON formatter.
            var jsonString = o.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Tipo_de_Enfoque_del_Ejercicio> entity = new JavaScriptSerializer().Deserialize<List<Tipo_de_Enfoque_del_Ejercicio>>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            var o = new System.Net.WebClient { Headers = credentials };
            // The id is passed as a query parameter to the remote Get route.
            var jsonString = o.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Tipo_de_Enfoque_del_Ejercicio entity = new JavaScriptSerializer().Deserialize<Tipo_de_Enfoque_del_Ejercicio>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 is set explicitly here so that non-ASCII text in the page decodes correctly;
            // the other Tunnel actions keep WebClient's default encoding.
            var o = new System.Net.WebClient { Headers = credentials, Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are appended only when non-empty and are escaped so that spaces,
            // quotes and '=' survive. For example, Where "Folio=3" becomes "&Where=Folio%3D3".
            var jsonString = o.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" +
                "startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote JSON is returned as raw text without parsing, so the paging model,
            // including RowCount, passes through unchanged.
            var resp = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(jsonString, System.Text.Encoding.UTF8, "text/plain") };
            return resp;
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Enfoque_del_Ejercicio emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = credentials;
            // The content type is set after assigning the credential headers so that it lands in
            // the same header collection and the remote Post binds the body as JSON.
            webClient.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var jsonString = serializer.Serialize(emp);
            // UploadString returns the remote response body as text. That text, which is itself a
            // JSON-encoded id, is serialized again here, so the client receives a JSON string
            // containing that JSON.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Enfoque_del_Ejercicio emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = credentials;
            webClient.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var jsonString = serializer.Serialize(emp);
            // Folio is sent as the route id so that the remote Put's check that the id equals
            // Folio passes.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            var credentials = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = credentials;
            webClient.Headers["Content-Type"] = "application/json";
            // The DELETE carries an empty body; only the id in the query string identifies the
            // record.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
    #endregion
}
