using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Zalrimex.Services.Spartan_Traduction_Object;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Traduction_Object;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;

namespace Zalrimex.WebApi.Controllers
{    
    /// <summary>
    /// API REST de Spartan Traduction Object.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Traduction_ObjectController : BaseApiController
    {
        private ISpartan_Traduction_ObjectService service;

        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor de ISpartan_Traduction_ObjectService.
        /// </summary>
        /// <param name="service">Servicio ISpartan_Traduction_ObjectService que accede a la capa de datos</param>

        public Spartan_Traduction_ObjectController(ISpartan_Traduction_ObjectService service)
        {
            this.service = service;

            // A missing DBBaseURL key makes the indexer return null and ToString throw, so this
            // controller cannot be constructed without it. The value is joined to "api/..." with
            // nothing in between, so it must end in "/". A base ending "/app/" yields
            // ".../app/api/Spartan_Traduction_Object/GetAll".
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This is a static property, so every instance of this controller stores the same
            // value in it. The tunnel methods read it when building their target URLs.
            ApiControllerUrl = "api/Spartan_Traduction_Object";
        }
        
        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/Get/{id}
        /// </summary>
        /// <param name="id">Entero que identifica el registro a recuperar</param>
        /// <returns>Objeto Spartan_Traduction_Object</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Traduction_Object varSpartan_Traduction_Object = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/GetAll
        /// </summary>
        /// <returns>Lista de objetos Spartan_Traduction_Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Traduction_Object> ListaSpartan_Traduction_Object = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones: http://server/appName/api/Spartan_Traduction_Object/ListaSelAll/{startRowIndex}/{maximumRows}[?Where][&Order]
        /// </summary>
        /// <param name="startRowIndex">Indica la posición desde la cual el servicio seleccionará los siguientes [maximumRows] registros.</param>
        /// <param name="maximumRows">Indica el número máximo de filas que el método retornará</param>
        /// <param name="where">Operadores OData [?Where]</param>
        /// <param name="order">Operadores OData [&Order]</param>
        /// <returns>Spartan_Traduction_ObjectPagingModel</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {            
            Spartan_Traduction_ObjectPagingModel varSpartan_Traduction_ObjectPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count call gets only the filter, without startRowIndex, maximumRows or order.
            // RowCount therefore covers all rows matching where. With 45 matches, startRowIndex 20
            // and maximumRows 10, the page holds 10 rows and RowCount is 45.
            varSpartan_Traduction_ObjectPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_ObjectPagingModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/GetAllComplete
        /// </summary>
        /// <returns>Lista de objetos Spartan_Traduction_Object</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Traduction_Object> ListaSpartan_Traduction_Object = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/GetAll[?Where][&Order]
        /// </summary>
        /// <param name="where">Operadores OData [?Where]</param>
        /// <param name="order">Operadores OData [&Order]</param>
        /// <returns>Lista de objetos Spartan_Traduction_Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API selects this overload only when both where and order appear in the query.
            // Otherwise the parameterless GetAll answers.
            IList<Spartan_Traduction_Object> ListaSpartan_Traduction_Object = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Post que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/Post        
        /// </summary>
        /// <param name="varSpartan_Traduction_Object">Objeto Spartan_Traduction_Object</param>
        /// <returns>Llave primaria del objeto Spartan_Traduction_Object creado o en caso de error -1</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_Traduction_Object varSpartan_Traduction_Object)
        {
            if (ModelState.IsValid)
            {
                string PkSpartan_Traduction_Object = "-1";
                try
                {
                    // Only a ServiceException is turned into a 500 with its message. Any other
                    // exception from Insert is not caught by this action.
                    PkSpartan_Traduction_Object = Convert.ToString(service.Insert(varSpartan_Traduction_Object));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Every property's errors are flattened into one list of message strings for the
                // 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


        /// <summary>
        /// Accion HTTP Put que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Object/Put        
        /// </summary>
        /// <param name="id">Valor de la llave primaria a actualizar</param>
        /// <param name="varSpartan_Traduction_Object">Objeto Spartan_Traduction_Object</param>
        /// <returns>Llave primaria del objeto Spartan_Traduction_Object actualizado o en caso de error -1</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Traduction_Object varSpartan_Traduction_Object)
        {
            // Put only proceeds when the route id matches the body's IdObject. A mismatch goes to
            // the 400 branch, but that branch lists only model-state errors, so a valid body with
            // the wrong id can get 400 with no message.
            if (ModelState.IsValid && id == varSpartan_Traduction_Object.IdObject)
            {
                string PkSpartan_Traduction_Object = "-1";
                try
                {
                    PkSpartan_Traduction_Object = Convert.ToString(service.Update(varSpartan_Traduction_Object));                    
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string PkSpartan_Traduction_Object = "-1";
            try
            {
                // Only a ServiceException becomes a 500. Anything else thrown by Delete is not
                // caught here.
                PkSpartan_Traduction_Object = Convert.ToString(service.Delete(id));                    
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Object, Configuration.Formatters.JsonFormatter);
        }

        #region Tunel methods

        // Obtención de listados a través de Tunel.
        /// <summary>
        /// Obtiene el listado de todos los registros dependiendo de la llamada del método
        /// </summary>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>Listado resultante de la consulta</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The tunnel methods have no [Authorize]. They call the matching action under baseApi
            // with a header built from user and password, so the called endpoint decides access.
            string url = baseApi + ApiControllerUrl + "/GetAll";

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException when the called action answers with a non-success
            // status. A 401 or 500 from it surfaces here as an exception rather than as that
            // status.
            string respuesta = client.DownloadString(url);

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The list is parsed and then re-serialized by the JSON formatter, so the caller gets
            // a re-encoded copy. ListaSelAllTunnel passes the text through instead.
            List<Spartan_Traduction_Object> empleados = jsSerialize.Deserialize<List<Spartan_Traduction_Object>>(respuesta);
            return Request.CreateResponse(HttpStatusCode.OK, empleados, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene un registro dependiendo de la llamada del método
        /// </summary>
        /// <param name="id">Identificador del objeto a obtener</param>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>Objeto</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            string respuesta = client.DownloadString(url);

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();

            Spartan_Traduction_Object empleado = jsSerialize.Deserialize<Spartan_Traduction_Object>(respuesta);
            return Request.CreateResponse(HttpStatusCode.OK, empleado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene el listado paginado, ordenado y filtrado de todos los registros dependiendo de la llamada del método
        /// </summary>
        /// <param name="startRowIndex">Indice desde el cual el método retornará datos</param>
        /// <param name="maximumRows">Filas máximas que retornará el método</param>
        /// <param name="Where">Condición de filtrado</param>
        /// <param name="Order">Condición para ordenar</param>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>Objeto Spartan_Traduction_ObjectPagingModel</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            // Where and Order are added only when non-empty. They are escaped so that = or &
            // inside a filter stays part of one value, so "IdObject=3" becomes "IdObject%3D3". Web
            // API matches query names regardless of case, so they bind to where and order on
            // ListaSelAll.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?" +
                "startRowIndex=" +
                startRowIndex.ToString()
                + "&maximumRows=" +
                maximumRows.ToString() +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)); ;

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);            
            // Decoding as UTF-8 keeps non-ASCII text intact. The other tunnel GETs use WebClient's
            // default encoding.
            client.Encoding = System.Text.Encoding.UTF8;

            string respuesta = client.DownloadString(url);

            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            // The downstream JSON is returned unparsed as text/plain, so the paging model and its
            // RowCount reach the caller exactly as produced. The caller must parse it itself.
            result.Content = new StringContent(respuesta, System.Text.Encoding.UTF8, "text/plain");
            return result;
        }

        // Ejemplos de métodos POST, PUT y DELETE utilizando el tunel de comunicaciones

        /// <summary>
        /// Método Post que realiza el consumo de su homologo de servicio por medio del tunel de comunicaciones
        /// </summary>
        /// <param name="emp">Objeto a realizar insert</param>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>El identificador del objeto insertado</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Traduction_Object emp, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Post";

            WebClient client = new WebClient();
            // Assigning Headers swaps in a new collection and discards anything set earlier.
            // Content-Type has to be set on the line after this one, never before it.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This header tells Web API to pick its JSON formatter for the body sent to Post.
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();
            string a = jsSerialize.Serialize(emp);

            // UploadString returns the response body verbatim, and that body is already JSON. The
            // JSON formatter encodes it a second time: a key of 12 comes back from the called Post
            // as "12" with quotes and reaches the caller as "\"12\"".
            string respuesta = client.UploadString(new Uri(url), "POST", a);

            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método Put que realiza el consumo de su homologo de servicio por medio del tunel de comunicaciones, no necesita envio de parámetro id en la ruta porque esta dentro del objeto
        /// </summary>
        /// <param name="emp">Objeto a realizar update</param>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>El identificador del objeto actualizado</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Traduction_Object emp, string user, string password)
        {
            // The URL id is read from the body being sent, so the called Put's id check holds for
            // calls made here.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.IdObject.ToString();

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();

            string a = jsSerialize.Serialize(emp);
            string respuesta = client.UploadString(new Uri(url), "PUT", a);

            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método Delete que realiza el consumo de su homologo de servicio por medio del tunel de comunicaciones, este no necesita envio de contenido solo la ruta con el ID
        /// </summary>
        /// <param name="id">Identificador del objeto a Eliminar</param>
        /// <param name="user">Nombre de usuario que realiza el consumo del método</param>
        /// <param name="password">Contraseña del usuario que realiza el consumo del método</param>
        /// <returns>El identificador del objeto eliminado</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // The DELETE carries an empty body, and the id travels only in the query string.
            string respuesta = client.UploadString(new Uri(url), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
