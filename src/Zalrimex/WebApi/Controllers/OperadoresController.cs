/*
 * Exposes ASP.NET Web API endpoints for reading and writing Operadores records, passing storage
 * work to an injected IOperadoresService. Read endpoints return the service result as JSON. Write
 * endpoints call the service and then record an audit row through ISpartan_Bitacora_SQLService.
 * Each audit row is built by BitacoraHelper.GetBitacora from the request, the fixed object_id, the
 * affected key, the operation kind, a procedure name and the JavaScriptSerializer form of the
 * input. The Tunnel methods take a user and password, get auth headers from TokenManager, and
 * forward the call over HTTP to the api/Operadores routes under the configured DBBaseURL, sending
 * the remote body back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Zalrimex.Core.Classes.Operadores;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Operadores;
using oAuth.WebAPI.Consumer;
using System.Text;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class OperadoresController : BaseApiController
    {
        #region Definitions

        /// <summary>
        /// Passed as the object identifier to every GetBitacora call in this controller, so all
        /// audit rows it writes share this one value.
        /// </summary>
        private static int object_id = 44850;
        private IOperadoresService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Combined with ApiControllerUrl by plain concatenation in the tunnel methods, so
        /// DBBaseURL needs its trailing slash for the URLs to form.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every controller instance shares it; each constructor run assigns the same
        /// value again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Constructor

        public OperadoresController(IOperadoresService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, and calling ToString on that
            // throws, so the controller cannot be constructed without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Operadores";
        }

        #endregion

        #region REST Methods

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Operadores obj = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Operadores> objs = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call; RowCount is then overwritten by a separate
            // count call that takes the same where filter but none of the paging arguments.
            var objs = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            objs.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Operadores> objs = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }      

        /// <summary>
        /// Overload of GetAll; Web API picks this one when the where and order query parameters are
        /// supplied.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Operadores> objs = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }        

        [Authorize]
        public HttpResponseMessage Post(Operadores varOperadores)
        {
            // Invalid bound input never reaches the service but is still audited below with key 0.
            if (ModelState.IsValid)
            {
                string transReturn = "-1";

                try
                {
                    // The insert result is kept as text and converted back to int for the audit
                    // key, so it must be numeric text or Convert.ToInt32 throws.
                    transReturn = Convert.ToString(service.Insert(varOperadores));

                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                        Request, object_id, Convert.ToInt32(transReturn), BitacoraHelper.TypeSql.INSERT, "sp_InsOperadores",
                        new JavaScriptSerializer().Serialize(varOperadores), true);
                    serviceBitacora.Insert(objBitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the audit row uses 0; the client
                    // gets a 500 whose body is the exception message.
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                        Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsOperadores",
                        new JavaScriptSerializer().Serialize(varOperadores), true);
                    serviceBitacora.Insert(objBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, transReturn, Configuration.Formatters.JsonFormatter);
            }

            // Binding failures can leave ErrorMessage empty and carry an Exception instead, so
            // each error falls back to that exception's message. The list is joined with commas
            // for the audit row and returned as the 400 body.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err =>
            {
                return err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message;
            })).ToList();

            Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(
                Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsOperadores",
                new JavaScriptSerializer().Serialize(varOperadores), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(objBitacoraError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Operadores varOperadores)
        {
            // The route id must equal the body's Clave. For example, id=5 with Clave=7 on an
            // otherwise valid model skips the update and returns 400 with an empty error list, and
            // the audit detail is an empty string.
            if (ModelState.IsValid && id == varOperadores.Clave)
            {
                string transReturn = "-1";

                try
                {
                    transReturn = Convert.ToString(service.Update(varOperadores));

                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                        Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdOperadores",
                        new JavaScriptSerializer().Serialize(varOperadores), true);
                    serviceBitacora.Insert(objBitacora);
                }
                catch (ServiceException ex)
                {
                    // Unlike a failed insert, a failed update keeps the route id as the audit key
                    // and records the exception message with the false flag.
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                        Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdOperadores",
                        new JavaScriptSerializer().Serialize(varOperadores), false, ex.Message);
                    serviceBitacora.Insert(objBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                
                return Request.CreateResponse(HttpStatusCode.OK, transReturn, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err =>
            {
                return err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message;
            })).ToList();

            Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(
                Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdOperadores",
                new JavaScriptSerializer().Serialize(varOperadores), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(objBitacoraError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model validation; its audit detail is just the serialized id, e.g. 5
            // becomes "5".
            string transReturn = "-1";

            try
            {
                transReturn = Convert.ToString(service.Delete(id));

                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                    Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelOperadores",
                    new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                    Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelOperadores",
                    new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(objBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }

            return Request.CreateResponse(HttpStatusCode.OK, transReturn, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this path checks neither ModelState nor a route id; the audit key comes from
        /// the body's Clave, and the procedure name matches the full update's.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Operadores varOperadores_Datos_Generales)
        {
            string transReturn = "-1";

            try
            {

                transReturn = Convert.ToString(service.Update_Datos_Generales(varOperadores_Datos_Generales));

                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                   Request, object_id, varOperadores_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdOperadores",
                   new JavaScriptSerializer().Serialize(varOperadores_Datos_Generales), true);
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                    Request, object_id, varOperadores_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdOperadores",
                    new JavaScriptSerializer().Serialize(varOperadores_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(objBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }

            return Request.CreateResponse(HttpStatusCode.OK, transReturn, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Builds a filter text with the id in quotes and asks ListaSelAll for one row with
            // arguments 1 and 1. First throws InvalidOperationException when no row matches, so an
            // unknown id ends as a server error rather than 404.
            var obj = service.ListaSelAll(1, 1, "Operadores.Clave='" + id + "'", "").Operadoress.First();

            // Only Clave and Operador are copied into a new object, so every other property in the
            // response keeps its default value.
            var objReturn = new Operadores();
            objReturn.Clave = obj.Clave;
            objReturn.Operador = obj.Operador;

            return Request.CreateResponse(HttpStatusCode.OK, objReturn, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage OperadoresGenerateID()
        {
            // Inserts a new, unfilled Operadores only to obtain its new key, which is returned as
            // text; the audit row names sp_OperadoresGenerateID although the call is the ordinary
            // Insert.
            var Operadores = new Operadores();

            string transReturn = "-1";

            try
            {
                transReturn = Convert.ToString(service.Insert(Operadores));

                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                    Request, object_id, Convert.ToInt32(transReturn), BitacoraHelper.TypeSql.INSERT, "sp_OperadoresGenerateID",
                    new JavaScriptSerializer().Serialize(Operadores), true);
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                    Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_OperadoresGenerateID",
                    new JavaScriptSerializer().Serialize(Operadores), true);
                serviceBitacora.Insert(objBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, transReturn, Configuration.Formatters.JsonFormatter);

        }

        #endregion

        #region Tunnel Methods

        /// <summary>
        /// The tunnel methods carry no [Authorize]; the user and password arrive as parameters and
        /// TokenManager turns them into headers for the forwarded request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            
            // DownloadString throws WebException on a non-success status, so a remote 401 or 500
            // surfaces as an exception here. A success body is deserialized with
            // JavaScriptSerializer and serialized again by the Web API JSON formatter.
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var Operadoress = new JavaScriptSerializer().Deserialize<List<Operadores>>(json);

            return Request.CreateResponse(HttpStatusCode.OK, Operadoress, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var Operadores = new JavaScriptSerializer().Deserialize<Operadores>(json);

            return Request.CreateResponse(HttpStatusCode.OK, Operadores, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 on the client; the others use WebClient's default
            // encoding.
            client.Encoding = Encoding.UTF8;

            // Where and Order are left out when null or empty and escaped otherwise. For example,
            // startRowIndex 0, maximumRows 20 and Order "Clave desc" give
            // ListaSelAll?startRowIndex=0&maximumRows=20&Order=Clave%20desc.
            var json = client.DownloadString(baseApi+ApiControllerUrl+"/ListaSelAll?startRowIndex="+startRowIndex+"&maximumRows="+maximumRows+
                (string.IsNullOrEmpty(Where)?(""):"&Where="+Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order)?(""):"&Order="+Uri.EscapeDataString(Order)));



            // The remote JSON text is passed back as text/plain without deserializing, so the page
            // and its RowCount reach the caller unchanged.
            HttpResponseMessage returnData = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            returnData.Content = new System.Net.Http.StringContent(json, Encoding.UTF8, "text/plain");

            return returnData;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Operadores emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var JObject = new JavaScriptSerializer().Serialize(emp);

            // returnValue is the remote body text, which is already JSON. Wrapping it with the
            // JSON formatter makes the outer response a JSON string whose content is that text.
            string returnValue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JObject);

            return Request.CreateResponse(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Operadores emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var JObject = new JavaScriptSerializer().Serialize(emp);

            // The route key is taken from emp.Clave, which meets the remote Put's requirement that
            // the id match the body's Clave.
            string returnValue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", JObject);

            return Request.CreateResponse(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString with the DELETE verb and an empty body issues the remote delete; any
            // non-success status throws WebException, as on the other tunnels.
            string returnValue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }


        #endregion
    }
}
