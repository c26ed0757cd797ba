/*
 * Serves an authenticated HTTP API over Frecuencia_Sustancias records. Reads go straight to the
 * injected record service and are returned as JSON. Each write action (insert, update, delete, id
 * generation) first calls the record service. It then builds a log entry with BitacoraHelper from
 * the request, object_id, the affected key, the operation kind, a procedure name and the payload
 * serialized as JSON, and stores it through the bitacora service. A ServiceException instead logs
 * a failure entry and returns 500 with the exception message. The tunnel actions take a user and
 * password, get headers from TokenManager and forward the call over HTTP to the
 * api/Frecuencia_Sustancias route under the DBBaseURL setting, relaying what comes back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Http;
using Zalrimex.Core.Classes.Frecuencia_Sustancias;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Frecuencia_Sustancias;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Frecuencia_SustanciasController : BaseApiController
    {
        #region Variables globales
        /// <summary>
        /// Record service behind every read and write in this controller.
        /// </summary>
        private IFrecuencia_SustanciasService service;
        /// <summary>
        /// Receives one log entry per write attempt, whether it succeeds, fails in the service or
        /// fails validation.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// URL prefix for every tunnel call. It is joined directly to "api/Frecuencia_Sustancias",
        /// so the setting needs a trailing slash for the joined URL to be valid.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and shared by all instances; every construction assigns it the same route again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed unchanged as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44334;
        #endregion
        
        #region PatronServicios
           public Frecuencia_SustanciasController(IFrecuencia_SustanciasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
                this.service = service;
                serviceBitacora = bitacoraService;
                // AppSettings returns null for a missing key, so without DBBaseURL the ToString
                // call throws and the controller cannot be built.
                baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
                Frecuencia_SustanciasController.ApiControllerUrl = "api/Frecuencia_Sustancias";
        }
        #endregion
        
        #region Métodos
        
        // GET: api/Frecuencia_Sustancias/id   
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
                // The service result is returned with status 200 as is; there is no not-found
                // check here.
                Frecuencia_Sustancias varFrecuencia_Sustancias = service.GetByKey(id, false);
                return this.Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_Sustancias, this.Configuration.Formatters.JsonFormatter);
        }
        
        // GET: api/Frecuencia_Sustancias
        [Authorize]
        public HttpResponseMessage GetAll()
        {
                var varFrecuencia_Sustancias = service.SelAll(false);
                return this.Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_Sustancias, this.Configuration.Formatters.JsonFormatter);
        }
        
        // GET: api/Frecuencia_Sustancias/ListaSelAll
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
                // Two service calls with the same filter. The first fetches one page of rows; the
                // second counts all matches into RowCount so the client can size its pager. For
                // example, asking for 10 rows when 35 match returns at most 10 rows with RowCount
                // 35.
                Frecuencia_SustanciasPagingModel varFrecuencia_SustanciasPagingModel = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
                varFrecuencia_SustanciasPagingModel.RowCount = service.ListaSelAllCount(where);

                return this.Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_SustanciasPagingModel, this.Configuration.Formatters.JsonFormatter);
        }
        
        // GET: api/Frecuencia_Sustancias
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
                var varFrecuencia_Sustancias = service.SelAllComplete(false);
                return this.Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_Sustancias, this.Configuration.Formatters.JsonFormatter);
        }
        
        // GET: api/Frecuencia_Sustancias/1
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
                // The where and order strings are handed to the service unchanged.
                var varFrecuencia_Sustancias = service.SelAll(false, where, order);
                return this.Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_Sustancias, this.Configuration.Formatters.JsonFormatter);
        }
        
        // POST: api/Frecuencia_Sustancias
        [Authorize]
        public HttpResponseMessage Post(Frecuencia_Sustancias varFrecuencia_Sustancias)
        {
            // An invalid model skips the service call and goes to the validation-error path below.
            if (ModelState.IsValid)
                {
                    // Only a default: every path that leaves the try without assigning it returns
                    // from the catch instead.
                    string apiResult = "-1";
                    try
                    {
                        // The insert result becomes the response body and is parsed back to an int
                        // to key the log entry.
                        apiResult = Convert.ToString(service.Insert(varFrecuencia_Sustancias));
                        var bitacora = BitacoraHelper.GetBitacora(Request,object_id,Convert.ToInt32(apiResult),BitacoraHelper.TypeSql.INSERT,
                            "sp_InsFrecuencia_Sustancias",(new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias));
                        // Runs inside the try, so a ServiceException from the log service is
                        // handled by the same catch as one from the insert.
                        serviceBitacora.Insert(bitacora);
                    }
                    catch (ServiceException ex)
                    {
                        // No key exists after a failed insert, so the failure entry uses key 0.
                        var bitacora = BitacoraHelper.GetBitacora(Request,object_id,0,BitacoraHelper.TypeSql.INSERT,"sp_InsFrecuencia_Sustancias",
                            (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias),true);
                        serviceBitacora.Insert(bitacora);
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                    return this.Request.CreateResponse(HttpStatusCode.OK, apiResult, this.Configuration.Formatters.JsonFormatter);
                }
            // Flattens every ModelState error into one list, using its ErrorMessage or, when that
            // is empty, its exception's message. For example, one field marked "Required" plus one
            // parse failure yields two strings.
            var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // The validation failure is logged too, with the messages joined by commas.
            var bitacoraError = BitacoraHelper.GetBitacora(Request,object_id,0,BitacoraHelper.TypeSql.INSERT,"sp_InsFrecuencia_Sustancias",
                (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias),false,string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraError); 
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        // PUT: api/Frecuencia_Sustancias/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Frecuencia_Sustancias varFrecuencia_Sustancias)
        {
            // The route id must equal the body's Clave. With id=5 and Clave 6 the model may be
            // valid, but the request still takes the 400 path, logging and returning an error list
            // that may be empty.
            if (ModelState.IsValid && id == varFrecuencia_Sustancias.Clave)
                {
                    string apiResult = "-1";
                    try
                    {
                        // The update result is returned as a string body.
                        apiResult = Convert.ToString(service.Update(varFrecuencia_Sustancias));
                        var bitacora = BitacoraHelper.GetBitacora(Request,object_id,id,BitacoraHelper.TypeSql.UPDATE,
                            "sp_UpdFrecuencia_Sustancias",(new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias));
                        serviceBitacora.Insert(bitacora);
                    }
                    catch (ServiceException ex)
                    {
                        // Failure entries for updates carry the route id and the exception
                        // message.
                        var bitacora = BitacoraHelper.GetBitacora(Request,object_id,id,BitacoraHelper.TypeSql.UPDATE,"sp_UpdFrecuencia_Sustancias",
                            (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias),false,ex.Message);
                        serviceBitacora.Insert(bitacora);
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                    return this.Request.CreateResponse(HttpStatusCode.OK, apiResult, this.Configuration.Formatters.JsonFormatter);
                }
            var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList(); 
            var bitacoraError = BitacoraHelper.GetBitacora(Request,object_id,id,BitacoraHelper.TypeSql.UPDATE,"sp_UpdFrecuencia_Sustancias",
                (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias),false,string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraError); 
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Only a default; the catch returns before it could be sent.
            string apiResult = "-1";
            try
            {
                apiResult = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id,id,BitacoraHelper.TypeSql.DELETE,
                    "sp_DelFrecuencia_Sustancias",(new JavaScriptSerializer()).Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id,id,BitacoraHelper.TypeSql.DELETE,"sp_DelFrecuencia_Sustancias",
                    (new JavaScriptSerializer()).Serialize(id),false,ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, apiResult, this.Configuration.Formatters.JsonFormatter);
        }
        
        // PUT: api/Frecuencia_Sustancias/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Frecuencia_Sustancias varFrecuencia_Sustancias_Datos_Generales )
        {     
            // Unlike Put there is no ModelState or id check: the key comes only from the body's
            // Clave, and the log uses the same procedure name as Put.
            string apiResult = "-1";
            try
            {
                apiResult =Convert.ToString(service.Update_Datos_Generales(varFrecuencia_Sustancias_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id,varFrecuencia_Sustancias_Datos_Generales.Clave,BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdFrecuencia_Sustancias",(new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id,varFrecuencia_Sustancias_Datos_Generales.Clave,BitacoraHelper.TypeSql.UPDATE,"sp_UpdFrecuencia_Sustancias",
                    (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias_Datos_Generales),false,ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK,  apiResult, this.Configuration.Formatters.JsonFormatter);
        }
        
        // GET: api/Frecuencia_Sustancias/id
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
                // Loads a one-row page filtered on Clave through a where string. If nothing
                // matches, First() throws InvalidOperationException, which is not caught here.
                var varFrecuencia_Sustancias =service.ListaSelAll(1,1,"Frecuencia_Sustancias.Clave='" + id + "'","").Frecuencia_Sustanciass.First();
                // Only Clave and Descripcion are copied, so the response carries just these two
                // values and every other property keeps its default.
                Frecuencia_Sustancias Datos_Generales = new Frecuencia_Sustancias();
                Datos_Generales.Clave = varFrecuencia_Sustancias.Clave;
                Datos_Generales.Descripcion =varFrecuencia_Sustancias.Descripcion;
                return this.Request.CreateResponse(HttpStatusCode.OK,  Datos_Generales, this.Configuration.Formatters.JsonFormatter);
        }

        
        // GET: api/Frecuencia_Sustancias/Frecuencia_SustanciasGenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Frecuencia_SustanciasGenerateID()
        {
                // An empty record is inserted so the service assigns it a key, and that key is the
                // response body.
                Frecuencia_Sustancias varFrecuencia_Sustancias = new Frecuencia_Sustancias();
                string apiResult = "-1";
                try
                {
                    apiResult = Convert.ToString(service.Insert(varFrecuencia_Sustancias));
                    // Logged under its own procedure name even though the same service Insert runs
                    // as in Post.
                    var bitacora = BitacoraHelper.GetBitacora(Request,object_id,Convert.ToInt32(apiResult),BitacoraHelper.TypeSql.INSERT,
                        "sp_Frecuencia_SustanciasGenerateID",(new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias));
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request,object_id,0,BitacoraHelper.TypeSql.INSERT,"sp_Frecuencia_SustanciasGenerateID",
                        (new JavaScriptSerializer()).Serialize(varFrecuencia_Sustancias),true);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK,  apiResult, this.Configuration.Formatters.JsonFormatter);
        }
        
        #region TunnelConsumptionMethods

            // GET: api/Frecuencia_Sustancias
            [HttpGet]
            public HttpResponseMessage GetAllTunnel(string user, string password)
            {
                // Tunnel actions have no [Authorize]. Credentials come from the query and are
                // turned into headers by TokenManager, then the remote GetAll result is
                // deserialized and serialized again.
                var jsonContent = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                var result = new JavaScriptSerializer().Deserialize<List<Frecuencia_Sustancias>>(jsonContent);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            // GET: api/Frecuencia_Sustancias/id
            [HttpGet]
            public HttpResponseMessage GetTunnel(int id, string user, string password)
            {
                // The id is appended to the remote Get query string.
                var jsonContent = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
                var result = new JavaScriptSerializer().Deserialize<Frecuencia_Sustancias>(jsonContent);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            // GET: api/Frecuencia_Sustancias/ListaSelAll
            [HttpGet]
            public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
            {
                // Where and Order are escaped and added only when non-empty, so "Clave=3" becomes
                // "&Where=Clave%3D3". The remote text is relayed as text/plain without being
                // deserialized.
                var result = new WebClient
                {
                    Headers = TokenManager.GetAuthenticationHeader(user, password),
                    Encoding = System.Text.Encoding.UTF8
                }.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                return new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
                };
            }

            //Poster: api/Frecuencia_Sustancias
            [HttpPost]
            public HttpResponseMessage PostTunnel(Frecuencia_Sustancias emp, string user, string password)
            {
                var wb = new WebClient();
                // Assigning Headers replaces the whole collection, so Content-Type has to be set
                // after this line or it would be lost.
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                //Toda la otra información la puedes seguir guardando como si fuera Json normal
                wb.Headers["Content-Type"] = "application/json";
                var serializer = new JavaScriptSerializer();
                // The body is serialized with JavaScriptSerializer before upload.
                var yourData = serializer.Serialize(emp);
                // The remote reply is taken as raw text. Wrapping it in the JSON formatter below
                // sends it to the client as a JSON string rather than as the original structure.
                var result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", yourData);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            //Putter: api/Frecuencia_Sustancias
            [HttpPut]
            public HttpResponseMessage PutTunnel(Frecuencia_Sustancias emp, string user, string password)
            {
                var wb = new WebClient();
                // Content-Type is set after this assignment for the same reason as in PostTunnel.
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                //Toda la otra información la puedes seguir guardando como si fuera Json normal
                wb.Headers["Content-Type"] = "application/json";
                var serializer = new JavaScriptSerializer();
                var yourData = serializer.Serialize(emp);
                // The Id query value comes from emp.Clave, which satisfies the id check Put makes
                // against the body.
                var result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", yourData);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            //Delete: api/Frecuencia_Sustancias
            [HttpDelete]
            public HttpResponseMessage DeleteTunnel(int id, string user, string password)
            {
                var wb = new WebClient();
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                //Toda la otra información la puedes seguir guardando como si fuera Json normal
                wb.Headers["Content-Type"] = "application/json";
                // DELETE is sent with an empty body; the id travels only in the query string.
                var result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
       #endregion

        #endregion
    }
}
