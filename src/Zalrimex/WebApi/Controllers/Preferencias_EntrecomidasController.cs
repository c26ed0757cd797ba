using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Modelo = Zalrimex.Core.Classes.Preferencias_Entrecomidas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Clase básica de consultas, inserciones, modificaciones y eliminaciones a la entidad Preferencias_Entrecomidas
    /// </summary>
    /// <remarks>La siguiente plantilla de API implementa las opciones básicas de Agregar, Modificar, Eliminar y Consultar
    /// utilizando algunas de las caracteristicas de ZALRIMEX 2.0, bastaria con añadir la referencia de la entidad a consultar
    /// y reemplazar el namespace "Default" del proyecto en la parte de arriba, actualmente "Zalrimex.Core.Classes.Preferencias_Entrecomidas".</remarks>

    public class Preferencias_EntrecomidasController : BaseApiController
    {
        #region Atributos

        private Zalrimex.Services.Preferencias_Entrecomidas.IPreferencias_EntrecomidasService service;
        /// <summary>
        /// Every write action records both its successes and its failures through this service.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;

        #endregion

        #region Constructor

        ///<sumary>Crea una nueva instancia del controlador y llena los atributos</sumary>
        public Preferencias_EntrecomidasController(Zalrimex.Services.Preferencias_Entrecomidas.IPreferencias_EntrecomidasService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString() on a missing DBBaseURL key throws NullReferenceException, so the
            // controller cannot be built without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // ApiControllerUrl is static, so this assignment sets the value shared by every
            // instance. The tunnel methods read it to build their URLs.
            ApiControllerUrl = "api/Preferencias_Entrecomidas";
        }

        #endregion

        #region Recuperacion de Datos

        /// <summary>
        /// Obtiene la información de la entidad con la clave dada
        /// </summary>
        /// <remarks>Ingresar la clave retornará la entidad con la clave dada.</remarks>
        /// <param name="id">Clave de la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve el estado 200 junto con la entidad Preferencias_Entrecomidas seleccionada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        
        /// <response code="403">Acceso prohibido</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // There is no not-found branch. Whatever GetByKey returns is sent with status 200.
            Modelo.Preferencias_Entrecomidas entidad = service.GetByKey(id, false);

            // The JSON formatter is passed explicitly, so the response is JSON whatever the Accept
            // header asks for.
            return Request.CreateResponse(HttpStatusCode.OK, entidad, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene todos los registros de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Regresará una lista con todos los registros de la entidad Preferencias_Entrecomidas</remarks>
        /// <returns>Devuelve estado 200 junto con la lista de entidades de la entidad Preferencias_Entrecomidas</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Modelo.Preferencias_Entrecomidas> entidad = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, entidad, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Realiza una consulta de la entidad Preferencias_Entrecomidas con paginación
        /// </summary>
        /// <remarks>Regresará al usuario una lista de entidades de la entidad Preferencias_Entrecomidas, además indicará el número total de registros en la propiedad "RowCount" y un estado booleano que indica si la
        /// consulta devolvió algún resultado en la propiedad "Respuesta"</remarks> 
        /// <param name="startRowIndex">número del registro en el que debe comenzar la página</param>
        /// <param name="maximumRows">Máximo de registros que mostrará la página</param>
        /// <param name="where">Condición que aplicará a la consulta para filtrado de datos, si no se envía o se envía vació, no se aplicará alguna condición.</param>
        /// <param name="order">Ordenamiento de la lista, si no se envía o se envía vació, la entidad se ordenará ascendentemente en relación a su primer campo</param>
        /// <returns>Devuelve estado 200 junto con la lista de entidades, el total de registros y la respuesta si se devolvió algún resultado</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // startRowIndex, maximumRows, where and order are handed to the service as received.
            Modelo.Preferencias_EntrecomidasPagingModel list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count with the same filter. It covers every matching
            // row, not just the rows of this page.
            list.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene todos los registros de la entidad Preferencias_Entrecomidas con descripción del tipo de dato
        /// </summary>
        /// <remarks>Regresará una lista donde cada entidad contará con su descripción, por ejemplo, en la entidad "Género" con el campo clave 0, se mostrará también un atributo llamado "Descripción" y contendrá "Masculino"</remarks>
        /// <returns>Devuelve estado 200 junto con la lista de entidades, mostrando para cada una su descripción</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Modelo.Preferencias_Entrecomidas> list = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene todos los registros de la entidad Preferencias_Entrecomidas de acuerdo a las condiones Where y Order by
        /// </summary>
        /// <remarks>Regresará una lista con todos los registros de la entidad Preferencias_Entrecomidas, siempre y cuando se respeten las condiciones</remarks>
        /// <param name="where">Condición que aplicará a la consulta para filtrado de datos, si no se envía o se envía vació, no se aplicará alguna condición.</param>
        /// <param name="order">Ordenamiento de la lista, si no se envía o se envía vació, la entidad se ordenará ascendentemente en relación a su primer campo</param>
        /// <returns>Devuelve estado 200 junto con la lista de entidades de la entidad Preferencias_Entrecomidas</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Modelo.Preferencias_Entrecomidas> entidad = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, entidad, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Insert

        /// <summary>
        /// Insertar un registro de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Insertará un registro en la entidad Preferencias_Entrecomidas y devolverá el identificador único asignado en la base de datos</remarks>
        /// <param name="varPreferencias_Entrecomidas">Objeto que define la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve estado 200 junto con la entidad insertada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage Post(Modelo.Preferencias_Entrecomidas varPreferencias_Entrecomidas)
        {
            if (ModelState.IsValid)
            {
                string response = "-1";

                try
                {
                    // Only ServiceException is caught. Any other exception, including a
                    // FormatException when the key cannot be read as an Int32 for the log entry,
                    // escapes without any log entry.
                    response = Convert.ToString(service.Insert(varPreferencias_Entrecomidas));

                    //Creación de bitacora de transacción
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), true, null);
                    // This log write sits inside the try. A ServiceException thrown by the log
                    // write itself is handled by the catch below, which records a failed entry and
                    // answers 500 even though the insert has already run.
                    serviceBitacora.Insert(bitacora);
                    //Fin
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException error)
                {
                    //Creación de bitacora de transacción
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), false, error.Message);
                    // No key exists after a failed insert, so the failure entry is logged with
                    // record id 0.
                    serviceBitacora.Insert(bitacora);
                    //Fin

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); // Significa que todo salió bien
            }
            else
            {
                //Obtiene la lista de errores del ModelState y los concatena con AddRange,
                //para luego mostrar el mensaje
                List<string> errorList = new List<String>();
                // When ErrorMessage is empty, the error must carry an Exception, because its
                // Message is read. An error with neither one would throw at this point.
                errorList.AddRange(
                        (from m in ModelState
                         from err in m.Value.Errors
                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList());

                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), false, String.Join(",", errorList.ToArray()));
                // Validation failures are logged too, with the messages joined by commas, so
                // errors "A" and "B" are stored as "A,B". The client receives them as a list.
                serviceBitacora.Insert(bitacora);
                //Fin

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Actualizar un registro de la entidad Preferencias_Entrecomidas con el ID dado
        /// </summary>
        /// <remarks>Actualizará un registro de la entidad Preferencias_Entrecomidas y devolverá el identificador único correspondiente después de la actualización</remarks>
        /// <param name="id">ID de la entidad que quieres actualizar</param>
        /// <param name="varPreferencias_Entrecomidas">Objeto que define la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_Entrecomidas actualizada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Modelo.Preferencias_Entrecomidas varPreferencias_Entrecomidas)
        {
            // The route id must equal the key in the body. When the model is valid but the two
            // differ, the else branch answers 400 with an empty error list, because ModelState
            // holds no errors in that case.
            if (ModelState.IsValid && id == varPreferencias_Entrecomidas.Clave)
            {
                string response = "-1";

                try
                {
                    // The service result is returned as text on success.
                    response = Convert.ToString(service.Update(varPreferencias_Entrecomidas));

                    //Creación de bitacora de transacción
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), true, null);
                    serviceBitacora.Insert(bitacora);
                    //Fin
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException error)
                {
                    //Creación de bitacora de transacción
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), false, error.Message);
                    serviceBitacora.Insert(bitacora);
                    //Fin

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); // Significa que todo salió bien
            }
            else
            {
                //Obtiene la lista de errores del ModelState y los concatena con AddRange,
                //para luego mostrar el mensaje
                List<string> errorList = new List<String>();
                errorList.AddRange(
                        (from m in ModelState
                         from err in m.Value.Errors
                         select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList());

                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Entrecomidas",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);
                //Fin

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string response = "-1";

            try
            {
                // Delete has no ModelState check. The service result is returned as text.
                response = Convert.ToString(service.Delete(id));

                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Entrecomidas",
                    new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
                //Fin
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException error)
            {
                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Entrecomidas",
                    new JavaScriptSerializer().Serialize(id), false, error.Message);
                serviceBitacora.Insert(bitacora);
                //Fin

                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); // Significa que todo salió bien
        }

        /// <summary>
        /// Actualizar solo los datos generales de un registro de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Actualizará solo los campos que pertenezcan a los datos generales de un registro de la entidad Preferencias_Entrecomidas y devolverá el identificador único correspondiente después de la actualización</remarks>
        /// <param name="varPreferencias_Entrecomidas_Datos_Generales">Objeto que define la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_Entrecomidas actualizada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Modelo.Preferencias_Entrecomidas varPreferencias_Entrecomidas_Datos_Generales)
        {
            // This action has no ModelState check and does not compare the key with a route id.
            // The key logged is whatever Clave the body carries.
            string response = "-1";

            try
            {
                // Only the general-data fields are meant to be written here. Which fields those
                // are is decided by the service.
                response = Convert.ToString(service.Update_Datos_Generales(varPreferencias_Entrecomidas_Datos_Generales));

                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Entrecomidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Entrecomidas",
                    new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas_Datos_Generales), true, null);
                // Full updates and general-data updates are both logged under the same procedure
                // name, so their bitacora entries look alike.
                serviceBitacora.Insert(bitacora);
                //Fin
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException error)
            {
                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Entrecomidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Entrecomidas",
                    new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas_Datos_Generales), false, error.Message);
                serviceBitacora.Insert(bitacora);
                //Fin

                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter); // Significa que todo salió bien
        }

        #endregion

        #region Datos Generales
        /// <summary>
        /// Obtiene los datos generales de un registro de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Regresará los datos generales de un registro de la entidad Preferencias_Entrecomidas</remarks>
        /// <returns>Devuelve estado 200 junto con la entidad con datos generales de la entidad Preferencias_Entrecomidas</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //Hace una consulta a la entidad
            Modelo.Preferencias_Entrecomidas entidad = service.ListaSelAll(1, 1, "Preferencias_Entrecomidas.Clave='" + id.ToString() + "'", "").Preferencias_Entrecomidass.First();
            // The query above asks for page 1 with one row, filtered on the key written as a
            // quoted literal, so id 12 gives "Preferencias_Entrecomidas.Clave='12'". When no row
            // matches, First() throws InvalidOperationException, so a missing key never reaches
            // the 200 response.
            Modelo.Preferencias_Entrecomidas entidad_datos_generales = new Modelo.Preferencias_Entrecomidas();

            //Asigna solo los datos generales de la entidad, siempre tomando en cuenta la descripción de los campos a Mostrar		
            entidad_datos_generales.Clave=entidad.Clave;
// Only Clave and Descripcion are copied. Every other property keeps the default of a newly
// constructed instance.
entidad_datos_generales.Descripcion=entidad.Descripcion;


            return Request.CreateResponse(HttpStatusCode.OK, entidad_datos_generales, Configuration.Formatters.JsonFormatter); // Significa que todo salió bien
        }

        #region Generate
        /// <summary>
        /// Genera un ID para un registro de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Inserta un registro vacio de la entidad Preferencias_Entrecomidas y devolverá el identificador único correspondiente</remarks>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_Entrecomidas generada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Preferencias_EntrecomidasGenerateID()
        {
            // Each call inserts a new empty entity to reserve a key. Calling this GET twice
            // creates two rows.
            Modelo.Preferencias_Entrecomidas varPreferencias_Entrecomidas = new Modelo.Preferencias_Entrecomidas();
            string response = "-1";

            try
            {
                // The same service.Insert used by Post runs here. Only the procedure name written
                // to the log differs.
                response = Convert.ToString(service.Insert(varPreferencias_Entrecomidas));

                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_EntrecomidasGenerateID",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), true, null);
                serviceBitacora.Insert(bitacora);
                //Fin
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException error)
            {
                //Creación de bitacora de transacción
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_EntrecomidasGenerateID",
                        new JavaScriptSerializer().Serialize(varPreferencias_Entrecomidas), false, error.Message);
                serviceBitacora.Insert(bitacora);
                //Fin

                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #endregion

        #region Tunnel
        /// <summary>
        /// Obtiene todos los registros de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <returns>Devuelve estado 200 junto con la lista de entidades de la entidad Preferencias_Entrecomidas</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Tunnel methods carry no [Authorize]. TokenManager turns the caller's user and
            // password into the header for the inner call, whose target does carry [Authorize].
            // The URL is built by plain concatenation, so DBBaseURL has to end with a slash or the
            // path segments run together.
            string url = baseApi + ApiControllerUrl + "/GetAll";

            string response;

            using (WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // DownloadString throws WebException when the inner call answers with an error
                // status. Nothing here catches it.
                response = client.DownloadString(url);
            }

            List<Modelo.Preferencias_Entrecomidas> list;
            // The body is parsed into model objects and serialized again. The client receives the
            // JSON formatter's output rather than the inner response text.
            list = new JavaScriptSerializer().Deserialize<List<Modelo.Preferencias_Entrecomidas>>(response);


            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene la información de la entidad con la id Ingresado
        /// </summary>
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <param name="id">ID de la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve el estado 200 junto con la entidad Preferencias_Entrecomidas seleccionada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto o no existen datos</response>
        /// <response code="500">Error interno servidor</response>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();

            string response;

            using (WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Same error behaviour as GetAllTunnel: a non-success status from the inner call
                // throws WebException.
                response = client.DownloadString(url);
            }

            Modelo.Preferencias_Entrecomidas item;
            // The single entity is parsed and serialized again before it is returned.
            item = new JavaScriptSerializer().Deserialize<Modelo.Preferencias_Entrecomidas>(response);


            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene cierto número de registros, a partir de un registro seleccionado, de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Regresará al usuario una lista de entidades de la entidad Preferencias_Entrecomidas, además indicará el número total de registros en la propiedad "RowCount" y un estado booleano que indica si la
        /// consulta devolvió algún resultado en la propiedad "Respuesta"</remarks> 
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <param name="startRowIndex">número del registro en el que debe comenzar la página</param>
        /// <param name="maximumRows">Máximo de registros que mostrará la página</param>
        /// <param name="Where">Condición que aplicará a la consulta para filtrado de datos, si no se envía o se envía vació, no se aplicará alguna condición.</param>
        /// <param name="Order">Ordenamiento de la lista, si no se envía o se envía vació, la entidad se ordenará ascendentemente en relación a su primer campo</param>
        /// <returns>Devuelve estado 200 junto con la lista de entidades de la entidad Preferencias_Entrecomidas, mostrandola en una página específica</returns>
        /// <response code="200">Éxito</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="412">Datos incompletos</response>
        /// <response code="400">Datos incorrectos</response>
        /// <response code="404">No hay datos</response>
        /// <response code="500">Error interno servidor</response>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are appended only when they are non-empty, and they are escaped.
            // With startRowIndex 0, maximumRows 10 and Where "Clave=5", the query ends
            // "?startRowIndex=0&maximumRows=10&Where=Clave%3D5".
            string url = baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                                                        (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            string response = "";
            // Setting UTF8 makes DownloadString decode the inner body as UTF-8.
            using (WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                response = client.DownloadString(url);
            }
            // Unlike the other tunnels, the inner body is passed through as text/plain without
            // being parsed.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Insertar un registro de la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Insertará un registro en la entidad Preferencias_Entrecomidas y devolverá el identificador único asignado en la base de datos</remarks>
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <param name="emp">Objeto de la entidad Preferencias_Entrecomidas que se quiere insertar</param>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_Entrecomidas generada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Modelo.Preferencias_Entrecomidas emp, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Post";

            string response;

            using (WebClient client = new WebClient())
            {
                // Assigning Headers replaces the whole collection with the authentication header.
                // That is why Content-Type is added after this line and not before.
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                client.Headers["Content-Type"] = "application/json";

                // The entity is serialized by JavaScriptSerializer before sending. The inner Post
                // binds it again from this JSON.
                var item = new JavaScriptSerializer().Serialize(emp);

                var result = client.UploadString(new Uri(url), "POST", item);

                response = result;
            }

            // The inner Post answers with its key already encoded as a JSON string, and that text
            // is encoded again here. A key 15 reaches this method as the text "15" with its
            // quotes, and the client then receives it quoted once more with the inner quotes
            // escaped.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualizar un registro de la entidad Preferencias_Entrecomidas con el ID dado
        /// </summary>
        /// <remarks>Actualizará un registro de la entidad Preferencias_Entrecomidas y devolverá el identificador único correspondiente después de la actualización</remarks>
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <param name="emp">Objeto de la entidad Preferencias_Entrecomidas que se quiere actualizar</param>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_Entrecomidas actualizada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="400">Errores de validación</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto</response>
        /// <response code="500">Error interno servidor</response>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Modelo.Preferencias_Entrecomidas emp, string user, string password)
        {
            // The query id is taken from the body's own Clave, so the inner Put always receives a
            // matching id and key pair.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString();

            string response;

            using (WebClient client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // Set after the Headers assignment for the same reason as in PostTunnel.
                client.Headers["Content-Type"] = "application/json";

                var item = new JavaScriptSerializer().Serialize(emp);

                var result = client.UploadString(new Uri(url), "PUT", item);
                response = result;
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza el estado de un registro como borrado en la entidad Preferencias_Entrecomidas
        /// </summary>
        /// <remarks>Actualizará el estado de un registro en la entidad Préferencias_Entrecomidas a borrado y devolverá el identificador único asignado en la base de datos</remarks>
        /// <param name="user">Usuario con el que se logeará al consumidor</param>
        /// <param name="password">Contraseña del usuario del consumidor</param>
        /// <param name="id">ID de la entidad Preferencias_Entrecomidas</param>
        /// <returns>Devuelve estado 200 junto con el ID de la entidad Preferencias_EntrecomidasActualizada</returns>
        /// <response code="200">Éxito</response>
        /// <response code="400">Datos incorrectos</response>
        /// <response code="401">Acceso no autorizado</response>
        /// <response code="403">Acceso prohibido</response>
        /// <response code="404">Datos con formato incorrecto o no existe</response>
        /// <response code="500">Error interno servidor</response>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();

            string response;

            using (WebClient client = new WebClient())
            {
                client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                client.Headers["Content-Type"] = "application/json";

                // DELETE is sent with an empty body, and the id travels only in the query string.
                var result = client.UploadString(new Uri(url), "DELETE", "");
                response = result;
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        /// <summary>
        /// Every bitacora entry written by this controller passes this value as its object id.
        /// Changing it changes how those entries are tagged.
        /// </summary>
        private static int object_id = 44325;

        /// <summary>
        /// Static property assigned in the constructor. It is read by the tunnel methods.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

    }
}
