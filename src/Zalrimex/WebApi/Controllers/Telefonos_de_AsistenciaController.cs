#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Telefonos_de_Asistencia;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Telefonos_de_Asistencia;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// This controller exposes read and write actions for Telefonos_de_Asistencia. Every write
    /// records its outcome, success or failure, in the bitacora through _serviceBitacora. The
    /// *Tunnel actions forward to the same API over HTTP using caller-supplied credentials.
    /// </summary>
    public class Telefonos_de_AsistenciaController : BaseApiController
    {
        #region properties

        private ITelefonos_de_AsistenciaService _service;
        private ISpartan_Bitacora_SQLService _serviceBitacora;
        public string baseApi;

        public static string ApiControllerUrl { get; set; }

        #endregion

        public Telefonos_de_AsistenciaController(ITelefonos_de_AsistenciaService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            _service = service;
            _serviceBitacora = bitacoraService;
            // ToString() throws if the DBBaseURL key is missing, so the controller cannot be built
            // without it. The value must end with '/' because ApiControllerUrl is appended with no
            // separator.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This static is rewritten on every construction, and the tunnel methods read it to
            // build their URLs.
            ApiControllerUrl = "api/Telefonos_de_Asistencia";
        }


        #region Funciones Http

        /// <summary>
        /// Every log entry written by this controller uses this object_id to identify the entity.
        /// </summary>
        private static int object_id = 44728;

        /// <summary>
        ///     Obtiene el registro Telefonos_de_Asistencia especificado de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="id">identificador</param>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is serialized as-is with status 200.
            var varTelefonos_de_Asistencia = _service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varTelefonos_de_Asistencia,
                Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia> Query = _service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Query, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene la lista de registros segun la pagina solicitada tipo Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">La cantidad de renglones por pagina.</param>
        /// <param name="where">The where.</param>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var data = _service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount counts every row matching the same where, not just this page, so clients
            // can compute the number of pages.
            data.RowCount = _service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia> Query =
                _service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Query, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="where">The where.</param>
        /// <param name="order">The order.</param>
        /// <returns>
        ///     Entidad Telefonos_de_Asistencia
        /// </returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia> Query = _service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Query, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia varTelefonos_de_Asistencia)
        {
            if (ModelState.IsValid)
            {
                var folio = "-1";
                try
                {
                    // Only ServiceException is caught below. Any other exception, such as
                    // Convert.ToInt32 failing on a non-numeric folio, propagates without a log
                    // entry.
                    folio = Convert.ToString(_service.Insert(varTelefonos_de_Asistencia));
                    //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                        Convert.ToInt32(folio), BitacoraHelper.TypeSql.INSERT, "sp_InsTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), true, null);
                    // This log write is inside the same try. A ServiceException from it also goes
                    // to the catch, which logs a failure with key 0 and answers 500, even though
                    // the insert above has already happened.
                    _serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                        0, BitacoraHelper.TypeSql.INSERT, "sp_InsTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), false, ex.Message);
                    _serviceBitacora.Insert(varBitacora);
                    // The client receives only the service message, and the same text is stored in
                    // the log entry above.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
            }

            //Error de validacion
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
            var varBitacora1 = BitacoraHelper.GetBitacora(Request, object_id,
                0, BitacoraHelper.TypeSql.INSERT, "sp_InsTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), false, string.Join(",", errors.ToArray()));
            _serviceBitacora.Insert(varBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }


        /// <summary>
        ///     Updates the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="varTelefonos_de_Asistencia">The variable telefonos_de_ asistencia.</param>
        /// <returns></returns>
        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia varTelefonos_de_Asistencia)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // control falls to the validation branch, which answers 400 with an empty error list
            // and logs an empty message.
            if (ModelState.IsValid && id == varTelefonos_de_Asistencia.Folio)
            {
                var folio = "-1";
                try
                {
                    folio = Convert.ToString(_service.Update(varTelefonos_de_Asistencia));
                    //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                        id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), true, null);
                    _serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                    var oBitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), false, ex.Message);
                    _serviceBitacora.Insert(oBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
            }

            //Error de validacion
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
            var varBitacora1 = BitacoraHelper.GetBitacora(Request, object_id,
                id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia), false, string.Join(",", errors.ToArray()));
            _serviceBitacora.Insert(varBitacora1);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var folio = "-1";
            try
            {
                folio = Convert.ToString(_service.Delete(id));
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    id, BitacoraHelper.TypeSql.DELETE, "sp_DelTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(id), true, null);
                _serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var oBitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                BitacoraHelper.TypeSql.DELETE, "sp_DelTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                _serviceBitacora.Insert(oBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Actualiza los datos generales del Telefonos_de_Asistencia
        /// </summary>
        /// <param name="varTelefonos_de_Asistencia_Datos_Generales">The variable telefonos_de_ asistencia_ datos_ generales.</param>
        /// <returns></returns>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia varTelefonos_de_Asistencia_Datos_Generales)
        {
            var folio = "-1";
            try
            {
                // Unlike Put, there is no ModelState check and no id comparison here. The log key
                // comes from the body's Folio, and the procedure name is the same one Put uses.
                folio = Convert.ToString(_service.Update_Datos_Generales(varTelefonos_de_Asistencia_Datos_Generales));
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    varTelefonos_de_Asistencia_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia_Datos_Generales), true, null);
                _serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    varTelefonos_de_Asistencia_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdTelefonos_de_Asistencia", new JavaScriptSerializer().Serialize(varTelefonos_de_Asistencia_Datos_Generales), false, ex.Message);
                _serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        ///     Gets the get_ datos_ generales.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks the service for a single row (start 1, at most 1) filtered on Folio, with the
            // id placed inside the filter text. If no row matches, First() throws and the request
            // fails instead of answering 200.
            var m = _service.ListaSelAll(1, 1, "Telefonos_de_Asistencia.Folio='" + id + "'", "").Telefonos_de_Asistencias.First();

            // Solo se mostrarán estos campos
            var varTelefonos_de_Asistencia = new Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia
            {
                Folio = m.Folio,
                Telefono = m.Telefono,
                Departamento = m.Departamento,
                Icono = m.Icono,
                Icono_Zalrimex_File = m.Icono_Zalrimex_File,
                Empresa = m.Empresa,
                Empresa_Empresas = m.Empresa_Empresas
            };

            return Request.CreateResponse(HttpStatusCode.OK, varTelefonos_de_Asistencia, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        ///     Telefonos_de_AsistenciaGenerateIDs this instance.
        /// </summary>
        /// <returns></returns>
        [Authorize, HttpGet]
        public HttpResponseMessage Telefonos_de_AsistenciaGenerateID()
        {
            // Inserts an empty entity only to obtain a new Folio, which is returned as a string
            // and logged as an INSERT.
            var e = new Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia();
            var folio = "-1";
            try
            {
                folio = Convert.ToString(_service.Insert(e));
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    Convert.ToInt32(folio), BitacoraHelper.TypeSql.INSERT, "sp_Telefonos_de_AsistenciaGenerateID", new JavaScriptSerializer().Serialize(e), true, null);
                _serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //GUARDA EN LA TABLA BITACORA EN LA BASE INDICADA EN EL WEB.CONFIG
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    0, BitacoraHelper.TypeSql.INSERT, "sp_Telefonos_de_AsistenciaGenerateID", new JavaScriptSerializer().Serialize(e), false, ex.Message);
                _serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
        }
        #endregion


        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The tunnel methods carry no [Authorize]. Each one calls an [Authorize] action of
            // this same API at baseApi, using a header built from the user and password it
            // receives.
            var url = baseApi + ApiControllerUrl + "/GetAll";
            var wc = new System.Net.WebClient()
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            // WebClient throws WebException on a non-success status, so a downstream 4xx or 5xx
            // surfaces here as an exception, not as a forwarded status code.
            var result = wc.DownloadString(url);
            var jss = new JavaScriptSerializer();
            List<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia> data =
                jss.Deserialize<List<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia>>(
                    result);

            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene el registro Telefonos_de_Asistencia especificado de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="id">identificador</param>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            var wc = new System.Net.WebClient()
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            var result = wc.DownloadString(url);
            var jss = new JavaScriptSerializer();
            Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia data =
                jss.Deserialize<Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia>(result);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///     Obtiene la lista de todos los registros Telefonos_de_Asistencia de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <param name="Where">The where.</param>
        /// <param name="Order">The order.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var wc = new System.Net.WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };
            // Where and Order are URL-escaped and added only when non-empty. For example, Where
            // "Folio=5" is sent as "Folio%3D5".
            var url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var result = wc.DownloadString(url);



            // The downstream body is passed through as text/plain without deserializing it. The
            // other tunnels re-serialize it instead.
            var rh = new HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
            return rh;
        }


        /// <summary>
        ///     Obtiene el registro Telefonos_de_Asistencia especificado de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="emp">The emp.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia emp,
            string user, string password)
        {
            var wc = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection, so it must come before Content-Type
            // is set. Doing it the other way round would drop the Content-Type header.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);

            // Post answers with the folio already encoded as a JSON string. Wrapping that text
            // again makes the client receive a doubly encoded string, for example "\"12\"".
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene el registro Telefonos_de_Asistencia especificado de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="emp">The emp.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Telefonos_de_Asistencia.Telefonos_de_Asistencia emp, string user,
            string password)
        {
            var wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The id in the query comes from emp.Folio, so Put's check that the id equals Folio
            // passes for any entity sent this way.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?" + "Id=" + emp.Folio.ToString()),
                "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        ///     Obtiene el registro Telefonos_de_Asistencia especificado de la tabla Telefonos_de_Asistencia
        /// </summary>
        /// <param name="id">identificador</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns>Entidad Telefonos_de_Asistencia</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // UploadString is used only to issue a DELETE verb, so the body is empty.
            var result =
                wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?" + "id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
