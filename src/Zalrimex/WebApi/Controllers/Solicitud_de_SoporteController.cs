/*
 * Exposes Solicitud_de_Soporte records over HTTP. Read actions pass the request straight to the
 * injected service and return its result as JSON. Each write action calls the service and then
 * stores a log entry through the second service; when validation fails or a ServiceException is
 * raised, that entry is marked as failed and carries the error text. Write failures answer 400
 * with the validation messages or 500 with the exception message. The tunnel actions get an
 * authentication header from a user name and password, call this same controller's routes over
 * HTTP at the configured base address, and relay what comes back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Solicitud_de_Soporte;
using Zalrimex.Services.Solicitud_de_Soporte;
using oAuth.WebAPI.Consumer;
using System.Collections.Specialized;
using System.Text;
using System.Web.Script.Serialization;
using System.Data;
using System;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Solicitud_de_SoporteController : BaseApiController
    {
        private ISolicitud_de_SoporteService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so it is shared by every instance, and each constructor sets it again to the
        /// same value. The tunnel actions build their request URLs from it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;
        public Solicitud_de_SoporteController(ISolicitud_de_SoporteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is missing, ToString is called on null and throws
            // NullReferenceException, so the controller cannot be built. The tunnel URLs append
            // ApiControllerUrl directly, which has no leading slash, so this value must end with
            // one for the path to join.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Solicitud_de_Soporte";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {

            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {

            var result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count that uses the same filter, so RowCount gives
            // the number of all matching rows rather than the size of the returned page.
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Post(Solicitud_de_Soporte varSolicitud_de_Soporte)
        {
            //this seems repetitive, but provides a deliberately separate path 
            //for validation errors as opposed to server errors.

            if (ModelState.IsValid)
            {
                string result = "-1";
                // Every log entry written by this controller carries this same fixed object id.
                int object_id = 44798;
                try
                {
                    // On success the service's return value is the new record's key, kept as a
                    // string. It is converted back to an int so the log entry can point at that
                    // key.
                    result = Convert.ToString(service.Insert(varSolicitud_de_Soporte));
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte));
                    // The log write sits inside the try, so a ServiceException thrown while
                    // logging is also caught. The request then answers 500, even though the insert
                    // has already happened.
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException sEx)
                {
                    // The key is 0 because no record was created. The false flag and the exception
                    // message mark the entry as a failure.
                    Spartan_Bitacora_SQL bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte), false, sEx.Message);
                    this.serviceBitacora.Insert(bitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sEx.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each validation error contributes its ErrorMessage, or, when that is empty, the
                // message of the exception that caused it. The messages are joined with commas for
                // the log and returned as a list in the 400 body.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                int object_id = 44798;
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte), false, String.Join(",", messages));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Solicitud_de_Soporte varSolicitud_de_Soporte)
        {
            //this seems repetitive, but provides a deliberately separate path 
            //for validation errors as opposed to server errors.
            if (ModelState.IsValid && id == varSolicitud_de_Soporte.Folio)
            {
                string result = "-1";
                int object_id = 44798;
                try
                {
                    // The id from the route has already been checked against Folio, so the update
                    // and its log entry both refer to the same record.
                    result = Convert.ToString(service.Update(varSolicitud_de_Soporte));
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte));
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException sEx)
                {
                    Spartan_Bitacora_SQL bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte), false, sEx.Message);
                    this.serviceBitacora.Insert(bitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sEx.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // This branch also runs when the model is valid but the route id differs from the
                // body's Folio. In that case there are no errors, so the log's error text is empty
                // and the 400 body is an empty array.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                int object_id = 44798;
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte), false, String.Join(",", messages));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            //this seems repetitive, but provides a deliberately separate path 
            //for validation errors as opposed to server errors.
            string result = "-1";
            int object_id = 44798;
            try
            {
                // Deletion takes only the key. The logged payload is that key serialized on its
                // own, so id 7 is logged as the text 7.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(id));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException sEx)
            {
                Spartan_Bitacora_SQL bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(id), false, sEx.Message);
                this.serviceBitacora.Insert(bitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Solicitud_de_Soporte varSolicitud_de_Soporte_Datos_Generales)
        {
            string result = "-1";
            int object_id = 44798;
            try
            {
                // Unlike Put, there is no ModelState check and no route id here. The body's Folio
                // alone chooses the record, and it is also the key written to the log.
                result = Convert.ToString(service.Update_Datos_Generales(varSolicitud_de_Soporte_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSolicitud_de_Soporte_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte_Datos_Generales));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException sEx)
            {
                Spartan_Bitacora_SQL bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSolicitud_de_Soporte_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSolicitud_de_Soporte", new JavaScriptSerializer().Serialize(varSolicitud_de_Soporte_Datos_Generales), false, sEx.Message);
                this.serviceBitacora.Insert(bitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a one-row page filtered on Folio, so id 5 gives the filter
            // Solicitud_de_Soporte.Folio='5'. First throws InvalidOperationException when no row
            // matches.
            Solicitud_de_Soporte result = service.ListaSelAll(1, 1, "Solicitud_de_Soporte.Folio='" + id.ToString() + "'", "").Solicitud_de_Soportes.First();
            // Only the general-data fields are copied into a new object. All other properties in
            // the response keep their default values.
            Solicitud_de_Soporte var = new Solicitud_de_Soporte();
            var.Folio = result.Folio;
            var.Fecha_de_Registro = result.Fecha_de_Registro;
            var.Hora_de_Registro = result.Hora_de_Registro;
            var.Usuario_que_Registra = result.Usuario_que_Registra;
            var.Usuario_que_Registra_Spartan_User = result.Usuario_que_Registra_Spartan_User;
            var.Tipo_de_Incidencia = result.Tipo_de_Incidencia;
            var.Tipo_de_Incidencia_Tipos_de_Incidencias = result.Tipo_de_Incidencia_Tipos_de_Incidencias;
            var.Descripcion = result.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        //GET api/Solicitud_de_Soporte/Solicitud_de_SoporteGenerateID
        public HttpResponseMessage Solicitud_de_SoporteGenerateID()
        {
            Solicitud_de_Soporte obj = new Solicitud_de_Soporte();
            string result = "-1";
            int object_id = 44798;
            try
            {
                // Inserts an empty record so the service assigns it a key. That key is returned as
                // a string and used in the log entry under the GenerateID procedure name.
                result = Convert.ToString(service.Insert(obj));
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Solicitud_de_SoporteGenerateID", new JavaScriptSerializer().Serialize(obj));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException sEx)
            {
                Spartan_Bitacora_SQL bitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Solicitud_de_SoporteGenerateID", new JavaScriptSerializer().Serialize(obj), false, sEx.Message);
                this.serviceBitacora.Insert(bitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Consumo de API
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // These actions have no Authorize attribute. They authenticate against the target API
            // by building a header from the user name and password supplied in the request.
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            // DownloadString throws WebException when the remote call returns an error status.
            // Nothing here catches it.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var jss = new JavaScriptSerializer();
            // The JSON from the remote GetAll is deserialized into entities and then serialized
            // again by the JSON formatter for the response.
            List<Solicitud_de_Soporte> result = jss.Deserialize<List<Solicitud_de_Soporte>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var jss = new JavaScriptSerializer();
            Solicitud_de_Soporte result = jss.Deserialize<Solicitud_de_Soporte>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            // UTF-8 is set so that non-ASCII text in the downloaded page decodes correctly.
            client.Encoding = Encoding.UTF8;
            // Where and Order are escaped and added only when they are non-empty. For example,
            // startRowIndex 1, maximumRows 10 and an empty filter give
            // ListaSelAll?startRowIndex=1&maximumRows=10.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downloaded JSON is passed through unchanged as plain text instead of being
            // deserialized and formatted again.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, Encoding.UTF8, "text/plain") };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Solicitud_de_Soporte emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            client.Headers["Content-Type"] = "application/json";
            var jss = new JavaScriptSerializer();
            var result = jss.Serialize(emp);
            // The entity is sent as a JSON body to the remote Post action. The remote response
            // body comes back as a raw string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", result);
            // The remote response text is wrapped as a JSON string value, so the client receives
            // it quoted rather than as parsed JSON.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Solicitud_de_Soporte emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            client.Headers["Content-Type"] = "application/json";
            var jss = new JavaScriptSerializer();
            var result = jss.Serialize(emp);
            // Folio supplies the Id query value, which matches the remote Put's rule that the
            // route id must equal the body's Folio.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", result);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient();
            client.Headers = headers;
            client.Headers["Content-Type"] = "application/json";
            // UploadString is used with the DELETE verb and an empty body, since the key travels
            // only in the query string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
