/*
 * Exposes create, read, update and delete endpoints over HTTP for Campos_para_Validar_Indicadores
 * records, passing each request to the injected service and returning its result as JSON. Every
 * write path (insert, update, delete, ID generation) also builds a log entry through
 * BitacoraHelper and stores it through the log service, on both success and ServiceException
 * failure. The Tunnel actions do not use the service at all: they call this same controller again
 * over HTTP at the configured base URL, sending authentication headers obtained from the supplied
 * user and password. The constructor must run first, because it sets both the base URL and the
 * static route the tunnels depend on.
 */
using Zalrimex.Core.Classes.Campos_para_Validar_Indicadores;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Campos_para_Validar_Indicadores;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controlador para la Estructura Campos_para_Validar_Indicadores
    /// </summary>
    public class Campos_para_Validar_IndicadoresController : BaseApiController
    {
        /// <summary>
        /// Both services are injected by the constructor; service does the data work and
        /// serviceBitacora only receives the log entries built after each write.
        /// </summary>
        private ICampos_para_Validar_IndicadoresService service = null; private ISpartan_Bitacora_SQLService serviceBitacora;//Constructor de la clase 
        /// <summary>
        /// Read from the DBBaseURL app setting; the tunnel URLs append ApiControllerUrl to it with
        /// no separator, so the configured value must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances, and it is reassigned the same constant by
        /// every constructor call.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed unchanged as the object identifier of every log entry this controller writes.
        /// </summary>
        private static int object_id = 44851;
        public Campos_para_Validar_IndicadoresController(ICampos_para_Validar_IndicadoresService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString on the indexer result throws NullReferenceException when the DBBaseURL key
            // is missing, so construction fails without that setting.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Campos_para_Validar_Indicadores";
        }



        /// <summary>            
        /// Get Método para obtener objeto Campos_para_Validar_Indicadores por Key
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The record comes back exactly as the service returns it for the key, with no
            // not-found handling here, so the response is 200 whatever the lookup yields.
            var Campos_para_Validar_Indicadores = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadores, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>            
        /// Get Método para obtener lista de objetos Campos_para_Validar_Indicadores
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Campos_para_Validar_Indicadoress = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadoress, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>            
        /// Get Método para obtener Lista de objetos Campos_para_Validar_Indicadores, debe pasar las variables para paginar y filtrar en caso de necesitar
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="where"></param>
        /// <param name="order"></param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows; where and order are forwarded unchanged to the service.
            var Campos_para_Validar_Indicadoress = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count query over the same filter, so it reflects all
            // matching rows rather than the page size: with 35 matches and maximumRows 10 the page
            // holds at most 10 items while RowCount is 35.
            Campos_para_Validar_Indicadoress.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadoress, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>            
        /// Get Método para obtener lista de objetos Campos_para_Validar_Indicadores con relaciones foraneas
        /// </summary>        
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Campos_para_Validar_Indicadoress = service.SelAllComplete();

            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadoress, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>            
        /// Get Método para obtener lista de objetos Campos_para_Validar_Indicadores filtrada y ordenada
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The first argument is false here, while the parameterless GetAll calls the overload
            // that takes no arguments.
            var Campos_para_Validar_Indicadoress = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadoress, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>            
        /// Post Método para insertar objeto Campos_para_Validar_Indicadores.Debe pasar el objeto que desea insertar.
        /// </summary>        
        [Authorize]
        public HttpResponseMessage Post(Campos_para_Validar_Indicadores varCampos_para_Validar_Indicadores)
        {
            // Stays "-1" only until a successful insert replaces it; every failure path returns
            // early, so the OK response always carries the service result.
            var returnObj = "-1";

            if (ModelState.IsValid)
            {
                try
                {
                    // The insert result is converted to a string for the response, then to an int
                    // for the log key, so it must be numeric.
                    returnObj = Convert.ToString(service.Insert(varCampos_para_Validar_Indicadores));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, Convert.ToInt32(returnObj), BitacoraHelper.TypeSql.INSERT, "sp_InsCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores));
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists when the insert fails, so the log entry uses 0 as its record
                    // key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every binding or validation error, using the exception message when an
                // error has an empty text; conversion failures during binding usually come through
                // that way.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // Invalid input is still logged, with the false flag and the joined error text,
                // before the 400 response is returned.
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            } // Si el modelo paso todas las validaciones    
        }




        /// <summary>            
        /// Put Método para Modificar objeto Campos_para_Validar_Indicadores.Debe pasar el objeto que desea modificar.
        /// </summary>        
        [Authorize]
        [HttpPut]

        public HttpResponseMessage Put(int id, Campos_para_Validar_Indicadores varCampos_para_Validar_Indicadores)
        {
            var returnObj = "-1";

            // Updates only when the model is valid and the route id matches the body's Clave;
            // otherwise it falls to the 400 branch below.
            if (ModelState.IsValid && id == varCampos_para_Validar_Indicadores.Clave)
            {
                try
                {
                    // The service result becomes the response body; the log entry uses the route
                    // id, which equals Clave on this path.
                    returnObj = Convert.ToString(service.Update(varCampos_para_Validar_Indicadores));
                    var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores));
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Unlike the success entry, this one passes false and the exception message so
                    // the failure is recorded with its cause.
                    var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
            }

            else
            {
                // Same error collection as in Post; the entry is logged under the route id rather
                // than 0, because the id is known even for a rejected update.
                List<String> messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            } // Si el modelo paso todas las validaciones    
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            var returnObj = "-1";
            try
            {
                // The result of the delete is returned as the body; only the id is serialized into
                // the log, since no object is received.
                returnObj = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // The failure is logged with the id and the exception message, then the message
                // itself is sent back as a 500 response.
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>            
        /// Put Método para Modificar objeto Campos_para_Validar_Indicadores.Debe pasar el objeto que desea modificar.
        /// </summary>        
        [Authorize]
        [HttpPut]

        public HttpResponseMessage Put_Datos_Generales(Campos_para_Validar_Indicadores varCampos_para_Validar_Indicadores_Datos_Generales)
        {
            var returnObj = "-1";
            try
            {
                // Updates only the general data section; there is no ModelState or id check here,
                // so the key comes solely from the body's Clave.
                returnObj = Convert.ToString(service.Update_Datos_Generales(varCampos_para_Validar_Indicadores_Datos_Generales));
                // Logged as an UPDATE under the same procedure name as the full Put, so the log
                // entries for the two kinds of update cannot be told apart by procedure.
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, varCampos_para_Validar_Indicadores_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, varCampos_para_Validar_Indicadores_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCampos_para_Validar_Indicadores", new JavaScriptSerializer().Serialize(varCampos_para_Validar_Indicadores_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
             
        }

        /// <summary>            
        /// Get Método para obtener datos generales del objeto Campos_para_Validar_Indicadores.
        /// </summary>        
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads through the paged list with a filter on Clave and a page size of 1, then takes
            // the first row; First throws InvalidOperationException if no row matches.
            var Campos_para_Validar_Indicadores = service.ListaSelAll(1, 1, "Campos_para_Validar_Indicadores.Clave='" + id+"'", "").Campos_para_Validar_Indicadoress.First();
            // Only Clave and Nombre are copied into a fresh object, so every other property of the
            // response keeps its default value.
            var Campos_para_Validar_Indicadores_DatosGenerales = new Campos_para_Validar_Indicadores();
            Campos_para_Validar_Indicadores_DatosGenerales.Clave = Campos_para_Validar_Indicadores.Clave;                         
            Campos_para_Validar_Indicadores_DatosGenerales.Nombre = Campos_para_Validar_Indicadores.Nombre;         
            return Request.CreateResponse(HttpStatusCode.OK, Campos_para_Validar_Indicadores_DatosGenerales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Campos_para_Validar_IndicadoresGenerateID()
        {
            // A default-constructed record is inserted purely to obtain a new key from the
            // service, which is then returned to the caller.
            Campos_para_Validar_Indicadores Campos_para_Validar_Indicadores = new Campos_para_Validar_Indicadores();
            var returnObj = "-1";
            try
            {
                returnObj = Convert.ToString(service.Insert(Campos_para_Validar_Indicadores));
                // Logged under its own procedure name so ID generation can be told apart from a
                // normal Post in the log.
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, Convert.ToInt32(returnObj), BitacoraHelper.TypeSql.INSERT, "sp_Campos_para_Validar_IndicadoresGenerateID", new JavaScriptSerializer().Serialize(Campos_para_Validar_Indicadores));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // The failure is logged with key 0 because no key was created, and the exception
                // message is returned as a 500 response.
                var bitacora = BitacoraHelper.GetBitacora(Request, Campos_para_Validar_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Campos_para_Validar_IndicadoresGenerateID", new JavaScriptSerializer().Serialize(Campos_para_Validar_Indicadores));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var result = "";
            // The headers come from TokenManager using the supplied credentials, so the inner call
            // passes the Authorize check on GetAll.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Calls this controller's own GetAll over HTTP at the configured base URL.
                result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            }
            // The JSON text is turned back into objects so the framework serializes the list again
            // in the outgoing response.
            var objLoaded = new JavaScriptSerializer().Deserialize<List<Campos_para_Validar_Indicadores>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, objLoaded, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var result = "";
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id is sent as a query string parameter, matching the Get(int id) binding.
                result = client.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
            }
            var objLoaded = new JavaScriptSerializer().Deserialize<Campos_para_Validar_Indicadores>(result);
            return Request.CreateResponse(HttpStatusCode.OK, objLoaded, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var result = "";
            // UTF8 is set on the client so non-ASCII text in the downloaded JSON decodes
            // correctly.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 })
            {
                // Where and Order are escaped and added only when not empty, which leaves the
                // action's default empty strings in place; paging values are always sent.
                result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            }
            // The downloaded JSON is passed through as text/plain without being parsed, so the
            // caller receives the inner response body unchanged.
            var httpResponse = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
            return httpResponse;
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Campos_para_Validar_Indicadores emp, string user, string password)
        {
            var result = "";
            // The client is built step by step because Content-Type must be added after the
            // authentication headers replace the whole header collection.
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var JSON_Object = new JavaScriptSerializer().Serialize(emp);
            // The serialized record is posted to this controller's Post action, which validates,
            // inserts and logs it.
            result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSON_Object);
            // The inner response body is wrapped as a JSON string value, so the caller receives
            // the inner JSON as quoted text rather than as a parsed object.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Campos_para_Validar_Indicadores emp, string user, string password)
        {
            var result = "";
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var JSON_Object = new JavaScriptSerializer().Serialize(emp);
            // The id in the query string is taken from emp.Clave, so it always equals the body's
            // key and passes the id check in Put.
            result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Clave.ToString()), "PUT", JSON_Object);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var result = "";
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString is used with the DELETE verb and an empty body, since the id travels
            // only in the query string.
            result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
