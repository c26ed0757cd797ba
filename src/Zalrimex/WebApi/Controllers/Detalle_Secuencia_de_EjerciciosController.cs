/*
 * Serves one record type, Detalle_Secuencia_de_Ejercicios, over authorized Web API actions that
 * hand every read and write to the injected record service and log each write attempt through the
 * second service. Post, Put, Delete, Put_Datos_Generales and the GenerateID action share one
 * pattern: call the service, build an entry with BitacoraHelper.GetBitacora from object_id, the
 * record key, the SQL action, a procedure name, a JSON snapshot of the input, a success flag and a
 * message, then insert it. A ServiceException produces a failure entry and a 500 response. The
 * Tunnel actions replay these calls over HTTP against baseApi plus ApiControllerUrl with a token
 * header built from supplied credentials, so they rely on the constructor having set both.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Detalle_Secuencia_de_Ejercicios;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Secuencia_de_Ejercicios;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Web.Http;
using Zalrimex.Core.Classes.Rutinas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Detalle_Secuencia_de_Ejercicios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Secuencia_de_EjerciciosController : BaseApiController
    {
        /// <summary>
        /// Fixed value passed as the second argument of every GetBitacora call in this controller,
        /// so all log entries written here carry the same value.
        /// </summary>
        private static int object_id = 44614;
        
        /// <summary>
        /// Record service; every read and write in the non-Tunnel actions goes through it.
        /// </summary>
        private IDetalle_Secuencia_de_EjerciciosService service;
        /// <summary>
        /// Log service; each write attempt inserts one entry here, whether it succeeds or fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Tunnel actions build their URLs as baseApi + ApiControllerUrl, and ApiControllerUrl has
        /// no leading slash, so the configured value must end with a slash for the joined address
        /// to be well formed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; each constructor writes the same value again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Secuencia_de_EjerciciosController(IDetalle_Secuencia_de_EjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so without DBBaseURL the ToString call
            // throws and the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Secuencia_de_Ejercicios";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey yields is sent with 200; this action has no not-found branch of
            // its own.
            Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list; the GetAll(where, order) overload below passes a filter and an
            // order through to the same service method.
            IList<Detalle_Secuencia_de_Ejercicios> entityList = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, entityList, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows for the given start, size, filter and order.
            Detalle_Secuencia_de_EjerciciosPagingModel varDetalle_Secuencia_de_EjerciciosPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten by a separate count that uses the same filter, so it holds
            // the total number of matching rows, not the page size; with 45 matching rows and
            // maximumRows 10, every page reports 45.
            varDetalle_Secuencia_de_EjerciciosPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Secuencia_de_EjerciciosPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {            
            IList<Detalle_Secuencia_de_Ejercicios> entityList = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, entityList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and order strings go to the service unchanged.
            IList<Detalle_Secuencia_de_Ejercicios> entityList = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, entityList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // POST: api/varDetalle_Secuencia_de_Ejercicios
        public HttpResponseMessage Post(Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios)
        {
            string IdDetalle_Secuencia_de_Ejercicios = "-1";
            if (ModelState.IsValid)
            {
                IdDetalle_Secuencia_de_Ejercicios = "-1";
                try
                {
                    // The new key returned by Insert is kept as a string because it is the body of
                    // the 200 response. It is parsed back with Convert.ToInt32 for the log entry
                    // on the next line.
                    IdDetalle_Secuencia_de_Ejercicios = Convert.ToString(service.Insert(varDetalle_Secuencia_de_Ejercicios));
                    // The success entry carries the new key, the true flag and a null message.
                    // Because the log insert is inside the try, a ServiceException thrown by it
                    // also lands in the catch below.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(IdDetalle_Secuencia_de_Ejercicios), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), true, null);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the failure entry uses 0 and carries
                    // the exception message. Only ServiceException is caught here; other
                    // exceptions pass on to the Web API pipeline.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), false, ex.Message);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);

                    // The 500 body is the exception message alone.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, IdDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);
            }

            // Gathers every model-state error. When an error has an empty ErrorMessage, as binding
            // errors that only carry an exception do, the exception's message is used instead. The
            // list is joined with commas for the log entry and returned as-is in the 400 body.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL1 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(_spartan_Bitacora_SQL1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        // PUT: api/varDetalle_Secuencia_de_Ejercicios/5
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios)
        {
            string IdDetalle_Secuencia_de_Ejercicios = "-1";
            // The route id must equal Folio in the body. If id is 5 and Folio is 6 while the model
            // is valid, control falls to the 400 branch with an empty error list, and the logged
            // message is an empty string.
            if ((ModelState.IsValid) && (id == varDetalle_Secuencia_de_Ejercicios.Folio))
            {
                IdDetalle_Secuencia_de_Ejercicios = "-1";
                try
                {
                    // The value returned by Update, converted to a string, becomes the body of the
                    // 200 response.
                    IdDetalle_Secuencia_de_Ejercicios = Convert.ToString(service.Update(varDetalle_Secuencia_de_Ejercicios));
                    // Logged under the route id, which equals Folio on this path.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), true, null);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), false, ex.Message);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, IdDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);
            }

            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
            // The rejection entry uses the route id even when it differs from the body's Folio.
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(_spartan_Bitacora_SQL1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string IdDetalle_Secuencia_de_Ejercicios = "-1";
            // Only the bound id feeds ModelState here, so this check reflects whether the route
            // value could be bound.
            if (ModelState.IsValid)
            {
                IdDetalle_Secuencia_de_Ejercicios = "-1";
                try
                {
                    // The value returned by Delete, converted to a string, becomes the response
                    // body.
                    IdDetalle_Secuencia_de_Ejercicios = Convert.ToString(service.Delete(id));
                    // The snapshot is just the serialized id; for id 7 it is the text 7.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(id), true, null);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                    serviceBitacora.Insert(_spartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, IdDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);
            }

            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(id), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(_spartan_Bitacora_SQL1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        // PUT: api/varDetalle_Secuencia_de_Ejercicios_Datos_Generales/5
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios_Datos_Generales)
        {
            // Unlike Put, there is no ModelState check and no route id; the record key comes only
            // from Folio in the body.
            string IdDetalle_Secuencia_de_Ejercicios = "-1";
            
            try
            {
                // Update_Datos_Generales returns the value sent back on success.
                IdDetalle_Secuencia_de_Ejercicios = Convert.ToString(service.Update_Datos_Generales(varDetalle_Secuencia_de_Ejercicios_Datos_Generales));
                // Uses the same procedure name as Put, so in the log, entries from this action and
                // from Put carry the same name.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Secuencia_de_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios_Datos_Generales), true, null);
                serviceBitacora.Insert(_spartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // The failure entry also uses Folio from the body as its key.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL1 = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Secuencia_de_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Secuencia_de_Ejercicios", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(_spartan_Bitacora_SQL1);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, IdDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        // Get: api/varDetalle_Secuencia_de_Ejercicios/5
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Loads the record by asking ListaSelAll for a single row filtered on Folio and taking
            // the first result. If no row matches, First throws InvalidOperationException instead
            // of returning a not-found response.
            Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios = service.ListaSelAll(1, 1, "Detalle_Secuencia_de_Ejercicios.Folio='" + id.ToString() + "'", "").Detalle_Secuencia_de_Ejercicioss.First();
            // A fresh instance receives only the fields copied below, so the response carries just
            // those and every other property stays at its default. A new field shown in this view
            // needs its own copy line here.
            Detalle_Secuencia_de_Ejercicios _detalle_secuencia_de_ejercicios = new Detalle_Secuencia_de_Ejercicios();
            _detalle_secuencia_de_ejercicios.Folio = varDetalle_Secuencia_de_Ejercicios.Folio;
            _detalle_secuencia_de_ejercicios.Orden_del_Ejercicio = varDetalle_Secuencia_de_Ejercicios.Orden_del_Ejercicio;
            _detalle_secuencia_de_ejercicios.Orden_del_Ejercicio_Secuencia_de_Ejercicios_en_Rutinas = varDetalle_Secuencia_de_Ejercicios.Orden_del_Ejercicio_Secuencia_de_Ejercicios_en_Rutinas;
            _detalle_secuencia_de_ejercicios.Tipo_de_Ejercicio = varDetalle_Secuencia_de_Ejercicios.Tipo_de_Ejercicio;
            _detalle_secuencia_de_ejercicios.Tipo_de_Ejercicio_Tipo_de_Ejercicio_Rutina = varDetalle_Secuencia_de_Ejercicios.Tipo_de_Ejercicio_Tipo_de_Ejercicio_Rutina;
            _detalle_secuencia_de_ejercicios.Enfoque = varDetalle_Secuencia_de_Ejercicios.Enfoque;
            _detalle_secuencia_de_ejercicios.Enfoque_Tipo_de_Enfoque_del_Ejercicio = varDetalle_Secuencia_de_Ejercicios.Enfoque_Tipo_de_Enfoque_del_Ejercicio;
            _detalle_secuencia_de_ejercicios.Secuencia_del_Ejercicio = varDetalle_Secuencia_de_Ejercicios.Secuencia_del_Ejercicio;
           
            return Request.CreateResponse(HttpStatusCode.OK, _detalle_secuencia_de_ejercicios, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Secuencia_de_EjerciciosGenerateID()
        {
            // Inserts an empty instance only to obtain a new key, which is returned as the
            // response body.
            Detalle_Secuencia_de_Ejercicios varDetalle_Secuencia_de_Ejercicios = new Detalle_Secuencia_de_Ejercicios();
            string IdDetalle_Secuencia_de_Ejercicios = "-1";
            try
            {
                IdDetalle_Secuencia_de_Ejercicios = Convert.ToString(service.Insert(varDetalle_Secuencia_de_Ejercicios));
                // Logged as an INSERT under its own procedure name, with the snapshot of the empty
                // instance.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(IdDetalle_Secuencia_de_Ejercicios), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Secuencia_de_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), true, null);
                serviceBitacora.Insert(_spartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed insert is logged with key 0.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL _spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Secuencia_de_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Secuencia_de_Ejercicios), false, ex.Message);
                serviceBitacora.Insert(_spartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, IdDetalle_Secuencia_de_Ejercicios, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each Tunnel call uses a new WebClient. Assigning Headers replaces the whole
            // collection with the token header for the given user and password.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the call to GetAll does not succeed, and
            // that exception is not caught here.
            string jsonSource = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON list from GetAll is deserialized into records and then serialized again by
            // the response formatter.
            var deserializedObj = new JavaScriptSerializer().Deserialize<List<Detalle_Secuencia_de_Ejercicios>>(jsonSource);
            return Request.CreateResponse(HttpStatusCode.OK, deserializedObj, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
           
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Forwards the id to the Get action in the query string.
            string jsonSource = wc.DownloadString(baseApi+ ApiControllerUrl + "/Get?id=" + id);
            var deserializedObj = new JavaScriptSerializer().Deserialize<Detalle_Secuencia_de_Ejercicios>(jsonSource);
            return Request.CreateResponse(HttpStatusCode.OK, deserializedObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII text in the paged JSON decodes correctly.
            wc.Encoding = Encoding.UTF8;

            // startRowIndex and maximumRows are always sent. Where and Order are added only when
            // non-empty and are escaped first; for example, a Where of Folio = 3 is sent as
            // Folio%20%3D%203.
            string jsonSource = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage responseMessage = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            // The downloaded JSON is passed through untouched as text/plain, RowCount included,
            // rather than being parsed and re-serialized.
            responseMessage.Content = new StringContent(jsonSource, Encoding.UTF8, "text/plain");
            return responseMessage;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Secuencia_de_Ejercicios emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is added after the header collection is replaced, so the assignment on
            // the line above does not drop it.
            wc.Headers["Content-Type"] = "application/json";

            string serializedData = new JavaScriptSerializer().Serialize(emp);
            // The result is the raw response text of Post, which already holds the JSON-encoded
            // key. Wrapping it again as a string value means the client receives it encoded a
            // second time.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedData);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Secuencia_de_Ejercicios emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializedObject = new JavaScriptSerializer().Serialize(emp);
            // The Id in the query string is taken from emp.Folio, so it always matches the body
            // and passes the id check in Put.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", serializedObject);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE with an empty body and the id in the query string, and
            // returns the Delete action's raw response text.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
