/*
 * Exposes HTTP endpoints for reading, paging, inserting, updating and deleting Estatus_Llamadas
 * records through an injected service. Every write endpoint writes an entry through the bitacora
 * service after the call, with a success flag and either the serialized payload or the error text.
 * The read endpoints return the service result as JSON. The "Tunnel" endpoints build an
 * authentication header from a user and password, call this same controller's routes over HTTP
 * under the configured base URL, and relay the reply.
 */
using Zalrimex.Core.Classes.Estatus_Llamadas;
using Zalrimex.Services.Estatus_Llamadas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Script.Serialization;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controller whose routes are reached under the path kept in ApiControllerUrl; the constructor
    /// must run before any Tunnel method, since it fills baseApi and ApiControllerUrl.
    /// </summary>
    public class Estatus_LlamadasController : BaseApiController
    {
        /// <summary>
        /// Data access for Estatus_Llamadas; every read and write endpoint goes through it.
        /// </summary>
        IEstatus_LlamadasService service;
        /// <summary>
        /// Receives the log entries that BitacoraHelper.GetBitacora builds for each write,
        /// successful or failed.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base URL read from the DBBaseURL app setting. The Tunnel methods append ApiControllerUrl
        /// to it with no separator, so the setting needs a trailing slash: with "X/" the GetAll
        /// call becomes "X/api/Estatus_Llamadas/GetAll".
        /// </summary>
        public String baseApi ;
        /// <summary>
        /// Passed as the object identifier in every bitacora entry this controller writes.
        /// </summary>
        private static int object_id = 44457;
        /// <summary>
        /// Static, so it is shared by all instances and reassigned to the same value by each
        /// constructor call.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Estatus_LlamadasController(IEstatus_LlamadasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString() on a missing key throws NullReferenceException, so the controller cannot
            // be built unless DBBaseURL is configured.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Llamadas";
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed to every service read in this class.
            Estatus_Llamadas varEstatus_Llamadas = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Llamadas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {

            IList<Estatus_Llamadas> varEstatus_Llamadas = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Llamadas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {

            IList<Estatus_Llamadas> varEstatus_Llamadas = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Llamadas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Overload of GetAll that forwards the where and order strings to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {

            IList<Estatus_Llamadas> varEstatus_Llamadas = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Llamadas, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // The page comes from one call and the total from a second call with the same filter,
            // so RowCount reflects all matching rows, not just the rows on this page.
            Estatus_LlamadasPagingModel varEstatus_LlamadasPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varEstatus_LlamadasPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_LlamadasPagingModel,
                Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Estatus_Llamadas varEstatus_Llamadas)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if the insert throws; on success it holds the new key as a
                // string.
                var response = "-1";
                try
                {
                    response = Convert.ToString(service.Insert(varEstatus_Llamadas));
                    // The new key is parsed back from the string result to tag the log entry; for
                    // example, an insert returning 15 gives response "15" and a log entry for
                    // record 15.
                    var apiKey = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), true);
                    serviceBitacora.Insert(apiKey);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists after a failed insert, so the entry uses 0 and carries the
                    // exception message.
                    var apiKey = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), false, ex.Message);
                    serviceBitacora.Insert(apiKey);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model error contributes its ErrorMessage, or its exception's message when
                // ErrorMessage is empty. The list becomes the 400 body, and its comma-joined form
                // goes into the log; errors "A" and "B" are logged as "A,B".
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(apiKey);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(Int32 id, Estatus_Llamadas varEstatus_Llamadas)
        {
            // The route id must equal the body's Clave. If the model is valid but the two differ,
            // the else branch runs with no model errors, so the 400 body is an empty list.
            if (ModelState.IsValid && id == varEstatus_Llamadas.Clave)
            {
                var response = "-1";
                try
                {
                    // The returned value is sent to the client unchanged, as a string.
                    response = Convert.ToString(service.Update(varEstatus_Llamadas));
                    var apiKey = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), true);
                    serviceBitacora.Insert(apiKey);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var apiKey = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), false, ex.Message);
                    serviceBitacora.Insert(apiKey);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(apiKey);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(Int32 id)
        {
            // Holds the service result as a string; it is still "-1" only on the failure path,
            // which returns before using it.
            var response = "-1";
            try
            {
                response = Convert.ToString(service.Delete(id));
                // Only the id is serialized as the log payload, since there is no entity body.
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Llamadas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(apiKey);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Llamadas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(apiKey);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates through Update_Datos_Generales without checking ModelState or a route id. The
        /// key for the log entry comes from the body's Clave, and the entry uses the same procedure
        /// name as Put.
        /// </summary>
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Llamadas varEstatus_Llamadas_Datos_Generales)
        {
            var response = "-1";
            try
            {
                response = Convert.ToString(service.Update_Datos_Generales(varEstatus_Llamadas_Datos_Generales));
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Llamadas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas_Datos_Generales), true);
                serviceBitacora.Insert(apiKey);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Llamadas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Llamadas", new JavaScriptSerializer().Serialize(varEstatus_Llamadas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(apiKey);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks the record up as a one-row page filtered on Clave. First() throws
            // InvalidOperationException when no row matches, so an unknown id does not produce a
            // 200.
            Estatus_Llamadas varEstatus_Llamadas = service.ListaSelAll(1, 1, "Estatus_Llamadas.Clave='" + id.ToString() + "'", "").Estatus_Llamadass.First();
            // Only Clave and Descripcion are copied into a fresh object, so the response carries
            // just those two fields and the rest keep their defaults.
            Estatus_Llamadas varEstatus_Llamadas_Datos_Generales = new Estatus_Llamadas();
            varEstatus_Llamadas_Datos_Generales.Clave = varEstatus_Llamadas.Clave;
            varEstatus_Llamadas_Datos_Generales.Descripcion = varEstatus_Llamadas.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Llamadas_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_LlamadasGenerateID()
        {
            // Inserts an entity with only default values, so the call's effect is to create a row
            // and return its new key.
            Estatus_Llamadas varEstatus_Llamadas = new Estatus_Llamadas();
            var response = "-1";
            try
            {
                response = Convert.ToString(service.Insert(varEstatus_Llamadas));
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_LlamadasGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), true);
                serviceBitacora.Insert(apiKey);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var apiKey = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_LlamadasGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Llamadas), false, ex.Message);
                serviceBitacora.Insert(apiKey);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Fetches the full list over HTTP from this controller's GetAll route with a header built
        /// from the given credentials. It then deserializes the reply and re-serializes it with the
        /// JSON formatter. WebClient raises a WebException on an error status, and nothing here
        /// catches it.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer s = new JavaScriptSerializer();
            List<Estatus_Llamadas> emplist1 = s.Deserialize<List<Estatus_Llamadas>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emplist1, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id travels as a query string value to the Get route.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer s = new JavaScriptSerializer();
            Estatus_Llamadas emp1 = s.Deserialize<Estatus_Llamadas>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emp1, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 is set on the client so non-ASCII text in the reply is decoded correctly before
            // being passed on.
            System.Net.WebClient client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 };
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are URI-escaped and appended only when non-empty, so with both empty
            // the query holds just startRowIndex and maximumRows.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" + "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            var res = new HttpResponseMessage(HttpStatusCode.OK);
            // The downloaded JSON is relayed as text/plain without being deserialized, so the
            // client receives the paging model exactly as the remote call returned it.
            res.Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain");
            return res;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Llamadas emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Overwritten by UploadString; the reply body, already a JSON string from Post, is
            // wrapped again by the JSON formatter.
            string response = "-1";
            string data = new JavaScriptSerializer().Serialize(emp);
            response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Llamadas emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The Id query value is taken from emp.Clave, so it always matches the body and passes
            // Put's id-equals-Clave check.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Sends an empty body with the DELETE verb; the id is passed only in the query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
