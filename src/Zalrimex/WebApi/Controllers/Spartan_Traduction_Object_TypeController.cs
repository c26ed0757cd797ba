using System;
using System.Net;
using System.Web.Http;
using System.Net.Http;
using Zalrimex.Services.Spartan_Traduction_Object_Type;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Net.Http.Headers;
using System.Web.Http.ModelBinding;
using oAuth.WebAPI.Consumer;
using System.Configuration;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from ApiExplorer, so none of these actions appear in generated API descriptions or
    /// help pages. Routing is unaffected.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettingsAttribute (IgnoreApi = true)]
    public class Spartan_Traduction_Object_TypeController : BaseApiController
    {

        private ISpartan_Traduction_Object_TypeService service;
        public string baseApi;

        /// <summary>
        /// Static, so all instances of this controller class share one value. Every constructor
        /// sets it to the same path, and the tunnel actions build remote URLs from it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Repositorio de métodos de ña clase</param>
        public Spartan_Traduction_Object_TypeController(ISpartan_Traduction_Object_TypeService service)
            : base()
        {
            this.service = service;
            // The DBBaseURL app setting must exist: a missing key makes the indexer return null,
            // and ToString then throws, so the controller cannot be built. Tunnel actions append
            // "api/..." directly, so the value needs a trailing slash. A base ending in "/" yields
            // ".../api/Spartan_Traduction_Object_Type/GetAll".
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Traduction_Object_Type";
        }

        /// <summary>
        /// Efetúa una consulta Linq sobre el id clave de la clase Spartan_Traduction_Object_Type. Retorna una clase Spartan_Traduction_Object_Type
        /// </summary>
        /// <param name="id">Id que queremos</param>
        /// <returns>Una clase Spartan_Traduction_Object_Type que es el resultado de la consulta</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is sent back with 200 whatever the service returns. No not-found status
            // is produced here.
            var result = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una lista de objetos Spartan_Traduction_Object_Type con todos sus campos por referencia
        /// </summary>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll(false);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una Lista del modelo “PagingModel” con todos los campos relacionados con los campos Spartan_Traduction_Object_TypeRelationships
        /// y aplicandole los parámetros de paginación Where y OrderBy
        /// </summary>
        /// <param name="startRowIndex">Fila inicial</param>
        /// <param name="maximumRows">Número de filas a consultar</param>
        /// <param name="where">Filtro Where de la consulta</param>
        /// <param name="order">Filtro Order de la consulta</param>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count using the same where filter, so it is the total
            // of matching rows, not the page size. For example, 45 matches with maximumRows 10
            // give ten items and RowCount 45.
            result.RowCount = service.ListaSelAllCount(where);
           
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una lista de objetos Spartan_Traduction_Object_Type con todos sus campos relacionados con los campos Spartan_Traduction_Object_TypeRelationships
        /// </summary>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una lista de objetos Spartan_Traduction_Object_Type con todos sus campospor referencia. La lista es resultado de aplicar los filtros Where y Order
        /// </summary>
        /// <param name="where">Where</param>
        /// <param name="order">Order by</param>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            var result = service.SelAll(false, @where, order);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Efetúa una operación de inserción de una clase Spartan_Traduction_Object_Type, que se encuentra en la propiedad Content de Request, en la tabla Spartan_Traduction_Object_Type
        /// </summary>
        /// <param name="Spartan_Traduction_Object_Type">Clase a insertar</param>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post([FromBody]Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type varSpartan_Traduction_Object_Type)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The service's return value reaches the client as a JSON string.
                    result = Convert.ToString(service.Insert(varSpartan_Traduction_Object_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Flattens every model-binding error message into one list for the 400 response.
            var errors = from v in ModelState.Values
                         from error in v.Errors
                         select error.ErrorMessage;
            return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Efetúa una operación de actualización de una clase Spartan_Traduction_Object_Type, que se encuentra en la propiedad Content de Request, en la tabla Spartan_Traduction_Object_Type
        /// </summary>
        /// <param name="id">Id clave de Spartan_Traduction_Object_Type</param>
        /// <param name="Spartan_Traduction_Object_Type">Clase a actualizar</param>
        /// <returns>Request a operación web</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, [FromBody]Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type varSpartan_Traduction_Object_Type)
        {
            // The route id must equal the body's IdType. On a mismatch with valid model state, the
            // 400 branch runs and the error list may be empty.
            if (ModelState.IsValid && id == varSpartan_Traduction_Object_Type.IdType)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Traduction_Object_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            var errors = from v in ModelState.Values
                         from error in v.Errors
                         select error.ErrorMessage;
            return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Deletes by key and returns the service's result as a JSON string. ServiceException maps
        /// to 500 as in Post and Put.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Conexión con otras webApi

        /// <summary>
        /// Forwards to GetAll on the API at baseApi, authenticating with headers that TokenManager
        /// builds from user and password. The reply is deserialized with JavaScriptSerializer and
        /// serialized again by the JSON formatter. A non-success remote status surfaces as a
        /// WebException from DownloadString.
        /// </summary>
        [System.Web.Http.HttpGet]
        /// &lt;summary>
        /// Efetúa una consulta Linq a través de WebApi sobre la clase Spartan_Traduction_Object_Type
        /// &lt;/summary>
        /// &lt;returns>Una lista de clases Spartan_Traduction_Object_Type que es el resultado de la consulta&lt;/returns>
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
                WebClient Proxy = new WebClient();
                {
                    Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
                    // Same path as ApiControllerUrl plus "/GetAll".
                    Uri uri = new Uri(this.baseApi +"api/Spartan_Traduction_Object_Type/GetAll");
                    string json = Proxy.DownloadString(uri);
                  
                    var emp = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>>(json);
                    return Request.CreateResponse<List<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>>(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
                    
            }
           
        }

        /// <summary>
        /// Fetches one record from the remote Get by id, with the same authentication and
        /// re-serialization as GetAllTunnel.
        /// </summary>
        [System.Web.Http.HttpGet]
        /// &lt;summary>
        /// Efetúa una consulta Linq a través de WebApi sobre el id clave de la clase Spartan_Traduction_Object_Type. Retorna una clase Spartan_Traduction_Object_Type
        /// &lt;/summary>
        /// &lt;param name="id">Id que queremos&lt;/param>
        /// &lt;returns>Una clases Spartan_Traduction_Object_Type que es el resultado de la consulta&lt;/returns>
        
        public HttpResponseMessage GetTunnel(int id, string user, string password )
        {
              WebClient Proxy = new WebClient();
                  
                Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
                Uri uri = new Uri(this.baseApi + "api/Spartan_Traduction_Object_Type/Get" + "?id=" + id.ToString());
                string json = Proxy.DownloadString(uri);
            
				var emp = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>(json); 
                return Request.CreateResponse<Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type>(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpGet]
        /// &lt;summary>
        /// Devuelve una Lista del modelo "PagingModel" con todos los campos relacionados con los campos Spartan_Traduction_Object_TypeRelationships
        /// y aplicandole los parámetros de paginación Where y OrderBy
        /// &lt;/summary>
        /// &lt;param name="startRowIndex">Fila inicial&lt;/param>
        /// &lt;param name="maximumRows">Número de filas a consultar&lt;/param>
        /// &lt;param name="where">Filtro Where de la consulta&lt;/param>
        /// &lt;param name="order">Filtro Order de la consulta&lt;/param>
        /// &lt;returns>PagingModel&lt;Spartan_Traduction_Object_Type&gt;&lt;/returns>
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            Encoding utf8 = Encoding.UTF8;
             
            WebClient Proxy = new WebClient();
            Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);

             // DownloadString decodes the reply as UTF-8 instead of the WebClient default
             // encoding.
             Proxy.Encoding = utf8;

             // Where and Order are percent-escaped and omitted when null or empty, so the remote
             // falls back to its "" defaults. startRowIndex 0, maximumRows 10 and no filters give
             // "?startRowIndex=0&maximumRows=10". Web API binds query names case-insensitively, so
             // "Where" reaches the remote "where".
             Uri uri = new Uri(this.baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&" + "maximumRows=" + maximumRows.ToString() +
                                   (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                   (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            var json = Proxy.DownloadString(uri);
            var result = new HttpResponseMessage(HttpStatusCode.OK);

            // The remote paging JSON is passed through verbatim as text/plain, not parsed and
            // re-serialized.
            result.Content = new StringContent(json, Encoding.UTF8, "text/plain");
            return result;
        }   


        [System.Web.Http.HttpPost]
        /// &lt;summary>
        /// Efetúa una operación de inserción a través de WebApi de una clase Spartan_Traduction_Object_Type en la tabla Spartan_Traduction_Object_Type
        /// &lt;/summary>
        /// &lt;param name="Spartan_Traduction_Object_Type">Clase a insertar&lt;/param>
        /// &lt;returns>Request a la operación web&lt;/returns>
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type emp, string user, string password)
        {
            Uri uri = new Uri(this.baseApi + ApiControllerUrl + "/Post");
            WebClient Proxy = new WebClient();
               
            Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
           
            // Marks the body as JSON so the remote Post binds it from the request body.
            Proxy.Headers[HttpRequestHeader.ContentType] = "application/json";

            string content = new JavaScriptSerializer().Serialize(emp);
            
                string result = Proxy.UploadString(uri, "POST", content); 

           // The remote body is already a JSON string literal and is wrapped again as a string. A
           // remote reply of "5" in quotes reaches the caller as "\"5\"".
           return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        /// &lt;summary>
        /// Efetúa una operación de actualización a través de WebApi de una class Spartan_Traduction_Object_Type en la tabla Spartan_Traduction_Object_Type
        /// &lt;/summary>
        /// &lt;param name="id">Id clave de Spartan_Traduction_Object_Type&lt;/param>
        /// &lt;param name="Spartan_Traduction_Object_Type">Clase a actualizar&lt;/param>
        /// &lt;returns>Request a la operación web&lt;/returns>
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Spartan_Traduction_Object_Type.Spartan_Traduction_Object_Type emp , string user, string password)
           
        {
            WebClient Proxy = new WebClient();
            Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);

            Proxy.Headers[HttpRequestHeader.ContentType] = "application/json";

            string content = new JavaScriptSerializer().Serialize(emp);
            // The query id comes from emp.IdType, so the remote Put's check that id matches IdType
            // holds by construction.
            Uri uri = new Uri(this.baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.IdType.ToString() );
                string result = Proxy.UploadString(uri, "PUT", content);
                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        /// &lt;summary>
        /// Efetúa una operación de borrado a través de WebApi para el id de la clase Spartan_Traduction_Object_Type, en la tabla Spartan_Traduction_Object_Type
        /// &lt;/summary>
        /// &lt;param name="id">Id clave de Spartan_Traduction_Object_Type&lt;/param>
        /// &lt;returns>Request a la operación web&lt;/returns>
        public HttpResponseMessage DeleteTunnel(int id, string user, string password) 
        {
            Uri uri = new Uri(this.baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString());

            WebClient Proxy = new WebClient();
            Proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);

            Proxy.Headers[HttpRequestHeader.ContentType] = "application/json";

            // UploadString with an empty body sends the request with the DELETE verb.
            string result = Proxy.UploadString(uri, "DELETE", "");
            return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }   

        #endregion
    }
}
