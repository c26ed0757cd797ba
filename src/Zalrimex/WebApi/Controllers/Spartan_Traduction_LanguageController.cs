using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Zalrimex.Services.Spartan_Traduction_Language;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Traduction_Language;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;

namespace Zalrimex.WebApi.Controllers
{    
    /// <summary>
    /// API REST de Spartan Traduction Language.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Traduction_LanguageController : BaseApiController
    {
        private ISpartan_Traduction_LanguageService service;

        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor de ISpartan_Traduction_LanguageService.
        /// </summary>
        /// <param name="service">Servicio ISpartan_Traduction_LanguageService que accede a la capa de datos</param>

        public Spartan_Traduction_LanguageController(ISpartan_Traduction_LanguageService service)
        {
            this.service = service;

            // The indexer returns null for a missing key, so ToString throws and the controller
            // cannot be built without DBBaseURL. The value is joined to "api/..." with no
            // separator, so it must end with "/". A base ending "/app/" gives
            // ".../app/api/Spartan_Traduction_Language/GetAll".
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This is a static property, so every instance of this controller writes the same
            // value. The tunnel methods read it to build their target URLs.
            ApiControllerUrl = "api/Spartan_Traduction_Language";
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/Get/{id}
        /// </summary>
        /// <param name="id">Entero que identifica el registro a recuperar</param>
        /// <returns>Objeto Spartan_Traduction_Language</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Traduction_Language varSpartan_Traduction_Language = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/GetAll
        /// </summary>
        /// <returns>Lista de objetos Spartan_Traduction_Language</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Traduction_Language> ListaSpartan_Traduction_Language = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones: http://server/appName/api/Spartan_Traduction_Language/ListaSelAll/{startRowIndex}/{maximumRows}[?Where][&Order]
        /// </summary>
        /// <param name="startRowIndex">Indica la posición desde la cual el servicio seleccionará los siguientes [maximumRows] registros.</param>
        /// <param name="maximumRows">Indica el número máximo de filas que el método retornará</param>
        /// <param name="where">Operadores OData [?Where]</param>
        /// <param name="order">Operadores OData [&Order]</param>
        /// <returns>Spartan_Traduction_LanguagePagingModel</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {            
            Spartan_Traduction_LanguagePagingModel varSpartan_Traduction_LanguagePagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count that receives only the filter, not
            // startRowIndex, maximumRows or order, so it reflects all rows matching where. With 45
            // matches, startRowIndex 20 and maximumRows 10, the page holds 10 rows and RowCount is
            // 45.
            varSpartan_Traduction_LanguagePagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_LanguagePagingModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/GetAllComplete
        /// </summary>
        /// <returns>Lista de objetos Spartan_Traduction_Language</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Traduction_Language> ListaSpartan_Traduction_Language = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Get que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/GetAll[?Where][&Order]
        /// </summary>
        /// <param name="where">Operadores OData [?Where]</param>
        /// <param name="order">Operadores OData [&Order]</param>
        /// <returns>Lista de objetos Spartan_Traduction_Language</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload only when both where and order are present in the query.
            // Otherwise the parameterless GetAll answers.
            IList<Spartan_Traduction_Language> ListaSpartan_Traduction_Language = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, ListaSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Accion HTTP Post que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/Post        
        /// </summary>
        /// <param name="varSpartan_Traduction_Language">Objeto Spartan_Traduction_Language</param>
        /// <returns>Llave primaria del objeto Spartan_Traduction_Language creado o en caso de error -1</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_Traduction_Language varSpartan_Traduction_Language)
        {
            if (ModelState.IsValid)
            {
                string PkSpartan_Traduction_Language = "-1";
                try
                {
                    // Only ServiceException becomes a 500 carrying its message. Any other
                    // exception from Insert is not caught by this action.
                    PkSpartan_Traduction_Language = Convert.ToString(service.Insert(varSpartan_Traduction_Language));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every property's errors into one list of message strings for the 400
                // body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


        /// <summary>
        /// Accion HTTP Put que responde peticiones de ejemplo: http://server/appName/api/Spartan_Traduction_Language/Put        
        /// </summary>
        /// <param name="id">Valor de la llave primaria a actualizar</param>
        /// <param name="varSpartan_Traduction_Language">Objeto Spartan_Traduction_Language</param>
        /// <returns>Llave primaria del objeto Spartan_Traduction_Language actualizado o en caso de error -1</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Traduction_Language varSpartan_Traduction_Language)
        {
            // Put only proceeds when the route id equals the body's IdLanguage. A mismatch lands
            // in the 400 branch, but that list holds only model-state errors, so a valid body with
            // the wrong id can get 400 with no message.
            if (ModelState.IsValid && id == varSpartan_Traduction_Language.IdLanguage)
            {
                string PkSpartan_Traduction_Language = "-1";
                try
                {
                    PkSpartan_Traduction_Language = Convert.ToString(service.Update(varSpartan_Traduction_Language));                    
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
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
            string PkSpartan_Traduction_Language = "-1";
            try
            {
                // Only ServiceException is turned into a 500. Other exceptions from Delete are not
                // caught here.
                PkSpartan_Traduction_Language = Convert.ToString(service.Delete(id));                    
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, PkSpartan_Traduction_Language, Configuration.Formatters.JsonFormatter);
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
            // The tunnel methods carry no [Authorize]. They call the matching action under baseApi
            // with a header built from user and password, so access is decided by the called
            // endpoint.
            string url = baseApi + ApiControllerUrl + "/GetAll";

            WebClient client = new WebClient();
            // Assigning Headers replaces the whole collection, so anything set before this line is
            // lost. Headers such as Content-Type must be added after it.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException on a non-success status. A 401 or 500 from the
            // called action surfaces as an exception instead of being passed through.
            string respuesta = client.DownloadString(url);

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The body is parsed and then serialized again by the JSON formatter, so the caller
            // gets a re-encoded list rather than the downstream text. ListaSelAllTunnel passes the
            // text through instead.
            List<Spartan_Traduction_Language> empleados = jsSerialize.Deserialize<List<Spartan_Traduction_Language>>(respuesta);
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

            Spartan_Traduction_Language empleado = jsSerialize.Deserialize<Spartan_Traduction_Language>(respuesta);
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
        /// <returns>Objeto Spartan_Traduction_LanguagePagingModel</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            // Where and Order are appended only when non-empty. They are escaped so that = or &
            // inside a filter stays in one value, so "IdLanguage=3" becomes "IdLanguage%3D3". Web
            // API matches query names without regard to case, so they bind to where and order.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?" +
                "startRowIndex=" +
                startRowIndex.ToString()
                + "&maximumRows=" +
                maximumRows.ToString() +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)); ;

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding keeps non-ASCII text intact. The other tunnel GETs keep WebClient's
            // default encoding.
            client.Encoding = System.Text.Encoding.UTF8;

            string respuesta = client.DownloadString(url);

            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            // The downstream JSON is returned untouched as text/plain, so the paging model
            // including RowCount arrives exactly as produced. The caller must parse it.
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
        public HttpResponseMessage PostTunnel(Spartan_Traduction_Language emp, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Post";

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This header makes Web API choose its JSON formatter when binding the body in the
            // called Post.
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer jsSerialize = new System.Web.Script.Serialization.JavaScriptSerializer();
            string a = jsSerialize.Serialize(emp);

            // UploadString returns the raw response body, which is already a JSON string, and the
            // JSON formatter encodes it again. A new key 12 comes back from the called Post as
            // "12" with quotes and reaches the caller as "\"12\"".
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
        public HttpResponseMessage PutTunnel(Spartan_Traduction_Language emp, string user, string password)
        {
            // The URL id is taken from the body being sent, so the called Put's check that the
            // route id equals IdLanguage holds for calls made here.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.IdLanguage.ToString();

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

            // DELETE sends an empty body, and the id travels only in the query string.
            string respuesta = client.UploadString(new Uri(url), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
