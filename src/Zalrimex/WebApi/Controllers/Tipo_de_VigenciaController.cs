using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Configuration;

using Zalrimex.Services.Tipo_de_Vigencia;
using Zalrimex.Core.Classes.Tipo_de_Vigencia;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;

using System.Web.Script.Serialization;
using System.Net.Http.Headers;
using System.Collections;
using Zalrimex.Core.Classes;


using oAuth.WebAPI.Consumer;
using System.Text;
using System.Data;
using oAuth.WebApi.Providers;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Clase encargada de manipular los metodos y atributos de la clase Tipo_de_Vigencia
    /// </summary>
    public class Tipo_de_VigenciaController : BaseApiController
    {
        #region Constructor
        /// <summary>
        /// Clase encargada de manipular la clase Tipo_de_VigenciaService
        /// </summary>
        ITipo_de_VigenciaService service;

        /// <summary>
        /// Clase encargada de manipular la clase Spartan_Bitacora_SQLService
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// URL del servicio de Tipo_de_VigenciaController
        /// </summary>
        public string baseApi;

        /// <summary>
        /// It is static, so one value is shared by every instance, and the tunnel methods build
        /// their URLs from it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Identificador del objeto para la bitácora
        /// </summary>
        private static int object_id = 44690;

        /// <summary>
        /// Constructor de la clase Tipo_de_VigenciaController
        /// </summary>
        public Tipo_de_VigenciaController(ITipo_de_VigenciaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, so a missing DBBaseURL makes
            // ToString() throw and the controller cannot be built. The value must end with '/'
            // because the tunnel URLs append "api/Tipo_de_Vigencia" directly, giving
            // <base>api/Tipo_de_Vigencia/GetAll.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This property is static and is set again on every construction, so all instances and
            // requests share one value.
            ApiControllerUrl = "api/Tipo_de_Vigencia";
        }


        #endregion

        //Get Clave="Id"
        /// <summary>
        /// Obtener objecto de tipo Tipo_de_Vigencia 
        /// </summary>
        /// <param name="id">Parámetro de tipo int que es utilizado para el filtrado de la tabla Tipo_de_Vigencia</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Tipo_de_Vigencia varTipo_de_Vigencia = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Vigencia, Configuration.Formatters.JsonFormatter);

        }

        //GetAll
        /// <summary>
        /// Obtener lista de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // The false flag is passed through to the service unchanged.
            IList<Tipo_de_Vigencia> items = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        //PagingModelReturn
        /// <summary>
        /// Obtener lista de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <param name="where">Parámetro de tipo string que retorna el listado de datos filtrados desde la página web</param>
        /// <param name="order">Parámetro de tipo string que retorna el listado de datos según el criterio de ordenamiento seleccionado</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            Tipo_de_VigenciaPagingModel retPageModel;
            retPageModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same filter without paging, so RowCount is the total number of
            // matching rows, not the size of this page.
            retPageModel.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, retPageModel, Configuration.Formatters.JsonFormatter);
        }

        //GetAllComplete
        /// <summary>
        /// Obtener lista de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Vigencia> items = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        //GetAll With Parameters
        /// <summary>
        /// Obtener lista de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <param name="where">Parámetro de tipo string que retorna el listado de datos filtrados desde la página web</param>
        /// <param name="order">Parámetro de tipo string que retorna el listado de datos según el criterio de ordenamiento seleccionado</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are passed through to the service unchanged.
            IList<Tipo_de_Vigencia> items = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        //Post
        /// <summary>
        /// Metodo Insert de la clase Tipo_de_VigenciaController
        /// </summary>
        /// <param name="varTipo_de_Vigencia">Parámetro entity de tipo Tipo_de_Vigencia a insertar o actualizar</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Vigencia varTipo_de_Vigencia)
        {
            if (ModelState.IsValid)
            {
                var retval = "-1";
                try
                {
                    retval = Convert.ToString(this.service.Insert(varTipo_de_Vigencia));
                    // The service result is turned into a string and then back into an int to use
                    // as the log key. A non-numeric result makes Convert.ToInt32 throw
                    // FormatException, and the catch below does not handle that.
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            Convert.ToInt32(retval),
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsTipo_de_Vigencia",
                                                            new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                            true,
                                                            null
                                                        );
                    // This log write is inside the try, so a ServiceException raised by it is
                    // caught below and logged as a failed insert, even though the insert itself
                    // ran.
                    serviceBitacora.Insert(objBitacora);
                }
                catch (ServiceException ex)
                {
                    // Key 0 is logged because no row key exists when the insert fails.
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            0,
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsTipo_de_Vigencia",
                                                            new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                            false,
                                                            ex.Message
                                                        );
                    serviceBitacora.Insert(objBitacora);
                    // Only ServiceException is caught here. Any other exception propagates without
                    // a log entry.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
            }

            // Binding failures can carry an Exception with an empty ErrorMessage, so the exception
            // message is used instead to keep every error readable.
            var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors, (m, err) =>
                string.IsNullOrEmpty(err.ErrorMessage) ? err.Exception.Message : err.ErrorMessage).ToList();

            // A model that fails validation is still logged as a failed insert, with key 0 and the
            // errors joined by commas.
            Spartan_Bitacora_SQL objBitacora1 = BitacoraHelper.GetBitacora(
                                                            Request,
                                                            object_id,
                                                            0,
                                                            BitacoraHelper.TypeSql.INSERT,
                                                            "sp_InsTipo_de_Vigencia",
                                                            new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                            false,
                                                            string.Join(",", errors.ToArray())
                                                        );
            serviceBitacora.Insert(objBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        //Put
        /// <summary>
        /// Metodo Update de la clase Tipo_de_VigenciaController
        /// </summary>
        /// <param name="varTipo_de_Vigencia">Entity de Tipo_de_Vigencia a insertar o actualizar </param>
        /// <param name="id">Parámetro de filtro para actualizar un Tipo_de_Vigencia</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Vigencia varTipo_de_Vigencia)
        {
            // The route id must equal the Clave in the body. When they differ but the model is
            // valid, ModelState has no errors, so the response is a 400 with an empty list and the
            // log message is an empty string.
            if (ModelState.IsValid && id == varTipo_de_Vigencia.Clave)
            {
                var retval = "-1";
                try
                {
                    retval = Convert.ToString(this.service.Update(varTipo_de_Vigencia));
                    // The log key is the route id, which equals Clave at this point.
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                           Request,
                                                           object_id,
                                                           id,
                                                           BitacoraHelper.TypeSql.UPDATE,
                                                           "sp_UpdTipo_de_Vigencia",
                                                           new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                           true,
                                                           null
                                                       );
                    serviceBitacora.Insert(objBitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                           Request,
                                                           object_id,
                                                           id,
                                                           BitacoraHelper.TypeSql.UPDATE,
                                                           "sp_UpdTipo_de_Vigencia",
                                                           new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                           false,
                                                           ex.Message
                                                       );
                    serviceBitacora.Insert(objBitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
            }

            // The same error collection as in Post, and it can be empty when the only failure was
            // the id mismatch.
            var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors, (m, err) =>
                string.IsNullOrEmpty(err.ErrorMessage) ? err.Exception.Message : err.ErrorMessage).ToList();

            // The failed update is logged under the route id, not the body's Clave.
            Spartan_Bitacora_SQL objBitacora1 = BitacoraHelper.GetBitacora(
                                                          Request,
                                                          object_id,
                                                          id,
                                                          BitacoraHelper.TypeSql.UPDATE,
                                                          "sp_UpdTipo_de_Vigencia",
                                                          new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                          false,
                                                          string.Join(",", errors.ToArray())
                                                      );
            serviceBitacora.Insert(objBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var retval = "-1";
            try
            {
                // There is no validation before the delete. The service result is returned as a
                // string.
                retval = Convert.ToString(this.service.Delete(id));
                // The logged payload is just the serialized id, so id 7 is logged as the text 7.
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       id,
                                                       BitacoraHelper.TypeSql.DELETE,
                                                       "sp_DelTipo_de_Vigencia",
                                                       new JavaScriptSerializer().Serialize(id),
                                                       true,
                                                       null
                                                   );
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       id,
                                                       BitacoraHelper.TypeSql.DELETE,
                                                       "sp_DelTipo_de_Vigencia",
                                                       new JavaScriptSerializer().Serialize(id),
                                                       false,
                                                       ex.Message
                                                   );
                serviceBitacora.Insert(objBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        //Put Datos Generales
        /// <summary>
        /// Metodo Update datos Generales de la clase Tipo_de_VigenciaController
        /// </summary>
        /// <param name="varTipo_de_Vigencia_Datos_Generales">Parámetro de tipo Tipo_de_Vigencia que actualiza unicamente las columnas datos generales de la tabla Tipo_de_Vigencia</param>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Vigencia varTipo_de_Vigencia_Datos_Generales)
        {
            var retval = "-1";
            try
            {
                // Unlike Put, there is no ModelState check and no id comparison. The log key is
                // the Clave from the body, and the log uses the same procedure name as the full
                // update.
                retval = Convert.ToString(this.service.Update_Datos_Generales(varTipo_de_Vigencia_Datos_Generales));
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       varTipo_de_Vigencia_Datos_Generales.Clave,
                                                       BitacoraHelper.TypeSql.UPDATE,
                                                       "sp_UpdTipo_de_Vigencia",
                                                       new JavaScriptSerializer().Serialize(varTipo_de_Vigencia_Datos_Generales),
                                                       true,
                                                       null
                                                   );
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       varTipo_de_Vigencia_Datos_Generales.Clave,
                                                       BitacoraHelper.TypeSql.UPDATE,
                                                       "sp_UpdTipo_de_Vigencia",
                                                       new JavaScriptSerializer().Serialize(varTipo_de_Vigencia_Datos_Generales),
                                                       false,
                                                       ex.Message
                                                   );
                serviceBitacora.Insert(objBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        //Get Datos Generales By Id
        /// <summary>
        /// Método que recupera los datos generales de un Tipo_de_Vigencia
        /// </summary>
        /// <returns>Respuesta a la peticion GET</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The filter selects by key, so at most one row is expected. The page arguments ask
            // for a single row starting at index 1, and RowCount is not filled here.
            Tipo_de_VigenciaPagingModel pagingModel = this.service.ListaSelAll(1, 1, "Tipo_de_Vigencia.Clave='" + id.ToString() + "'", "");
            // First() throws InvalidOperationException when no row matches the key, so an unknown
            // id ends the request with an exception instead of a response.
            Tipo_de_Vigencia retVal = pagingModel.Tipo_de_Vigencias.First();
            // Only Clave and Vigencia are copied into a fresh object, so any other property goes
            // out with its default value.
            Tipo_de_Vigencia varTipo_de_Vigencia_datos_generales = new Tipo_de_Vigencia();
            varTipo_de_Vigencia_datos_generales.Clave = retVal.Clave;
		varTipo_de_Vigencia_datos_generales.Vigencia = retVal.Vigencia;
		
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Vigencia_datos_generales, Configuration.Formatters.JsonFormatter);
        }

        //Genera el siguiente ID
        /// <summary>
        /// Metodo generador de ID
        /// </summary>
        /// <returns>Mensaje de respuesta</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_VigenciaGenerateID()
        {
            // Inserts an object with only default values to obtain a new key. Every call adds a
            // row, and the new key is returned as a string.
            Tipo_de_Vigencia varTipo_de_Vigencia = new Tipo_de_Vigencia();
            var retval = "-1";
            try
            {
                retval = Convert.ToString(this.service.Insert(varTipo_de_Vigencia));
                // The log key comes from the new key returned by Insert, converted back to an int.
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       Convert.ToInt32(retval),
                                                       BitacoraHelper.TypeSql.INSERT,
                                                       "sp_Tipo_de_VigenciaGenerateID",
                                                       new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                       true,
                                                       null
                                                   );
                serviceBitacora.Insert(objBitacora);
            }
            catch (ServiceException ex)
            {
                // Key 0 is logged because no key was created.
                Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(
                                                       Request,
                                                       object_id,
                                                       0,
                                                       BitacoraHelper.TypeSql.INSERT,
                                                       "sp_Tipo_de_VigenciaGenerateID",
                                                       new JavaScriptSerializer().Serialize(varTipo_de_Vigencia),
                                                       false,
                                                       ex.Message
                                                   );
                serviceBitacora.Insert(objBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        //Mètodos de Túnel
        #region Tunnel Methods

        /// <summary>
        /// Metodo Túnel para obtener la lista de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Retorna la lista de objectos de tipo Tipo_de_Vigencia</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Forwards the call to this API at baseApi, using headers that TokenManager builds
            // from the given credentials. DownloadString throws WebException on a non-success
            // status, and that exception propagates.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            string response = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is deserialized into a list and then serialized again by the
            // JSON formatter.
            var Tipo_de_Vigencias = new JavaScriptSerializer().Deserialize<List<Tipo_de_Vigencia>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Vigencias, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo Túnel para obtener un objecto de tipo Tipo_de_Vigencia
        /// </summary>
        /// <param name="id">Parámetro de tipo int para recuperar el id que se requiere obtener</param>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Retorna la lista de objectos de tipo Tipo_de_Vigencia</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id travels in the query string of the Get action.
            string response = wc.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id);
            var Tipo_de_Vigencias = new JavaScriptSerializer().Deserialize<Tipo_de_Vigencia>(response);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Vigencias, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo Túnel para obtener la lista paginada de objectos de tipo Tipo_de_Vigencia
        /// </summary>
        /// <param name="startRowIndex">Parámetro de tipo int para indexar la tibla Tipo_de_Vigencia</param>
        /// <param name="maximumRows">Parámetro de tipo int que retorna el número de filas a desplegar</param>
        /// <param name="Where">Parámetro de tipo string que retorna el listado de datos filtrados desde la página web</param>
        /// <param name="Order">Parámetro de tipo string que retorna el listado de datos según el criterio de ordenamiento seleccionado</param>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Retorna la lista paginada de objectos de tipo Tipo_de_Vigencia</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set here so that non-ASCII text in the paged result decodes correctly. The
            // other tunnel calls keep WebClient's default encoding.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped with Uri.EscapeDataString, so "Clave=1" is sent as
            // "Clave%3D1". Empty values are left out so the target's "" defaults apply.
            String paramUrl = baseApi + ApiControllerUrl + "/ListaSelAll" +
                    "?startRowIndex=" + startRowIndex.ToString() +
                    "&maximumRows=" + maximumRows.ToString() +
                    (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) +
                    (string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order)));
            var response = wc.DownloadString(paramUrl);
            // The downstream JSON text is passed through without being deserialized, and it is
            // labelled text/plain rather than application/json.
            var httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };
            return httpResponseMessage;
        }

        /// <summary>
        /// Metodo para insertar un objeto Tipo_de_Vigencia via túnel
        /// </summary>
        /// <param name="emp">Parámetro de tipo Tipo_de_Vigencia</param>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Método que retorna la respuesta del post</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Vigencia emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // This is set after Headers is assigned, because assigning Headers replaces the whole
            // collection and would drop it.
            wc.Headers["Content-Type"] = "application/json";

            var response = new JavaScriptSerializer().Serialize(emp);
            string ret = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", response);
            // ret is the raw text returned by Post, which is already a JSON string. Serializing it
            // again quotes it a second time, so a key of 5 arrives as "\"5\"".
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para actualizar un objeto Tipo_de_Vigencia via túnel
        /// </summary>
        /// <param name="emp">Parámetro de tipo Tipo_de_Vigencia</param>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Método que retorna la respuesta del put</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Vigencia emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            var response = new JavaScriptSerializer().Serialize(emp);
            // The query Id comes from emp.Clave, so it always matches the body's Clave and passes
            // the id check in Put.
            string ret = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Clave.ToString()), "PUT", response);
            // As in PostTunnel, the raw response text is serialized again as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para borrar un objeto Tipo_de_Vigencia via túnel
        /// </summary>
        /// <param name="id">Parámetro de tipo string que recupera el id a borrar</param>
        /// <param name="user">Parámetro de tipo string para recuperar el usuario para el header de autentificación</param>
        /// <param name="password">Parámetro de tipo string para recuperar el password para el header de autentificación</param>
        /// <returns>Método que retorna la respuesta del delete</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // DELETE is sent with an empty body, because Delete reads the id from the query
            // string.
            string response = wc.UploadString(
                                new Uri(
                                    baseApi + ApiControllerUrl + "/Delete" +
                                    "?id=" + id.ToString()
                                ),
                                "DELETE", ""
                            );
            // As in PostTunnel, the raw response text is serialized again as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion. Tunnel Methods
    }

}
