/*
 * Serves create, read, update and delete calls for Detalle_Laboratorios_Clinicos records over HTTP
 * by forwarding each request to the injected service and returning its result as JSON. Each write
 * (insert, update, delete or key generation) is also recorded through the bitacora service, using
 * a record built by BitacoraHelper.GetBitacora from object_id, the affected key, the operation
 * type, a procedure name, the serialized payload and a success flag. The Tunnel endpoints take a
 * user and password, get authentication headers from TokenManager, and call this controller's own
 * routes over HTTP at baseApi plus ApiControllerUrl, then pass the result back. The constructor
 * must run first because it sets both URL parts.
 */
#pragma warning disable 1591

namespace Zalrimex.WebApi.Controllers
{
    using Zalrimex.Core.Classes.Detalle_Laboratorios_Clinicos;
    using Zalrimex.Core.Exceptions.Service;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web;
    using System.Web.Http;
    using System.Web.Script.Serialization;

    using Zalrimex.Services.Detalle_Laboratorios_Clinicos;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    /// <summary>
    /// Controlador que contiene los metodos para las operaciones basicas de Detalle_Laboratorios_Clinicos
    /// </summary>
    public class Detalle_Laboratorios_ClinicosController : Zalrimex.WebApi.Controllers.BaseApiController
    {
        /// <summary>
        /// Passed as the first identifier to every GetBitacora call, so all log entries written
        /// here share this one tag; being static, it is shared by every instance.
        /// </summary>
        private static int object_id = 44787;
        /// <summary>
        /// Data service that every non-tunnel endpoint calls; it is injected and held for the life
        /// of the controller.
        /// </summary>
        private IDetalle_Laboratorios_ClinicosService service;
        /// <summary>
        /// Log service; it receives one Spartan_Bitacora_SQL record per write attempt, whether the
        /// attempt succeeded or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Prefix for every tunnel request URL, read from configuration in the constructor.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it, and each constructor overwrites it with the same
        /// route text; the tunnel methods append an action name to it after baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Constructor inicial del los servicios de Detalle_Laboratorios_Clinicos
        /// </summary>
        /// <param name="service">Objeto de tipo Detalle_Laboratorios_ClinicosService</param>
        public Detalle_Laboratorios_ClinicosController(IDetalle_Laboratorios_ClinicosService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so without a DBBaseURL entry the
            // ToString call throws and the controller cannot be built.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The route has no leading slash and the tunnel methods insert none, so the configured
            // baseApi must end with a slash for the joined URL to be valid.
            ApiControllerUrl = "api/Detalle_Laboratorios_Clinicos";
        }

        /// <summary>
        /// Metodo que retorna un objeto Detalle_Laboratorios_Clinicos por medio de su identificador
        /// </summary>
        /// <param name="id">Id del objeto Detalle_Laboratorios_Clinicos a consultar</param>
        /// <returns>Objeto Detalle_Laboratorios_Clinicos</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is sent as is with status 200; the code makes no separate
            // not-found case.
            Detalle_Laboratorios_Clinicos result = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo que retorna la lista total de registros de Detalle_Laboratorios_Clinicoss.
        /// </summary>
        /// <returns>IList con los Detalle_Laboratorios_Clinicos</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Laboratorios_Clinicos> result = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Metodo que retorna una lista paginada de los registros de Detalle_Laboratorios_Clinicos filtrada por los campos indicados
        /// </summary>
        /// <param name="startRowIndex">Registro inicial</param>
        /// <param name="maximumRows">Registro final</param>
        /// <param name="where">Condicion de filtrado</param>
        /// <param name="order">condicion de ordenacion</param>
        /// <returns>Detalle_Laboratorios_ClinicosPagingModel</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Declared null and then set from the service, so RowCount is set on the object the
            // service returns.
            Detalle_Laboratorios_ClinicosPagingModel pagingResult = null;

            pagingResult = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second query with the same filter fills RowCount, so the client gets the total
            // number of matches and not only the size of the page.
            pagingResult.RowCount = this.service.ListaSelAllCount(where);

            return this.Request.CreateResponse(HttpStatusCode.OK, pagingResult, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo que retorna la lista total de registros de Detalle_Laboratorios_Clinicoss con los campos relacionados.
        /// </summary>
        /// <returns>IList con los Detalle_Laboratorios_Clinicos</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Laboratorios_Clinicos> result = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Metodo que retorna la lista total de registros  de Detalle_Laboratorios_Clinicoss filtrada de acuerdo a las condiciones establecidas.
        /// </summary>
        /// <param name="where">Condicion de filtrado</param>
        /// <param name="order">condicion de ordenacion</param>
        /// <returns>IList con los Detalle_Laboratorios_Clinicos</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort text go to the service unchanged.
            IList<Detalle_Laboratorios_Clinicos> result = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Metodo tipo para la insercion de Detalle_Laboratorios_Clinicos
        /// </summary>
        /// <param name="varDetalle_Laboratorios_Clinicos">Objeto con los datos a insertar de tipo Detalle_Laboratorios_Clinicos</param>
        /// <returns>HttpResponseMessage con resultado o error</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Detalle_Laboratorios_Clinicos varDetalle_Laboratorios_Clinicos)
        {
            // A valid model leads to the insert; an invalid one is logged and answered with 400
            // without touching the data service.
            if (ModelState.IsValid)
            {
                string regAffect = "-1";
                try
                {
                    // The insert result is turned into a string for the response and parsed back
                    // to an int for the log key. For example, 15 becomes "15", the log key is 15
                    // and the body is "15".
                    regAffect = Convert.ToString(service.Insert(varDetalle_Laboratorios_Clinicos));
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                        Convert.ToInt32(regAffect),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Laboratorios_Clinicos",
                        new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                        true);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException servEx)
                {
                    // No key exists after a failed insert, so the log entry uses 0 as the affected
                    // key.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_InsDetalle_Laboratorios_Clinicos",
                    new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                    true);
                    serviceBitacora.Insert(varBitacora);
                    // A ServiceException becomes a 500 response whose body is just the exception
                    // message; other exception types are not caught here.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, regAffect, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Turns each model-state error into text, using the exception message when the
                // error text is empty. This keeps binding errors that carry only an exception.
                var allErrors = ModelState.Values.SelectMany(m => m.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The failure is logged with key 0 and the messages joined by commas; for example,
                // errors "A" and "B" are stored as "A,B".
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                 0,
                 BitacoraHelper.TypeSql.INSERT,
                 "sp_InsDetalle_Laboratorios_Clinicos",
                 new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                 false, string.Join(",", allErrors.ToArray()));
                serviceBitacora.Insert(varBitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, allErrors);
            }
        }

        /// <summary>
        /// Metodo de tipo PUT par la actualizaciion de Detalle_Laboratorios_Clinicos
        /// </summary>
        /// <param name="id">Id del objeto a actualizar</param>
        /// <param name="varDetalle_Laboratorios_Clinicos">Objeto con los datos que desea Actualizar</param>
        /// <returns>HttpResponseMessage con resultado o error</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Laboratorios_Clinicos varDetalle_Laboratorios_Clinicos)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // for example id 5 and Folio 7, the else branch runs with no model errors, so it
            // answers 400 with an empty list and logs an empty message.
            if (ModelState.IsValid && id == varDetalle_Laboratorios_Clinicos.Folio)
            {
                string regAffect = "-1";
                try
                {
                    // Unlike Post, the log key here is the route id, not the value the service
                    // returns.
                    regAffect = Convert.ToString(service.Update(varDetalle_Laboratorios_Clinicos));
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                       id,
                       BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdDetalle_Laboratorios_Clinicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                       true);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException servEx)
                {
                    // A failed update is logged with the success flag false and the exception
                    // message, then answered with 500.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                       id,
                       BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdDetalle_Laboratorios_Clinicos",
                       new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                       false, servEx.Message);
                    serviceBitacora.Insert(varBitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, regAffect, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var allErrors = ModelState.Values.SelectMany(m => m.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                  id,
                  BitacoraHelper.TypeSql.UPDATE,
                  "sp_UpdDetalle_Laboratorios_Clinicos",
                  new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                  false, string.Join(",", allErrors.ToArray()));
                serviceBitacora.Insert(varBitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, allErrors);
            }
        }

        /// <summary>
        /// Deletes by key. There is no body, so the logged payload is the id serialized on its own;
        /// for example, 12 is stored as "12".
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string regAffect = "-1";
            try
            {
                // The service's return value becomes the response body as a string on success.
                regAffect = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                   id,
                   BitacoraHelper.TypeSql.DELETE,
                   "sp_DelDetalle_Laboratorios_Clinicos",
                   new JavaScriptSerializer().Serialize(id),
                   true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException servEx)
            {
                // Failures are logged with the same id and procedure name plus the exception
                // message, then answered with 500.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                   id,
                   BitacoraHelper.TypeSql.DELETE,
                   "sp_DelDetalle_Laboratorios_Clinicos",
                   new JavaScriptSerializer().Serialize(id),
                   false, servEx.Message);
                serviceBitacora.Insert(varBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, regAffect, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates from the body alone, without a route id or ModelState check; the log key comes
        /// from the body's Folio.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Laboratorios_Clinicos varDetalle_Laboratorios_Clinicos_Datos_Generales)
        {
            string regAffect = "-1";
            try
            {
                // Calls Update_Datos_Generales rather than Update, yet the log entries below
                // record the same procedure name as the full update.
                regAffect = Convert.ToString(service.Update_Datos_Generales(varDetalle_Laboratorios_Clinicos_Datos_Generales));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                   varDetalle_Laboratorios_Clinicos_Datos_Generales.Folio,
                   BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdDetalle_Laboratorios_Clinicos",
                   new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos_Datos_Generales),
                   true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException servEx)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                   varDetalle_Laboratorios_Clinicos_Datos_Generales.Folio,
                   BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdDetalle_Laboratorios_Clinicos",
                   new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos_Datos_Generales),
                   false, servEx.Message);
                serviceBitacora.Insert(varBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, regAffect, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo que retorna los datos generales de Detalle_Laboratorios_Clinicos por medio de su identificador
        /// </summary>
        /// <param name="id">Id del objeto Detalle_Laboratorios_Clinicos a consultar</param>
        /// <returns>Objeto Detalle_Laboratorios_Clinicos</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter on Folio, asks for one row and takes the first. For example, id 42
            // gives Detalle_Laboratorios_Clinicos.Folio='42'. If nothing matches, First throws, so
            // an unknown id ends in an exception and not a null body as in Get.
            Detalle_Laboratorios_Clinicos obj = service.ListaSelAll(1, 1, @"Detalle_Laboratorios_Clinicos.Folio='" + id + "'", "").Detalle_Laboratorios_Clinicoss.First();
            // Only the general-data fields are copied into a new object, so every other property
            // in the response keeps its default value.
            Detalle_Laboratorios_Clinicos objDatosGenerales = new Detalle_Laboratorios_Clinicos();
            objDatosGenerales.Folio = obj.Folio;
            objDatosGenerales.Numero_de_Empleado_Titular = obj.Numero_de_Empleado_Titular;
            objDatosGenerales.Nombre_Completo = obj.Nombre_Completo;
            objDatosGenerales.Familiar_del_Empleado = obj.Familiar_del_Empleado;
            objDatosGenerales.Numero_de_Empleado_Beneficiario = obj.Numero_de_Empleado_Beneficiario;
            objDatosGenerales.Indicador = obj.Indicador;
            objDatosGenerales.Indicador_Indicadores_Laboratorio = obj.Indicador_Indicadores_Laboratorio;
            objDatosGenerales.Resultado = obj.Resultado;
            objDatosGenerales.Unidad = obj.Unidad;
            objDatosGenerales.Intervalo_de_referencia = obj.Intervalo_de_referencia;
            objDatosGenerales.Fecha_de_Resultado = obj.Fecha_de_Resultado;
            objDatosGenerales.Estatus_Indicador = obj.Estatus_Indicador;

            return this.Request.CreateResponse(HttpStatusCode.OK, objDatosGenerales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para generar un Id en la tabla Detalle_Laboratorios_Clinicos
        /// </summary>
        /// <returns>HttpResponseMessage con resultado o error</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Detalle_Laboratorios_ClinicosGenerateID()
        {
            // An empty record is inserted to obtain a new key, so each call to this GET endpoint
            // adds a row to the table.
            Detalle_Laboratorios_Clinicos varDetalle_Laboratorios_Clinicos = new Detalle_Laboratorios_Clinicos();
            string regAffect = "-1";
            try
            {
                regAffect = Convert.ToString(service.Insert(varDetalle_Laboratorios_Clinicos));
                // The new key, parsed from the insert result, is logged under the GenerateID
                // procedure name and returned as a string.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                        Convert.ToInt32(regAffect),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_Detalle_Laboratorios_ClinicosGenerateID",
                        new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                        true);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException servEx)
            {
                // As in Post, a failed insert is logged with key 0 before the 500 response.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_Laboratorios_ClinicosGenerateID",
                    new JavaScriptSerializer().Serialize(varDetalle_Laboratorios_Clinicos),
                    true);
                serviceBitacora.Insert(varBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, regAffect, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Has no Authorize attribute. It reads data by calling this controller's GetAll over HTTP,
        /// using headers built from the supplied user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {

            
            var webClient = new WebClient();
            // Replaces the whole header collection with the one from TokenManager, so any header
            // set earlier on this client would be lost.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws a WebException when the inner call returns an error status,
            // such as a refused login, and that exception is not caught here.
            String post_data = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The JSON is turned into a typed list so it can be written again through the same
            // JSON formatter the direct endpoints use.
            List<Detalle_Laboratorios_Clinicos> registros = new JavaScriptSerializer().Deserialize<List<Detalle_Laboratorios_Clinicos>>(post_data);

            return this.Request.CreateResponse(HttpStatusCode.OK, registros, Configuration.Formatters.JsonFormatter);


        }


       
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {

           

            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id is added to the query string of the inner Get route.
            String post_data = webClient.DownloadString(baseApi+ApiControllerUrl+"/Get?id=" + id.ToString());

            Detalle_Laboratorios_Clinicos registros = new JavaScriptSerializer().Deserialize<Detalle_Laboratorios_Clinicos>(post_data);

            return this.Request.CreateResponse(HttpStatusCode.OK, registros, Configuration.Formatters.JsonFormatter);


        }

        


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, String user, String password)
        {


            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only here, so this text is decoded as UTF-8; the other tunnels use the
            // WebClient's default encoding.
            webClient.Encoding = System.Text.Encoding.UTF8;

            // The filter and sort are escaped and left out when empty; for example, Where
            // "Folio=3" becomes "&Where=Folio%3D3". Web API binds these names to the where and
            // order parameters of ListaSelAll without regard to case.
            String post_data = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));


            // The downstream body is returned as text/plain without being parsed, so the paging
            // JSON, including RowCount, reaches the client byte for byte.
            var result = new HttpResponseMessage(HttpStatusCode.OK);
            result.Content = new StringContent(post_data, System.Text.Encoding.UTF8 , "text/plain");
            return result;
           



        }


        /// <summary>
        /// Posts the record as JSON to this controller's Post route. The downstream body is a JSON
        /// string such as "15", and it is serialized again, so the client receives an escaped,
        /// quoted string.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Laboratorios_Clinicos.Detalle_Laboratorios_Clinicos emp, String user, String password)
        {


            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the headers are replaced, because an earlier value would be dropped by
            // that replacement.
            webClient.Headers["Content-Type"] = "application/json";

            string data = new JavaScriptSerializer().Serialize(emp);


            String post_data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return this.Request.CreateResponse(HttpStatusCode.OK, post_data, Configuration.Formatters.JsonFormatter);



        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Laboratorios_Clinicos.Detalle_Laboratorios_Clinicos emp, String user, String password)
        {


            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            

            
            string data = new JavaScriptSerializer().Serialize(emp);
            // The Id parameter is taken from emp.Folio, so the route id always equals the body's
            // Folio and passes the match check in Put.
            String post_data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);
            return this.Request.CreateResponse(HttpStatusCode.OK, post_data, Configuration.Formatters.JsonFormatter);



        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {

           

            
            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The content type is set even though the DELETE request carries an empty body.
            webClient.Headers["Content-Type"] = "application/json";

            // UploadString sends an HTTP DELETE with an empty body; the downstream response text
            // is returned wrapped as a JSON string, as in PostTunnel.
            String post_data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return this.Request.CreateResponse(HttpStatusCode.OK, post_data, Configuration.Formatters.JsonFormatter);


        }

    }
}
#pragma warning restore 1591
