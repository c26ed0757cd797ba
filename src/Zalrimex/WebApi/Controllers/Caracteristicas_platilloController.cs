/*
 * Exposes HTTP endpoints for Caracteristicas_platillo records. Reads go to
 * ICaracteristicas_platilloService and come back as JSON. Insert, update and delete call the
 * service, then build a log entry with BitacoraHelper.GetBitacora and store it through
 * serviceBitacora.Insert, both when the call succeeds and when it throws ServiceException. The
 * Tunnel methods make no service call: they repeat the request over HTTP against this same route
 * under the DBBaseURL address, sending authentication headers built from the supplied user and
 * password, and pass the reply back.
 */
using Zalrimex.Core.Classes.Caracteristicas_platillo;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Caracteristicas_platillo;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action except the Tunnel ones carries [Authorize]. The Tunnel actions authenticate
    /// their outgoing request with credentials taken from their own parameters.
    /// </summary>
    public class Caracteristicas_platilloController : BaseApiController
    {
        /// <summary>
        /// Data service that every non-Tunnel action reads from or writes to.
        /// </summary>
        private ICaracteristicas_platilloService service;
        /// <summary>
        /// Log service; each write action inserts exactly one entry through it before returning.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the second argument to every GetBitacora call in this controller, so all log
        /// entries written here share this value.
        /// </summary>
        private static int object_id = 44552;
        /// <summary>
        /// Prefix for every Tunnel URL. ApiControllerUrl is appended to it with no separator, so
        /// the setting must end with a slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances, but each constructor call sets it to the same
        /// route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Caracteristicas_platilloController(ICaracteristicas_platilloService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer returns null and ToString throws, so
            // the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Caracteristicas_platillo";
        }


        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Every read in this controller passes false as the service's flag argument.
            var item = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Asks for one page using the caller's filter and sort text unchanged.
            var List = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a second query with the same where text, so it does not depend
            // on the page bounds.
            List.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, List, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Overload of GetAll. Web API chooses it when where and order are in the query string.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Caracteristicas_platillo varCaracteristicas_platillo)
        {


            // When model binding or validation fails, nothing is inserted, but the rejected input
            // is still logged.
            if (ModelState.IsValid)
            {
                string resultado = "-1";
                try
                {
                    // The service's return value is converted to a string for the response body.
                    // The success log converts it back to an int, so a non-numeric result would
                    // throw FormatException there.
                    resultado = Convert.ToString(service.Insert(varCaracteristicas_platillo));

                    // The whole submitted object, serialized with JavaScriptSerializer, is stored
                    // as the log payload along with the returned key.
                    var item = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_InsCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), true);
                    serviceBitacora.Insert(item);
                }
                catch (ServiceException ex)
                {
                    // The key is unknown after a failed insert, so the entry records 0. The client
                    // then gets 500 with the exception message.
                    var item = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), true);
                    serviceBitacora.Insert(item);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // An error with an empty ErrorMessage falls back to its Exception's message, so
                // binding errors that carry only an exception still produce text.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The messages are joined with commas into the log entry, while the client
                // receives them as a list.
                var item = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(item);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }



        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Caracteristicas_platillo varCaracteristicas_platillo)
        {
            // The route id must equal the body's Folio. For example, id 5 with Folio 7 and a valid
            // model takes the else branch and returns 400 with an empty error list.
            if (ModelState.IsValid && id == varCaracteristicas_platillo.Folio)
            {

                string resultado = "-1";
                try
                {
                    // Update's result is returned as a string, just as Insert's is in Post.
                    resultado = Convert.ToString(this.service.Update(varCaracteristicas_platillo));
                    // The success log uses the route id, which the check above has matched to
                    // Folio.
                    var item = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), true);
                    serviceBitacora.Insert(item);
                }
                catch (ServiceException ex)
                {
                    // Unlike Post's failure log, this entry passes false plus the exception text.
                    var item = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), false, ex.Message);
                    serviceBitacora.Insert(item);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var item = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(item);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string resultado = "-1";
            try
            {
                // There is no validation step: the id goes straight to the service and its result
                // becomes the response body.
                resultado = Convert.ToString(this.service.Delete(id));
                // The payload logged here is only the serialized id.
                var item = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCaracteristicas_platillo", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(item);
            }
            catch (ServiceException ex)
            {
                var item = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCaracteristicas_platillo", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(item);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// No ModelState or id check is made here. The key comes from the body's Folio, and the log
        /// uses the same stored-procedure name as Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Caracteristicas_platillo varCaracteristicas_platillo_Datos_Generales)
        {

            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(this.service.Update_Datos_Generales(varCaracteristicas_platillo_Datos_Generales));
                var item = BitacoraHelper.GetBitacora(Request, object_id, varCaracteristicas_platillo_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo_Datos_Generales), true);
                serviceBitacora.Insert(item);
            }
            catch (ServiceException ex)
            {
                var item = BitacoraHelper.GetBitacora(Request, object_id, varCaracteristicas_platillo_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCaracteristicas_platillo", new JavaScriptSerializer().Serialize(varCaracteristicas_platillo_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(item);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);



        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Filters on Folio and asks for one row at index 1. If no row matches, First throws
            // InvalidOperationException and no JSON response is built.
            var varCaracteristicas_platillo = this.service.ListaSelAll(1, 1, "Caracteristicas_platillo.Folio='" + id.ToString() + "'", "").Caracteristicas_platillos.First();

            // Only Folio and Caracteristicas are copied into a new object, so every other property
            // reaches the client at its default value.
            Zalrimex.Core.Classes.Caracteristicas_platillo.Caracteristicas_platillo varCaracteristicas_platillo_Datos_Generales = new Caracteristicas_platillo();
            varCaracteristicas_platillo_Datos_Generales.Folio = varCaracteristicas_platillo.Folio;
            varCaracteristicas_platillo_Datos_Generales.Caracteristicas = varCaracteristicas_platillo.Caracteristicas;


            return Request.CreateResponse(HttpStatusCode.OK, varCaracteristicas_platillo_Datos_Generales, Configuration.Formatters.JsonFormatter);



        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Caracteristicas_platilloGenerateID()
        {
            // Inserts a default-constructed object so the service produces a new key, which goes
            // back as a string.
            var varCaracteristicas_platillos = new Caracteristicas_platillo();
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(this.service.Insert(varCaracteristicas_platillos));
                // Logged under a separate stored-procedure name, so these entries can be told
                // apart from Post's.
                var item = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_Caracteristicas_platilloGenerateID", new JavaScriptSerializer().Serialize(varCaracteristicas_platillos), true);
                serviceBitacora.Insert(item);
            }
            catch (ServiceException ex)
            {
                var item = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Caracteristicas_platilloGenerateID", new JavaScriptSerializer().Serialize(varCaracteristicas_platillos), true);
                serviceBitacora.Insert(item);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        //métodos para la implementación del túnel 

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A synchronous WebClient call. A non-success status from the remote side raises
            // WebException, and this method does not catch it.
            var client = new WebClient();
            // Replaces the client's whole header collection with the one TokenManager builds from
            // the given credentials.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var content = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into entities and then re-serialized by the JSON
            // formatter, so only properties that Caracteristicas_platillo declares survive.
            var Lista = new JavaScriptSerializer().Deserialize<List<Caracteristicas_platillo>>(content);
            return Request.CreateResponse(HttpStatusCode.OK, Lista, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Targets the remote Get action with the id in the query string.
            var content = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var Lista = new JavaScriptSerializer().Deserialize<Caracteristicas_platillo>(content);
            return Request.CreateResponse(HttpStatusCode.OK, Lista, Configuration.Formatters.JsonFormatter);
    }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set so that non-ASCII characters in the remote reply are decoded correctly.
            client.Encoding = Encoding.UTF8;
            // Where and Order are URI-escaped and left out entirely when empty, so the remote
            // ListaSelAll uses its own defaults for them.
            var Content = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" +
                "startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote text is returned unparsed as text/plain, including the RowCount the
            // remote side filled in.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Content, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Caracteristicas_platillo emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is assigned, because assigning Headers would discard any header
            // set earlier.
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The remote reply body is a string, so the JSON formatter sends it back as a JSON
            // string literal.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Caracteristicas_platillo emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // Folio goes into the query as Id, so it satisfies the remote Put's check that the
            // route id equals the body's Folio.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            // UploadString with the DELETE verb and an empty body sends the request. The id
            // travels only in the query string.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }

}
