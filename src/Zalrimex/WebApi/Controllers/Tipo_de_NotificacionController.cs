/*
 * Serves a notification-type entity over Web API. The authorized read endpoints hand their work to
 * an injected service. The write endpoints (insert, update, delete, partial update, ID generation)
 * call that service and then write an audit entry through a second service, whether the call
 * succeeds or throws ServiceException. The tunnel endpoints take a user and password, get
 * authentication headers from TokenManager, and replay the request over HTTP against this same
 * controller route at the DBBaseURL address, returning what comes back.
 */
using Autofac;
using Zalrimex.Core.Classes.Tipo_de_Notificacion;
using Zalrimex.Services.Tipo_de_Notificacion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Routing;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using oAuth.WebAPI.Consumer;
using System.Text;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Each action returns HttpResponseMessage built with the JSON formatter, except
    /// ListaSelAllTunnel, which returns the downloaded body as plain text.
    /// </summary>
    public class Tipo_de_NotificacionController : BaseApiController
    {
        /// <summary>
        /// Does the entity reads and writes; it is set once in the constructor and used by every
        /// non-tunnel action.
        /// </summary>
        private ITipo_de_NotificacionService service;
        /// <summary>
        /// Receives the audit records built by BitacoraHelper after each write attempt.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from app settings when the instance is created; if DBBaseURL is absent, the indexer
        /// yields null and ToString throws, so the controller cannot be constructed.
        /// </summary>
        public string baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes.
        /// </summary>
        static int object_id = 44699;

        /// <summary>
        /// Static, so every instance shares it; the constructor rewrites the same value each time,
        /// and the tunnel methods add it to baseApi.
        /// </summary>
        public static string ApiControllerUrl{ get; set;}
        public Tipo_de_NotificacionController(ITipo_de_NotificacionService service,ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            ApiControllerUrl = "api/Tipo_de_Notificacion";
        }

        // GET: api/Tipo_de_Notificacion/Tipo_de_Notificacion?id=5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The second argument to GetByKey is always false in this controller.
            Tipo_de_Notificacion Tipo_de_Notificacion = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK , Tipo_de_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        // GET: api/Tipo_de_Notificacion/GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_de_Notificacion> Tipo_de_Notificacions = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Notificacions, Configuration.Formatters.JsonFormatter);
        }

        // Filters by  startRowIndex, maximumRows
        // GET: api/Tipo_de_Notificacion/ListaSelAll?startRowIndex=1 & maximumRows=5 & where=Id='3master'  & order=Id
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Gets one page of rows using the caller's filter and sort text as given.
            Tipo_de_NotificacionPagingModel model = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second call with the same filter fills RowCount, so the count ignores
            // startRowIndex and maximumRows.
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse<Tipo_de_NotificacionPagingModel>(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        // GET: api/Tipo_de_Notificacion/GetAllComplete
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Notificacion> Tipo_de_Notificacions = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Notificacions, Configuration.Formatters.JsonFormatter);
        }

        // GET: api/Tipo_de_Notificacion/GetAll?where=Id='3master'&order=Id
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Tipo_de_Notificacion> Tipo_de_Notificacions = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Notificacions, Configuration.Formatters.JsonFormatter);
        }

        // POST: api/Tipo_de_Notificacion/Post
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Notificacion varTipo_de_Notificacion)
        {
            // Only a valid model reaches the service; otherwise the validation errors are logged
            // and returned as 400.
            if (ModelState.IsValid)
            {
                // If a non-ServiceException is thrown, it leaves the method with no audit entry,
                // so this "-1" is never returned on its own.
                string result = "-1";
                try
                {
                    result = Convert.ToString(this.service.Insert(varTipo_de_Notificacion));
                    // The audit entry is written only after Insert returns, and the new key is
                    // parsed back from the result string, so a non-numeric result would throw
                    // here.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exception)
                {
                    // No record was created, so the audit entry uses key 0 and carries the
                    // exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), false, exception.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Uses each error's message, or the attached exception's message when the message is
            // empty, as happens with some binding failures such as text sent for an int field.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // The errors are joined with commas so the whole list fits in the audit entry's single
            // message field.
            var bitacora1 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(bitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        // PUT: api/Tipo_de_Notificacion/Put?Id=1
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Notificacion varTipo_de_Notificacion)
        {
            // The route id must match the body's Clave; for example, id=3 with Clave=4 goes to the
            // 400 branch and returns an empty error list, because ModelState itself is valid.
            if (ModelState.IsValid && id == varTipo_de_Notificacion.Clave)
            {
                string result = "-1";
                try
                {
                    // The audit entry below uses the route id, which the check above made equal to
                    // Clave.
                    result = Convert.ToString(this.service.Update(varTipo_de_Notificacion));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exception)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), false, exception.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            var bitacora1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(bitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// The audit payload is just the id serialized as JSON, since there is no entity body.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Any ServiceException from the delete is logged with the same id and turned into
                // a 500 carrying the message.
                result = Convert.ToString(this.service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Notificacion", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exception)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Notificacion", new JavaScriptSerializer().Serialize(id), false, exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // PUT: api/Tipo_de_Notificacion/Put_Datos_Generales
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Notificacion varTipo_de_Notificacion_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // There is no ModelState check here, and the audit entry reuses the full update's
                // procedure name, so both kinds of update look the same in the log.
                result = Convert.ToString(this.service.Update_Datos_Generales(varTipo_de_Notificacion_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exception)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Notificacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Notificacion", new JavaScriptSerializer().Serialize(varTipo_de_Notificacion_Datos_Generales), false, exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // GET: api/Tipo_de_Notificacion/Get_Datos_Generales?id=5
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a one-row filter on the key; for example, id 5 gives
            // Tipo_de_Notificacion.Clave='5'. First throws InvalidOperationException when no row
            // matches.
            Tipo_de_Notificacion Result = service.ListaSelAll(1, 1, "Tipo_de_Notificacion.Clave='" + id.ToString() + "'", "").Tipo_de_Notificacions.First();
            // A fresh object is returned so that only Clave and Descripcion are filled in; every
            // other property keeps its default.
            Tipo_de_Notificacion Tipo_de_Notificacion = new Tipo_de_Notificacion();
            Tipo_de_Notificacion.Clave = Result.Clave;
            Tipo_de_Notificacion.Descripcion = Result.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Notificacion, Configuration.Formatters.JsonFormatter);
        }

        // GET: api/Tipo_de_Notificacion/Tipo_de_NotificacionGenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_NotificacionGenerateID()
        {
            // Inserts an empty entity just to obtain a new key, which is returned to the caller
            // and logged under its own procedure name.
            Tipo_de_Notificacion Tipo_de_NotificacionObject = new Tipo_de_Notificacion();
            string result = "-1";
            try
            {
                result =Convert.ToString( this.service.Insert(Tipo_de_NotificacionObject));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_NotificacionGenerateID", new JavaScriptSerializer().Serialize(Tipo_de_NotificacionObject), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException  exception)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_NotificacionGenerateID", new JavaScriptSerializer().Serialize(Tipo_de_NotificacionObject), false, exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        //api/Tunnel Controller
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // This has no Authorize attribute; the supplied user and password only build the
            // headers for the outgoing request.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            // The URL is plain string concatenation, so DBBaseURL must end with a slash to join
            // with "api/Tipo_de_Notificacion".
            var jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is parsed into entities and then serialized again by this response's
            // formatter.
            var Countries = new JavaScriptSerializer().Deserialize<List<Tipo_de_Notificacion>>(jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, Countries, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // WebClient throws WebException on a non-success status, so a remote 404 or 500 comes
            // out of this method as an exception, not as a status.
            var jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var Country = new JavaScriptSerializer().Deserialize<Tipo_de_Notificacion>(jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, Country, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel sets UTF-8 decoding; the others use WebClient's default encoding.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) , Encoding = Encoding.UTF8};
            string jsonString;
            // Where and Order are added only when non-empty and are percent-escaped; for example,
            // Where "Clave = 3" becomes "&Where=Clave%20%3D%203".
            jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex="  + startRowIndex + "&maximumRows=" + maximumRows +(string.IsNullOrEmpty(Where)?"":"&Where="+Uri.EscapeDataString(Where)) +  (string.IsNullOrEmpty(Order)?"":"&Order="+Uri.EscapeDataString(Order) ));
            // The downloaded JSON is passed through unparsed, so RowCount and the rows reach the
            // caller exactly as the remote side produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(jsonString, Encoding.UTF8, "text/plain") };

        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Notificacion emp, string user, string password)
        {
            // Headers is replaced wholesale by the token headers, which is why Content-Type is set
            // afterwards and not before.
            var client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);

            // The remote Post answers with the new key as a JSON string; wrapping that text in
            // CreateResponse encodes it a second time, so "12" reaches the caller as an escaped
            // JSON string.
            var jsonString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Notificacion emp, string user, string password)
        {
            var client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);

            // The entity's Clave is used as the route Id, so the remote Put's id-equals-Clave
            // check passes for any body whose Clave is set.
            var jsonString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            // DELETE is sent through UploadString with an empty body, and the id travels only in
            // the query string.
            var jsonString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

    }
}
