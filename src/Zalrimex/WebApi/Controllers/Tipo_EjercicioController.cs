/*
 * Exposes the Tipo_Ejercicio catalog over HTTP: authorized read actions delegate directly to the
 * injected service, and write actions call the service and then record each attempt through the
 * bitacora service. Each write logs one entry, with a success flag and the JSON of the payload,
 * whether it succeeded, failed with a ServiceException or failed model validation. The Tunnel
 * actions carry no Authorize attribute. They take a user and password, obtain auth headers from
 * TokenManager, and call this same controller again over HTTP at the configured base URL. The
 * controller shares two values across its members: the static object_id used in every log entry,
 * and the static route prefix that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection.Emit;
using System.Web;
using System.Web.Http;
using System.Web.Http.Routing;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipo_Ejercicio;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;



namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_EjercicioController : BaseApiController
    {
        /// <summary>
        /// Catalog data access. Every CRUD and listing action goes through this service.
        /// </summary>
        private Zalrimex.Services.Tipo_Ejercicio.ITipo_EjercicioService service;
        /// <summary>
        /// Audit sink. Each Post, Put, Delete, Put_Datos_Generales and GenerateID call inserts one
        /// entry here.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL the Tunnel actions call. It is joined to ApiControllerUrl with no separator, so
        /// the DBBaseURL setting must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// This is static, so every instance shares it. The constructor writes the same value on
        /// each request before any Tunnel action reads it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Tipo_EjercicioController(Zalrimex.Services.Tipo_Ejercicio.ITipo_EjercicioService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer returns null and ToString throws, so
            // the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_Ejercicio";
        }

        // GET api/Tipo_Ejercicio/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The second argument is passed as false, as in every other service read in this
            // controller.
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio Tipo_Ejercicio = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_Ejercicio, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Ejercicio
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Tipo_Ejercicio = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_Ejercicio, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns only the requested page of rows.
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_EjercicioPagingModel Tipo_Ejercicios = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled by a separate count query using the same filter. It gives the
            // total number of matching rows, not the size of this page, so clients can compute
            // page counts.
            Tipo_Ejercicios.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_Ejercicios, Configuration.Formatters.JsonFormatter);
        }
        // GET api/Tipo_Ejercicio/
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Tipo_Ejercicio = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_Ejercicio, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of GetAll that passes the filter and sort strings through to SelAll unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var service_response = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, service_response, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Tipo_Ejercicio/
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio varTipo_Ejercicio)
        {

            // Only a valid model reaches the service. An invalid model skips to the validation
            // branch below and is still logged.
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws. The catch then returns early, so a 200
                // response always carries the value Insert returned.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varTipo_Ejercicio));
                    // The inserted entity's key, taken from Insert's return value, becomes the
                    // log's record id. This is why result is converted back to an int.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Flattens all model errors into messages. When an error has no text, its exception's
            // message is used instead, for example after a JSON binding failure.
            var errorList = (from m in ModelState.Values
                             from err in m.Errors
                             select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
            // The log stores the messages comma-joined under record id 0, while the client
            // receives them as a list.
            var bitacoraValidacion = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), false, string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraValidacion);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        // PUT api/Tipo_Ejercicio/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio varTipo_Ejercicio)
        {
            // The route id must equal the body's Clave. A valid model with mismatched keys also
            // falls to the 400 branch, but ModelState has no errors then, so the list is empty.
            if (ModelState.IsValid && id == varTipo_Ejercicio.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varTipo_Ejercicio));
                    // Logged under the route id, which the check above makes equal to Clave.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            var errorList = (from m in ModelState.Values
                             from err in m.Errors
                             select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
            // Unlike Post, the validation log entry keeps the route id rather than 0.
            var bitacoraValidacion = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), false, string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraValidacion);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no validation step. The id is used as given, and only a ServiceException
            // is caught.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // The payload recorded is just the serialized id, for example the string 5 for id
                // 5.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Tipo_Ejercicio/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio varTipo_Ejercicio_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_Ejercicio_Datos_Generales));
                // Logged under the same procedure name as the full update, so audit entries do not
                // distinguish the two kinds of update.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Ejercicio_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Ejercicio_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Ejercicio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches a single row through the paging query, filtering by key. For id 7 the filter
            // becomes Tipo_Ejercicio.Clave='7'. If no row matches, First throws
            // InvalidOperationException.
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio service_reponse = service.ListaSelAll(1, 1, "Tipo_Ejercicio.Clave='" + id.ToString() + "'", "").Tipo_Ejercicios.First();
            
            // Builds a fresh model that copies only Clave and Descripcion, so the response
            // contains just the general-data fields.
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio model = new Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio();
            model.Clave = service_reponse.Clave;
            model.Descripcion = service_reponse.Descripcion;
   
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Tipo_EjercicioGenerateID.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_EjercicioGenerateID()
        {
            // An empty entity is inserted to reserve a new key. The key the service returns is the
            // response body.
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio varTipo_Ejercicio = new Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio();

            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varTipo_Ejercicio));
                // On success the log records the new key. On failure, in the catch below, it
                // records 0.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_EjercicioGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_EjercicioGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_Ejercicio), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Funciones Tunnel

        /// <summary>
        /// Tunnel actions let a caller with only a user and password reach the authorized actions.
        /// Each call rebuilds the auth headers and makes a second HTTP request to this API.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // If the remote call returns a non-success status, WebClient throws a WebException.
            // Nothing here catches it, so it propagates.
            var data = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/" + "GetAll");
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The JSON is deserialized into entities and then serialized again with the JSON
            // formatter.
            List<Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio> result = serializer.Deserialize<List<Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio>>(data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            var data = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString() );
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio result = serializer.Deserialize<Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio>(data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 is set explicitly so that accented text in the downloaded page is decoded
            // correctly.
            string result = new System.Net.WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password),
            Encoding = System.Text.Encoding.UTF8
            }. DownloadString(baseApi + ApiControllerUrl  +  "/ListaSelAll" +  "?startRowIndex="+startRowIndex.ToString () +"&maximumRows=" +maximumRows.ToString ()+   ( string.IsNullOrEmpty (Where)? "" : "&Where=" +Uri.EscapeDataString(Where) ) +   ( string.IsNullOrEmpty (Order)? "" : "&Order=" +Uri.EscapeDataString(Order)));
            
            // The remote JSON is passed through unparsed as text/plain rather than being
            // deserialized, so the paging model and its RowCount arrive exactly as the remote side
            // produced them.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
                
            };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, so the auth headers are not lost.
            client.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string data = serializer.Serialize(emp);
            // The remote action's response text, such as the new key or error text, is returned
            // wrapped as a JSON string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Tipo_Ejercicio.Tipo_Ejercicio emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string data = serializer.Serialize(emp);
            // The query key comes from the body's Clave. This satisfies the remote Put's rule that
            // the route id equals Clave.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body. The id travels only in the
            // query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This static identifier is passed as the object id in every bitacora entry that this
        /// controller writes.
        /// </summary>
        private static int object_id = 44313;//Catalogos - Tipo_Ejercicios - Tipo_Ejercicio

        #endregion

    }
}
