#region

using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipo_Workflow_Especialistas;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_Workflow_Especialistas;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Exposes the Tipo_Workflow_Especialistas records over Web API. Every write (insert, update,
    /// delete, ID generation) also writes one entry to the Spartan_Bitacora_SQL log, whether it
    /// succeeds or fails. The Tunnel methods do not query the service; they call this same API over
    /// HTTP with a token built from the caller's user and password.
    /// </summary>
    public class Tipo_Workflow_EspecialistasController : BaseApiController
    {
        #region constructor

        private readonly ITipo_Workflow_EspecialistasService service;
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;

        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Every log entry this controller writes carries this object id, which ties the entry to
        /// this entity.
        /// </summary>
        private static int object_id = 44687;

        ///<summary>
        /// Constructor del controlador/API
        /// </summary>
        public Tipo_Workflow_EspecialistasController(ITipo_Workflow_EspecialistasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // DBBaseURL must be present in AppSettings, or ToString throws here and the controller
            // cannot be built for any request. The Tunnel methods append ApiControllerUrl
            // directly, so the value has to end with the path separator.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This is a static value reassigned on every construction. The Tunnel methods build
            // their target URLs from it.
            ApiControllerUrl = "api/Tipo_Workflow_Especialistas";
        }

        #endregion

        #region Metodos default

        /// <summary>
        /// Permite obtener un registro de la tabla por Id
        /// </summary>
        /// <param name="id">Id del elemento a filtrar</param>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Query the service for a single entity
            Tipo_Workflow_Especialistas varTipo_Workflow_Especialistas = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Workflow_Especialistas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Permite consultar los registros de la tabla
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            // Query the service for all records
            var varTipo_Workflow_Especialistass = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Workflow_Especialistass, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Permite consultar los registros de la tabla by paginación
        /// </summary>
        /// <param name="startRowIndex">Inicio de la paginación</param>
        /// <param name="maximumRows">Cuantos registros se mostraran</param>
        /// <param name="order">Se envia el nombre de la columna a realiar el order by, por default puede ir en blanco</param>
        /// <param name="where">Where de la consulta</param>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varSearch = service.ListaSelAll(startRowIndex, maximumRows, where: where, order: order);

            // The count uses the same where filter but ignores paging, so RowCount is the total
            // number of matching rows rather than the page size. It is a separate query from the
            // page itself.
            varSearch.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, varSearch, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Indicar si es llamado getall o paginacion
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Query the service for all records
            var varTipo_Workflow_Especialistass = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Workflow_Especialistass, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtener todos los Registros By Where And Order
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varTipo_Workflow_Especialistass = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Workflow_Especialistass, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Permite hacer la inserción de un registro por medio del método POST de la tabla
        /// </summary>
        /// <param name="varTipo_Workflow_Especialistas">Entidad/clase que se va insertar</param>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Tipo_Workflow_Especialistas varTipo_Workflow_Especialistas)
        {
            if (ModelState.IsValid)
            {
                // Any path that reaches the OK response has already overwritten this value. A
                // ServiceException returns early, and any other exception propagates.
                var result = "-1";
                try
                {
                    // The returned key goes through Convert.ToInt32 for the log entry. A value
                    // that is not numeric throws FormatException, which the ServiceException
                    // handler does not catch.
                    result = Convert.ToString(service.Insert(varTipo_Workflow_Especialistas));

                    //Registar en bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), true);
                    serviceBitacora.Insert(bitacora);
                    //----------
                }
                catch (ServiceException ex)
                {
                    //Registar en bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), false, ex.Message);
                    // No key exists after a failed insert, so the failure entry uses 0.
                    serviceBitacora.Insert(bitacora);
                    //----------
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Binding failures can leave ErrorMessage empty and put the cause in Exception, so the
            // exception's message is used in that case.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

            //Registar en bitacora
            Spartan_Bitacora_SQL bitacora1 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), false, string.Join(",", errors.ToArray()));
            // An invalid model is still logged as a failed insert, with all error messages joined
            // by commas.
            serviceBitacora.Insert(bitacora1);
            //----------

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Permite hacer la actualización de un registro por medio del método PUT de la tabla
        /// </summary>
        /// <param name="id">Id de la entidad/clase que se va actualizar</param>
        /// <param name="varTipo_Workflow_Especialistas">Entidad/clase que se va actualizar</param>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Tipo_Workflow_Especialistas varTipo_Workflow_Especialistas)
        {
            // The route id must equal the body's Clave. If they differ, the request is rejected as
            // BadRequest even when the model itself is valid.
            if (ModelState.IsValid && id == varTipo_Workflow_Especialistas.Clave)
            {
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varTipo_Workflow_Especialistas));

                    //Registar en bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), true);
                    serviceBitacora.Insert(bitacora);
                    //----------
                }
                catch (ServiceException ex)
                {
                    //Registar en bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    //----------
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // When only the id check failed, ModelState has no errors, so this list and the logged
            // message are empty.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

            //Registar en bitacora
            Spartan_Bitacora_SQL bitacora1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(bitacora1);
            //----------

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Deletes one record by key. The log entry stores the serialized id as its payload.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
                //----------
            }
            catch (ServiceException ex)
            {
                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                //----------
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this skips the ModelState and id checks. The log key comes from the body's
        /// Clave, and the entry is logged under the same procedure name as Put.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_Workflow_Especialistas varTipo_Workflow_Especialistas_Datos_Generales)
        {
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_Workflow_Especialistas_Datos_Generales));

                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Workflow_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
                //----------
            }
            catch (ServiceException ex)
            {
                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_Workflow_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                //----------
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Permite obtener los datos generales de la entidad por Id 
        /// </summary>
        /// <param name="id">Id del elemento a filtrar</param>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Query the service for a single entity
            Tipo_Workflow_Especialistas dato = service.ListaSelAll(1, 1, "Tipo_Workflow_Especialistas.Clave='" + id + "'", "").Tipo_Workflow_Especialistass.First();

            // Only Clave and Descripcion are copied, so every other property reaches the client at
            // its default. If no row matched, First has already thrown before this point.
            var varTipo_Workflow_Especialistas = new Tipo_Workflow_Especialistas();
            varTipo_Workflow_Especialistas.Clave = dato.Clave;
            varTipo_Workflow_Especialistas.Descripcion = dato.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Workflow_Especialistas, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Permite generar el ID principal de la entidad/tabla
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Tipo_Workflow_EspecialistasGenerateID()
        {
            // An empty entity is inserted so the service assigns a new key. That key is returned
            // as the generated ID.
            var varTipo_Workflow_Especialistas = new Tipo_Workflow_Especialistas();

            var result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varTipo_Workflow_Especialistas));

                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_Workflow_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), true);
                serviceBitacora.Insert(bitacora);
                //----------
            }
            catch (ServiceException ex)
            {
                //Registar en bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_Workflow_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(varTipo_Workflow_Especialistas), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                //----------
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        #endregion

        #region Metodos Tunnel

        /// <summary>
        /// Permite consultar los registros de la tabla
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // These methods carry no Authorize attribute. They get a token from the supplied user
            // and password and call the authorized endpoints at baseApi, so the target endpoints
            // still enforce authorization.
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status. That exception is not
            // caught here.
            var Result = WebClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var SerializePerfiles = new JavaScriptSerializer().Deserialize<List<Tipo_Workflow_Especialistas>>(Result);
            return Request.CreateResponse(HttpStatusCode.OK, SerializePerfiles, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Permite obtener un registro de la tabla por Id
        /// </summary>
        /// <param name="id">Id del elemento a filtrar</param>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var Result = WebClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var SerializePerfil = new JavaScriptSerializer().Deserialize<Tipo_Workflow_Especialistas>(Result);
            return Request.CreateResponse(HttpStatusCode.OK, SerializePerfil, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Permite consultar los registros de la tabla by paginación
        /// </summary>
        /// <param name="startRowIndex">Inicio de la paginación</param>
        /// <param name="maximumRows">Cuantos registros se mostraran</param>
        /// <param name="Order">Se envia el nombre de la columna a realiar el order by, por default puede ir en blanco</param>
        /// <param name="Where">Where de la consulta</param>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so the Where and Order text round-trips intact.
            WebClient.Encoding = Encoding.UTF8;
            // Where and Order are escaped and dropped when empty. For example, paging alone yields
            // "ListaSelAll?startRowIndex=1&maximumRows=10". Query-string binding ignores case, so
            // "Where" reaches the "where" parameter.
            var Result = WebClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" + "startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote JSON is passed through untouched as text/plain rather than deserialized
            // and serialized again as the other Tunnel methods do.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(Result, Encoding.UTF8, "text/plain");
            return response;
        }
        /// <summary>
        /// Permite hacer la inserción de un registro por medio del método POST de la tabla
        /// </summary>
        /// <param name="emp">Entidad/clase que se va insertar</param>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_Workflow_Especialistas emp, string user, string password)
        {
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the target's JSON formatter bind the body to the entity.
            WebClient.Headers["Content-Type"] = "application/json";
            var Json = new JavaScriptSerializer().Serialize(emp);
            var Result = WebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Json);

            // Result is the raw response text, and it is serialized again here. A remote reply of
            // "5" therefore arrives as a JSON string that contains the quoted "5".
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Permite hacer la actualización de un registro por medio del método PUT de la tabla
        /// </summary>
        /// <param name="emp">Entidad/clase que se va actualizar</param>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_Workflow_Especialistas emp, string user, string password)
        {
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            WebClient.Headers["Content-Type"] = "application/json";
            var Json = new JavaScriptSerializer().Serialize(emp);
            // The query id is taken from emp.Clave so that it passes Put's check that the route id
            // equals Clave.
            var Result = WebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", Json);
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Permite hacer la eliminación de un registro por medio del método DELETE de la tabla
        /// </summary>
        /// <param name="id">Id de la entidad/clase que se va eliminar</param>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient WebClient = new WebClient();
            WebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            WebClient.Headers["Content-Type"] = "application/json";
            // UploadString is used only to send a DELETE verb, so the body is empty.
            var Result = WebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }

        #endregion





    }
}
