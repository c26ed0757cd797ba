/*
 * Exposes authorized HTTP endpoints that read, page, insert, update and delete Preferencias_Sal
 * records through IPreferencias_SalService, returning results as JSON. Every write endpoint
 * records the outcome in a Spartan_Bitacora_SQL log entry through the bitacora service, both on
 * success and when the service throws a ServiceException, and a failed write turns into a 500
 * carrying the exception message. The Tunnel endpoints make no service calls. They exchange a user
 * and password for an authentication header, call the matching endpoint of this same route on the
 * server configured as DBBaseURL, and relay the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Zalrimex.Services;
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Preferencias_Sal;
using System.Net;
using System.Net.Http;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using System.Configuration;
using System.Text;
using Zalrimex.Services.Preferencias_Sal;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{ 
    public class Preferencias_SalController : BaseApiController
    {
        /// <summary>
        /// Data access for Preferencias_Sal. Every read and write endpoint goes through it.
        /// </summary>
        private IPreferencias_SalService service;
        /// <summary>
        /// Receives one log entry per write attempt. Post and Put also log when validation fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static and reassigned by every constructor call, so all instances share the same
        /// relative route that the Tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the object identifier argument of every BitacoraHelper.GetBitacora call in
        /// this controller.
        /// </summary>
        private static int object_id = 44321;
		
        public Preferencias_SalController(IPreferencias_SalService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Reads the DBBaseURL app setting. If that key is absent, the indexer returns null and
            // ToString throws, so the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Preferencias_Sal";
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            Preferencias_Sal varPreferencias_Sal = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varPreferencias_Sal, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            var varPreferencias_Sal = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varPreferencias_Sal, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches the page window first. The total comes from a separate count query with the
            // same filter, so RowCount reflects all matching rows, not just the rows in this page.
            Preferencias_SalPagingModel lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lista.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            var lista = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var lista = service.SelAll(false , where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Post(Preferencias_Sal varPreferencias_Sal)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws, and that path returns early, so the OK
                // response always carries the service's return value.
                string resultado = "-1";
                try
                {
                    // The insert result is converted to Int32 for the log entry's record id. The
                    // service is therefore expected to return the new key, and the same value is
                    // sent back to the caller.
                    resultado = Convert.ToString(service.Insert(varPreferencias_Sal));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), false, e.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects each model-binding error's message. When a message is empty, it falls
                // back to the underlying exception's message.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // Logs the rejected payload with record id 0 and the error messages joined by
                // commas, for example "a,b".
                Spartan_Bitacora_SQL bitacoraNotValid = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraNotValid);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.HttpPut]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Put(int id, Preferencias_Sal varPreferencias_Sal)
        {
            // The route id must equal the body's Clave. With id 5 and Clave 7, the request takes
            // the else branch even when the model is valid. It then returns 400 with an empty
            // error list and logs an empty message.
            if (ModelState.IsValid && id == varPreferencias_Sal.Clave)
            {
                string resultado = "-1";
                try
                {
                    resultado = Convert.ToString(service.Update(varPreferencias_Sal));
                    // Update entries log the route id, not the returned value. The update result
                    // goes only to the caller.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), false, e.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacoraNotValid = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraNotValid);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.HttpDelete]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Delete(int id)
        {
            string resultado = "-1";
            try
            {
                // The id is JSON-serialized as the logged payload, so deleting 12 logs "12".
                resultado = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Sal", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Sal", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Preferencias_Sal varPreferencias_Sal_Datos_Generales)
        {
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(service.Update_Datos_Generales(varPreferencias_Sal_Datos_Generales));
                // The record id in the log comes from the body's Clave.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Sal_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Sal_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Sal", new JavaScriptSerializer().Serialize(varPreferencias_Sal_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Uses the paging query as a single-row lookup filtered on Clave. If nothing matches,
            // First throws InvalidOperationException and no response is built here.
            Preferencias_Sal getPS = service.ListaSelAll(1, 1, "Preferencias_Sal.Clave='" + id + "'", "").Preferencias_Sals.First<Preferencias_Sal>();
            // A fresh object is built so the response carries only Clave and Descripcion. Every
            // other property keeps its default value.
            Preferencias_Sal VarPSr = new Preferencias_Sal();

            VarPSr.Clave = getPS.Clave;
            VarPSr.Descripcion = getPS.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, VarPSr, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.AuthorizeAttribute]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Preferencias_SalGenerateID()
        {
            // Inserting a default-constructed record makes the service create a new row. Its
            // returned key is handed back to the client as the generated ID.
            Preferencias_Sal varPreferencias_Sal = new Preferencias_Sal();
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(service.Insert(varPreferencias_Sal));

                // Logged as an INSERT under its own procedure name, with the new key as the record
                // id.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_SalGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Sal), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_SalGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Sal), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Carries no Authorize attribute. Access rests on the user and password that TokenManager
        /// turns into request headers for the downstream call.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            WebClient client = new WebClient() { Headers = headers };
            // Calls this controller's GetAll on the configured base server and deserializes the
            // list. The client then receives it re-serialized by the JSON formatter.
            string txt = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var dclist = new JavaScriptSerializer().Deserialize<List<Preferencias_Sal>>(txt);

            return Request.CreateResponse(HttpStatusCode.OK, dclist, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            WebClient client = new WebClient() { Headers = headers };
            // The id is appended unescaped. It is an int, so the query string stays well formed.
            string txt = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var emp = new JavaScriptSerializer().Deserialize<Preferencias_Sal>(txt);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 encoding is set here so that non-ASCII text in the downstream reply decodes
            // correctly before it is relayed.
            WebClient client = new WebClient() { Headers = headers, Encoding = Encoding.UTF8 };
            // Where and Order are URL-escaped, and each is left out entirely when null or empty.
            // For example, startRowIndex 1, maximumRows 10, an empty Where and Order "Clave"
            // produce "/ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave".
            string txt = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            var response = new HttpResponseMessage(HttpStatusCode.OK);

            // The downstream body is passed through untouched as text/plain instead of being
            // deserialized and re-encoded.
            response.Content = new StringContent(txt, Encoding.UTF8, "text/plain");
            return response;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Preferencias_Sal emp, string user, string password)
        {
            WebClient client = new WebClient();
            // The header collection from TokenManager replaces the client's headers entirely, so
            // Content-Type must be set after this assignment.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The raw reply body is relayed as a string. The JSON formatter then encodes it as a
            // JSON string value rather than as the object it contains.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Preferencias_Sal emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The target id is taken from the body's Clave. The downstream Put therefore sees
            // matching route and body ids, provided Clave is set.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString is used with the DELETE verb and an empty body, so the id travels only
            // in the query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
