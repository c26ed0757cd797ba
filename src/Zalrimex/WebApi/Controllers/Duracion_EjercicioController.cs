/*
 * Exposes HTTP endpoints over Duracion_Ejercicio records. The read actions pass straight through
 * to IDuracion_EjercicioService and return its result as JSON. The insert, update and delete
 * actions call the service and then write a bitacora record through ISpartan_Bitacora_SQLService
 * with the key, a stored-procedure label and the serialized payload. A failed write still produces
 * a bitacora record and answers 500 with the ServiceException message or 400 with the model-state
 * errors. The Tunnel actions repeat Get, GetAll, ListaSelAll, Post, Put and Delete by calling the
 * same route on the server named by the DBBaseURL setting through WebClient, with headers built
 * from a user and password taken from the query.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using oAuth.WebApi.Helpers;
    using Zalrimex.Core.Classes.Duracion_Ejercicio;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Duracion_Ejercicio;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using System.Net.Http.Headers;
    using System.Web.Script.Serialization;
    using oAuth.WebAPI.Consumer;
    using System.Text;
    using System.Web.Http.ModelBinding;
    using System.Configuration;

    /// <summary>
    /// The Duracion_EjercicioController class.
    /// </summary>
    public class Duracion_EjercicioController : BaseApiController
    {
        /// <summary>
        /// Shared by every instance and reassigned the same route on each construction; the Tunnel
        /// actions append an action path to baseApi plus this value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// The service
        /// </summary>
        private IDuracion_EjercicioService service;
        /// <summary>
        /// Receives one bitacora record after each write attempt, whether the write succeeded or
        /// failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Joined to ApiControllerUrl by plain concatenation, so the configured value must end with
        /// its own separator for an address ending in "api/Duracion_Ejercicio/GetAll" to form.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed unchanged as the object identifier on every bitacora record this controller
        /// writes.
        /// </summary>
        private static int object_id = 44310;

        /// <summary>
        /// Initializes a new instance of the <see cref="Duracion_EjercicioController" /> class.
        /// </summary>
        /// <param name="service">The Duracion_Ejercicio service to handle the database operations.</param>
        public Duracion_EjercicioController(IDuracion_EjercicioService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Indexing AppSettings yields null for a missing key, so ToString() throws here and no
            // instance can be created without a DBBaseURL entry.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Duracion_Ejercicio";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var response = this.service.GetByKey(id, false);

            // Passing the JSON formatter explicitly bypasses content negotiation, so the body is
            // JSON whatever the client's Accept header asks for; every service-backed action here
            // does the same.
            return this.Request.CreateResponse(
                HttpStatusCode.OK,
                response,
                this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var response = this.service.SelAll(false);

            return this.Request.CreateResponse(
                  HttpStatusCode.OK,
                  response,
                  this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(
            int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from the service, with where and order passed through unchanged and
            // left as empty strings when the client omits them.
            Duracion_EjercicioPagingModel Lista = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // The count is computed separately with the same filter and no paging, so clients get
            // the total number of matching rows alongside the current page.
            Lista.RowCount = this.service.ListaSelAllCount(where);

            return this.Request.CreateResponse(
                  HttpStatusCode.OK,
                  Lista,
                  this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var response = this.service.SelAllComplete(false);

            return this.Request.CreateResponse(
                  HttpStatusCode.OK,
                  response,
                  this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // This overload lets a client filter and sort the full list, while the parameterless
            // GetAll passes neither.
            var response = this.service.SelAll(false, where, order);

            return this.Request.CreateResponse(
                  HttpStatusCode.OK,
                  response,
                  this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Duracion_Ejercicio varDuracion_Ejercicio)
        {
            // Model binding decides the path: a valid model is inserted, otherwise the errors fall
            // through to the 400 response below.
            if (this.ModelState.IsValid)
            {
               

                var ret = "-1";

                try
                {
                    // The service result is turned into a string because it is both returned to
                    // the client and parsed back to an int for the bitacora key.
                    ret = Convert.ToString(this.service.Insert(varDuracion_Ejercicio));

                    // The new key parsed from ret becomes the record's key; Convert.ToInt32 throws
                    // FormatException for a non-numeric ret, and the ServiceException handler does
                    // not catch that.
                    var bitacora = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        Convert.ToInt32(ret),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio));

                    // Because this write sits inside the try, a ServiceException thrown while
                    // logging is handled below and answered with 500 even though the insert has
                    // already run.
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so 0 is logged; only the six leading
                    // arguments are passed, leaving the optional success flag and error text at
                    // their defaults.
                    var bitacora = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio));

                    this.serviceBitacora.Insert(bitacora);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(
                    HttpStatusCode.OK,
                    ret,
                    this.Configuration.Formatters.JsonFormatter);
            }

            // Return error list
            var errorList =
                (from m in this.ModelState
                    from err in m.Value.Errors
                    select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                .ToList();

            // Each model-state error contributes its message, or its exception's message when the
            // message is empty; the list is comma-joined into the error text, so two errors "A"
            // and "B" give "A,B", and the list itself becomes the 400 body.
            var bitacoraError = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio),
                        false,
                        string.Join(",", errorList.ToArray()));

            this.serviceBitacora.Insert(bitacoraError);

            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Duracion_Ejercicio varDuracion_Ejercicio)
        {
            // The route id must equal the body's Clave; for example, id 5 with Clave 6 skips the
            // update and reaches the 400 path, where the error list is empty if the model itself
            // was valid.
            if (this.ModelState.IsValid && id == varDuracion_Ejercicio.Clave)
            {
                var ret = "-1";

                try
                {
                    ret = Convert.ToString(this.service.Update(varDuracion_Ejercicio));

                    // The logged key is the route id, known before the call, so success and
                    // failure records both carry the same key.
                    var bitacora = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio));

                    this.serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // The failure record passes false and the exception message as its last two
                    // arguments, and the same message is sent back with the 500.
                    var bitacora = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio),
                        false,
                        ex.Message);

                    this.serviceBitacora.Insert(bitacora);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(
                    HttpStatusCode.OK,
                    ret,
                    this.Configuration.Formatters.JsonFormatter);
            }

            // Return error list
            var errorList =
                (from m in this.ModelState
                    from err in m.Value.Errors
                    select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                .ToList();

            // Invalid models and mismatched ids share this record; its error text is the
            // comma-joined model errors, which is empty when only the ids differed.
            var bitacoraError = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDuracion_Ejercicio",
                        new JavaScriptSerializer().Serialize(varDuracion_Ejercicio),
                        false,
                        string.Join(",", errorList.ToArray()));

            this.serviceBitacora.Insert(bitacoraError);

            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var ret = "-1";

            try
            {
                // Delete takes only the key, so the payload logged below is the serialized id; for
                // example, id 7 serializes to "7".
                ret = Convert.ToString(this.service.Delete(id));

                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDuracion_Ejercicio",
                    new JavaScriptSerializer().Serialize(id));

                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // The failed delete is logged under the requested id with false and the exception
                // text before the 500 is returned.
                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDuracion_Ejercicio",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message);

                this.serviceBitacora.Insert(bitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return this.Request.CreateResponse(
                HttpStatusCode.OK,
                ret,
                this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Duracion_Ejercicio varDuracion_Ejercicio_Datos_Generales)
        {
            var ret = "-1";

            try
            {
                // No ModelState or route-id check runs here: whatever body arrives goes to
                // Update_Datos_Generales, and its Clave becomes the bitacora key under the same
                // label Put uses.
                ret = Convert.ToString(this.service.Update_Datos_Generales(varDuracion_Ejercicio_Datos_Generales));

                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    varDuracion_Ejercicio_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDuracion_Ejercicio",
                    new JavaScriptSerializer().Serialize(varDuracion_Ejercicio_Datos_Generales));

                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    varDuracion_Ejercicio_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDuracion_Ejercicio",
                    new JavaScriptSerializer().Serialize(varDuracion_Ejercicio_Datos_Generales),
                    false,
                    ex.Message);

                this.serviceBitacora.Insert(bitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          ret,
                          this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // A single row is fetched through the paged query with a filter built from the id; for
            // example, id 5 gives Duracion_Ejercicio.Clave='5'. First() throws
            // InvalidOperationException when no row matches.
            Duracion_Ejercicio tempDuracion_Ejercicio = this.service.ListaSelAll(
                1, 1, "Duracion_Ejercicio.Clave='" + id.ToString() + "'", "").Duracion_Ejercicios.First();
            // Only Clave and Descripcion are copied onto a fresh object, so every other property
            // goes out at its default value.
            Duracion_Ejercicio varDuracion_Ejercicio_Datos_Generales = new Duracion_Ejercicio();
            varDuracion_Ejercicio_Datos_Generales.Clave = tempDuracion_Ejercicio.Clave;
            varDuracion_Ejercicio_Datos_Generales.Descripcion = tempDuracion_Ejercicio.Descripcion;

            return this.Request.CreateResponse(
                  HttpStatusCode.OK,
                  varDuracion_Ejercicio_Datos_Generales,
                  this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Duracion_EjercicioGenerateID()
        {
            // A blank instance is inserted as it stands, and the string form of the service's
            // Insert result is returned as the new identifier and used as the bitacora key.
            var varDuracion_Ejercicio = new Duracion_Ejercicio();
            var ret = "-1";

            try
            {
                ret = Convert.ToString(this.service.Insert(varDuracion_Ejercicio));

                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    Convert.ToInt32(ret),
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Duracion_EjercicioGenerateID",
                    new JavaScriptSerializer().Serialize(varDuracion_Ejercicio));

                this.serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed generation has no key to log, so 0 is recorded.
                var bitacora = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Duracion_EjercicioGenerateID",
                    new JavaScriptSerializer().Serialize(varDuracion_Ejercicio));

                this.serviceBitacora.Insert(bitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return this.Request.CreateResponse(
                         HttpStatusCode.OK,
                         ret,
                         this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient is built per call, and the header collection produced from the
            // supplied user and password replaces the client's own headers.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the remote call returns an error status;
            // nothing here catches it, so it propagates out of the action.
            var result = client.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");

            var jss = new JavaScriptSerializer();
            // The downloaded JSON is deserialized into a typed list and then serialized again by
            // the JSON formatter on the way out.
            var list = jss.Deserialize<List<Duracion_Ejercicio>>(result);

            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          list,
                          this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a plain query value, so id 3 requests the path
            // "api/Duracion_Ejercicio/Get?id=3" under baseApi.
            var result = client.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);

            var jss = new JavaScriptSerializer();
            var list = jss.Deserialize<Duracion_Ejercicio>(result);

            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          list,
                          this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so the downloaded page text is decoded as UTF-8 before it is passed on.
            client.Encoding = Encoding.UTF8;
            // Where and Order are appended only when non-empty and are percent-escaped; for
            // example, startRowIndex 0, maximumRows 10 and empty filters produce
            // "/ListaSelAll?startRowIndex=0&maximumRows=10".
            var result = client.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body is passed back as text/plain without being deserialized, so the
            // client receives the remote JSON text unchanged.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Duracion_Ejercicio emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the remote Post bind the serialized body to its
            // Duracion_Ejercicio parameter.
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string postData = new JavaScriptSerializer().Serialize(emp);
            string result = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", postData);

            // The remote response is a string here, so the JSON formatter writes it as a quoted
            // JSON string value.
            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          result,
                          this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Duracion_Ejercicio emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string postData = new JavaScriptSerializer().Serialize(emp);
            // The remote Put requires its route id to match the body's Clave, so both are taken
            // from emp.Clave.
            string result = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", postData);

            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          result,
                          this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            // DELETE is sent through UploadString with an empty body, and the id travels in the
            // query string.
            string result = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return this.Request.CreateResponse(
                          HttpStatusCode.OK,
                          result,
                          this.Configuration.Formatters.JsonFormatter);
        }
    }
}
