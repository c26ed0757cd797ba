/*
 * Exposes Estatus records over Web API. Read actions pass straight through to IEstatusService and
 * return JSON. Each write action calls the service and then stores one audit row through
 * ISpartan_Bitacora_SQLService, recording either success or the error text. Write outcomes become
 * 200 with the service result as a string, 400 with the list of model errors, or 500 with the
 * ServiceException message; other exception types are not caught. The Tunnel actions call this
 * same controller again over HTTP at the configured base URL, using headers built from a
 * caller-supplied user and password, and relay what comes back.
 */
using Zalrimex.Services.Estatus;
using Zalrimex.Core.Classes.Estatus;
using Zalrimex.Core.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Configuration;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi;
using oAuth.WebAPI.Consumer;
using System.Net.Http.Headers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using System.Net.Http.Formatting;

using System.Data;
using System.Data.SqlClient;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive through the constructor, so Web API needs a dependency resolver able to
    /// supply them before any action can run.
    /// </summary>
    public class EstatusController : BaseApiController
    {
        private IEstatusService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Root URL read from the DBBaseURL app setting. The Tunnel actions append ApiControllerUrl
        /// and an action name directly to it, so it must end with a slash for the joined URL to be
        /// well formed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every instance shares it; each constructor call writes the same value again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public EstatusController(IEstatusService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // The AppSettings indexer returns null for a missing key, so without DBBaseURL this
            // ToString call throws and no controller can be built.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Zalrimex.Core.Classes.Estatus.Estatus varEstatus = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        //GET: api/Controller
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Estatus.Estatus> lst = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total count come from two separate service calls using the same
            // where filter. The count from the second call overwrites whatever RowCount the first
            // set, so clients can compute the number of pages.
            EstatusPagingModel lst = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lst.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Estatus.Estatus> lst = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // where and order reach the service unchanged, as in the paged call above.
            IList<Zalrimex.Core.Classes.Estatus.Estatus> lst = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call in this
        /// controller, tagging each audit row it writes.
        /// </summary>
        private static int object_id = 44376; // Tabla: Estatus

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Estatus.Estatus varEstatus)
        {
            // Failed binding or validation skips the service entirely, but the else branch still
            // writes a failed audit row before answering 400.
            if (ModelState.IsValid)
            {
                string result = "-1";

                try {
                    // The key returned by Insert is turned into a string for the response. The
                    // same string is parsed back with Convert.ToInt32 for the audit row, so the
                    // row is written only after the insert has happened.
                    result = Convert.ToString(service.Insert(varEstatus));

                    // On success the audit row gets the new key, the serialized input, a true flag
                    // and no message; the failure paths below use key 0, a false flag and the
                    // error text.
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), true, null);

                    serviceBitacora.Insert(Bitacora);

                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex) {

                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), false, ex.Message);

                    serviceBitacora.Insert(Bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

            }
            else
            {
                // Flattens the errors of every ModelState entry into one list. When an error has
                // no text, it falls back to its exception message, as ModelError entries built
                // from an exception carry an empty message.
                List<string> validationErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message ).ToList<string>() ).ToList<string>();

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), false, string.Join(",", validationErrors.ToArray()));

                serviceBitacora.Insert(Bitacora);

                // The client receives the list itself, while the audit row stored the same entries
                // joined by commas.
                return Request.CreateResponse(HttpStatusCode.BadRequest, validationErrors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Estatus.Estatus varEstatus)
        {
            // A route id that differs from the body's Clave is rejected with 400 even when the
            // model is valid. For example, id=5 with Clave 6 returns an empty error list and logs
            // an audit row with an empty message.
            if (!ModelState.IsValid || id != varEstatus.Clave)
            {
                List<string> validationErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList<string>()).ToList<string>();
                
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), false, string.Join(",", validationErrors.ToArray()));

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, validationErrors);
            }

            string result = "-1";

            try {

                // The audit row below is keyed by the route id, which the check above has made
                // equal to varEstatus.Clave.
                result = Convert.ToString(service.Update(varEstatus));
                
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), true, null);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex) {

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), false, ex.Message);

                serviceBitacora.Insert(Bitacora);                
                
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // id is the only parameter, so ModelState here reflects nothing but its binding.
            if (!ModelState.IsValid)
            {
                List<string> validationErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList<string>()).ToList<string>();
                
                // Serializing the id gives its JSON text, so id 7 is stored as "7" in the audit
                // row's data.
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, string.Join(",", validationErrors.ToArray()));

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, validationErrors);
            }

            string result = "-1";

            try {

                result = Convert.ToString(service.Delete(id));
                
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex) {

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(Bitacora);                
                
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Estatus.Estatus varEstatus_Datos_Generales)
        {
            string result = "-1";

            try {
                // Unlike Put, this action has no ModelState or id check, so the service receives
                // the body as bound. The audit row reuses the "sp_UpdEstatus" name and is keyed by
                // the body's Clave.
                result = Convert.ToString(service.Update_Datos_Generales(varEstatus_Datos_Generales));

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, varEstatus_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Datos_Generales), true, null);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, varEstatus_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Reads a single record by filtering ListaSelAll on Estatus.Clave with a page size of one.
        /// If nothing matches, First throws InvalidOperationException, which is outside any try
        /// block here.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //GET: api/Controller?Id=5

            Zalrimex.Core.Classes.Estatus.Estatus varEstatus = service.ListaSelAll(1, 1, "Estatus.Clave='" + id + "'", "").Estatuss.First<Zalrimex.Core.Classes.Estatus.Estatus>();

            // Only Clave and Descripcion are copied into a fresh object, so every other property
            // goes out with its default value.
            Zalrimex.Core.Classes.Estatus.Estatus result = new Zalrimex.Core.Classes.Estatus.Estatus();
            result.Clave = varEstatus.Clave;
            result.Descripcion = varEstatus.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage EstatusGenerateID()
        {
            // A new key is obtained by inserting an empty Estatus, so this GET writes a row each
            // time it is called.
            Zalrimex.Core.Classes.Estatus.Estatus varEstatus = new Zalrimex.Core.Classes.Estatus.Estatus();

            string result = "-1";

            try {
                // Example: if Insert returns 12, the client receives "12" and the audit row is
                // keyed 12 under the name "sp_EstatusGenerateID".
                result = Convert.ToString(service.Insert(varEstatus));

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT,
                    "sp_EstatusGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), true, null);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            } catch(ServiceException ex) {

                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, EstatusController.object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_EstatusGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus), false, ex.Message);

                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            //HttpTunnel
            //Consumir metodo GetAll

            WebClient client = new WebClient();
            // Authentication headers are built from the user and password passed as parameters and
            // replace the client's whole header collection.
            client.Headers = TokenManager.GetAuthenticationHeader(user,password);
            // Joins the base URL, "api/Estatus" and the action name, so the call reaches GetAll of
            // this controller on the configured host.
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON text is deserialized into typed records and then serialized again by the
            // JSON formatter, rather than relayed as received.
            List<Estatus> lst = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Estatus>>(respuesta);

            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //HttpTunnel
            //Consumir metodo Get

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user,password);
            // id is appended as a query value, so GetTunnel(5, ...) requests Get?id=5.
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id="+id);
            Estatus emp = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Estatus>(respuesta);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            //HttpTunnel
            //Consumir metodo ListaSelAll

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user,password);
            // Makes DownloadString decode the response as UTF-8, the same encoding used for the
            // content built below.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are URL-escaped and left out entirely when null or empty. For
            // example, Order "Descripcion desc" adds "&Order=Descripcion%20desc".
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                    ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // The downloaded text is passed through unparsed as text/plain, unlike the other
            // Tunnel reads, which re-serialize typed objects.
            response.Content = new StringContent(respuesta, System.Text.Encoding.UTF8, "text/plain");

            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus emp, string user, string password)
        {            
            //HttpTunnel
            //Consumir metodo Post

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the header collection is replaced, because the assignment
            // above would otherwise discard it.
            client.Headers["Content-Type"] = "application/json";

            string json = new JavaScriptSerializer().Serialize(emp);
            // WebClient throws WebException for a non-success status, such as the 400 or 500 that
            // Post can return, so those responses never reach the return below.
            string respuesta = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The inner response is kept as text and handed to the JSON formatter as a string, so
            // the client receives that text as a JSON string value.
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus emp, string user, string password)
        {
            //HttpTunnel
            //Consumir metodo Put

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user,password);
            client.Headers["Content-Type"] = "application/json";

            string json = new JavaScriptSerializer().Serialize(emp);
            
            // Id is taken from emp.Clave, so the query id and the body key agree, as Put's check
            // requires.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString allows the HTTP method to be named, so it issues the DELETE. It sends
            // an empty body, and the id travels only in the query string.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
