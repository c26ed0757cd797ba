/*
 * Serves authorized HTTP endpoints that read, page, insert, update and delete Tipos_de_Empresa
 * records through the injected service. Each write also builds a Spartan_Bitacora_SQL log record
 * with BitacoraHelper.GetBitacora and stores it through the second service. It logs both when the
 * write succeeds and when the service throws a ServiceException, which the endpoint turns into a
 * 500 response carrying the message. The Tunnel methods take a user and password instead, get
 * request headers from TokenManager, and call this controller's own routes over HTTP at baseApi +
 * ApiControllerUrl, then pass the result back. Those URLs depend on the constructor having read
 * DBBaseURL and set the static ApiControllerUrl.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipos_de_Empresa;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action except the Tunnel ones carries an Authorize attribute. The Tunnel actions stay
    /// reachable with credentials in the query and rely on the routes they call for authorization.
    /// </summary>
    public class Tipos_de_EmpresaController : BaseApiController
    {
        #region Private Member Variables
        /// <summary>
        /// All non-tunnel endpoints read and write records only through this service.
        /// </summary>
        private Zalrimex.Services.Tipos_de_Empresa.ITipos_de_EmpresaService service;
        /// <summary>
        /// Receives one log record for each insert, update or delete attempt, on both the success
        /// path and the failure path.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL from the DBBaseURL setting. It is joined directly to "api/Tipos_de_Empresa",
        /// which has no leading slash, so the setting must end with a separator for the tunnel URLs
        /// to be valid.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed as the object identifier to every GetBitacora call in this controller, so all log
        /// entries written here share it.
        /// </summary>
        private static Int32 object_id = 44460;
        #endregion

        #region Http Operations

        /// <summary>
        /// Static, so one value is shared by all instances. The constructor sets it, and the tunnel
        /// methods read it to build their URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Tipos_de_EmpresaController(Zalrimex.Services.Tipos_de_Empresa.ITipos_de_EmpresaService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is absent, the indexer returns null and ToString throws, so
            // the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Empresa";
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            Tipos_de_Empresa emp = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipos_de_Empresa> lst = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            Tipos_de_EmpresaPagingModel varTipos_de_EmpresaPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page from ListaSelAll is returned, but its RowCount is replaced by a separate
            // count over the same where filter. RowCount therefore reports every matching row, not
            // just the rows in this page.
            varTipos_de_EmpresaPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_EmpresaPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipos_de_Empresa> lst = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings pass through unchanged to the service, which applies
            // them.
            IList<Tipos_de_Empresa> lst = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Tipos_de_Empresa varTipos_de_Empresa)
        {

            // Model-binding validation decides whether the service is called at all; an invalid
            // body never reaches Insert.
            if (ModelState.IsValid)
            {
                // Stays "-1" only until Insert returns; the response body carries the key as a
                // string.
                String pk = "-1";
                try
                {
                    pk = Convert.ToString(service.Insert(varTipos_de_Empresa));
                    // The key goes to string and back to Int32 for the log record. A key that is
                    // not numeric makes Convert.ToInt32 throw, and only ServiceException is caught
                    // below.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(pk), BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                }
                catch (ServiceException exp)
                {
                    // No key exists after a failed insert, so 0 is logged as the record id before
                    // the 500 response.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exp.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, pk, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When ErrorMessage is empty, the message falls back to the attached exception's
                // message. The list is joined with commas for the log and returned as-is in the
                // 400 body.
                List<string> errorList = (from m in ModelState
                                          from err in m.Value.Errors
                                          select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(Int32 id, Tipos_de_Empresa varTipos_de_Empresa)
        {
            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // the else branch runs with an empty error list: the client gets a 400 with [] and the
            // log gets an empty error string.
            if (ModelState.IsValid && id == varTipos_de_Empresa.Clave)
            {
                String pk = "-1";
                try
                {
                    // The response body is whatever Update returns, converted to a string.
                    pk = Convert.ToString(service.Update(varTipos_de_Empresa));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException exp)
                {
                    // Unlike the insert failure, this log entry carries the exception message as
                    // its error text.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), false, exp.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exp.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, pk, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error collection as in Post; here the route id, not 0, is logged.
                List<string> errorList = (from m in ModelState
                                          from err in m.Value.Errors
                                          select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Empresa",
                            new JavaScriptSerializer().Serialize(varTipos_de_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            // No model or id check runs before Delete; the id is sent to the service as received.
            String pk = "-1";
            try
            {
                pk = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Empresa",
                        new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException exp)
            {
                // The failure is logged with the exception message, and the client gets a 500 with
                // the same text.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Empresa",
                        new JavaScriptSerializer().Serialize(id), false, exp.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, exp.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, pk, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipos_de_Empresa varTipos_de_Empresa_Datos_Generales)
        {
            String pk = "-1";
            try
            {
                // Calls Update_Datos_Generales rather than Update; the response is its result as a
                // string.
                pk = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Empresa_Datos_Generales));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Empresa_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Empresa",
                        new JavaScriptSerializer().Serialize(varTipos_de_Empresa_Datos_Generales), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException exp)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Empresa_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Empresa",
                        new JavaScriptSerializer().Serialize(varTipos_de_Empresa_Datos_Generales), false, exp.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, exp.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, pk, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Builds a where clause on Clave and asks for a single-row page. If no row matches,
            // First throws InvalidOperationException, which is not caught here.
            Tipos_de_Empresa varTipos_de_Empresa = service.ListaSelAll(1, 1, "Tipos_de_Empresa.Clave='" + id.ToString() + "'", "").Tipos_de_Empresas.First();

            // Only Clave, Descripcion and Clave_Rol are copied into a fresh object, so every other
            // property goes out with its default value.
            Tipos_de_Empresa varTipos_de_Empresa_Datos_Generales = new Tipos_de_Empresa();
            varTipos_de_Empresa_Datos_Generales.Clave = varTipos_de_Empresa.Clave;
            varTipos_de_Empresa_Datos_Generales.Descripcion = varTipos_de_Empresa.Descripcion;
            varTipos_de_Empresa_Datos_Generales.Clave_Rol = varTipos_de_Empresa.Clave_Rol;

            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Empresa_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_EmpresaGenerateID()
        {
            // Inserts an empty Tipos_de_Empresa only to obtain a new key. If the service returns
            // 12, the response body is the string "12".
            Tipos_de_Empresa varTipos_de_Empresa = new Tipos_de_Empresa();
            String pk = "-1";

            try
            {
                pk = Convert.ToString(service.Insert(varTipos_de_Empresa));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(pk), BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_EmpresaGenerateID",
                        new JavaScriptSerializer().Serialize(varTipos_de_Empresa), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException exp)
            {
                // As in Post, the failed insert is logged with id 0 before the 500 response.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_EmpresaGenerateID",
                        new JavaScriptSerializer().Serialize(varTipos_de_Empresa), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, exp.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, pk, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Implementation For Tunnel With API Rest
        /// <summary>
        /// Metodo Get de la API Rest Tipos_de_Empresa que manda consultar todos los Tipos_de_Empresa.
        /// </summary>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>Una lista con todos los Tipos_de_Empresa</returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // If the remote call fails, DownloadString throws a WebException, so "-1" is never
            // passed to the deserializer.
            string varResult = "-1";
            // TokenManager builds the header collection from the supplied user and password. The
            // target route is Authorize-protected, so these headers decide whether the call is
            // accepted.
            using (WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                varResult = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            }
            // The remote JSON is deserialized into objects and serialized again by this response's
            // JSON formatter.
            List<Tipos_de_Empresa> varTipos_de_Empresa = (new JavaScriptSerializer()).Deserialize<List<Tipos_de_Empresa>>(varResult);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Empresa, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Metodo Get de la API Rest Tipos_de_Empresa que consulta un Tipos_de_Empresa por su clave.
        /// </summary>
        /// <param name="id">Clave del Tipos_de_Empresa que se quiere obtener</param>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>Regresa el Tipos_de_Empresa solicitado</returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, String user, String password)
        {
            string varResult = "-1";
            using (WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id is appended as a query value on the remote Get route.
                varResult = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            }
            Tipos_de_Empresa varTipos_de_Empresa = (new JavaScriptSerializer()).Deserialize<Tipos_de_Empresa>(varResult);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Empresa, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Metodo Get de la API Rest Tipos_de_Empresa que manda consultar una pagina de Tipos_de_Empresa.
        /// </summary>
        /// <param name="startRowIndex"> Indica en que fila se comenzara a hacer el filtro.</param>
        /// <param name="maximumRows">Indica el maximo de filas que se obtendran en el filtro.</param>
        /// <param name="Where">Indica la condicion que se aplicara en la consulta</param>
        /// <param name="Order">Indica el orden de la consulta</param>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>El resultado paginado como texto</returns>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, String user, String password)
        {
            string varResult = "-1";
            // UTF-8 is set explicitly here so non-ASCII text in the paged response decodes
            // correctly. The other tunnels leave the WebClient default encoding.
            using (WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are escaped and added only when non-empty. For example, Where
                // "Clave=5" becomes "&Where=Clave%3D5", and an empty Order adds nothing.
                varResult = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?"
                    + "startRowIndex=" + startRowIndex.ToString()
                    + "&maximumRows=" + maximumRows.ToString()
                    + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                    + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            }

            // Returns the remote body as raw text/plain without deserializing it, so the caller
            // parses the paging JSON itself.
            return new HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(varResult, System.Text.Encoding.UTF8, "text/plain")
            };
        }
        /// <summary>
        /// Metodo Post de la API Rest Tipos_de_Empresa que inserta un nuevo Tipos_de_Empresa.
        /// </summary>
        /// <param name="emp">clase Tipos_de_Empresa que contiene la información que se desea insertar</param>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>Regresa la clave del nuevo registro</returns>
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Tipos_de_Empresa emp, String user, String password)
        {
            WebClient webClient = new WebClient();
            // Assigning Headers replaces the whole collection. Content-Type must be set after this
            // line, or it would be lost.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var json_micro_cotizacion = new JavaScriptSerializer().Serialize(emp);
            // The remote Post answers with the new key as JSON text. That text is serialized again
            // as a JSON string below, so the caller receives it string-encoded.
            var varResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json_micro_cotizacion);

            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Metodo Put de la API Rest Tipos_de_Empresa que actualiza un Tipos_de_Empresa.
        /// </summary>
        /// <param name="emp">Recibe la clase Tipos_de_Empresa con sus valores actualizados</param>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>Regresa la clave del registro actualizado</returns>
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Tipos_de_Empresa emp, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var json_micro_cotizacion = new JavaScriptSerializer().Serialize(emp);
            // The query Id is taken from emp.Clave, so the remote Put's check that the id equals
            // Clave holds for the same object.
            var varResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json_micro_cotizacion);

            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Metodo Delete de la API Rest Tipos_de_Empresa que elimina un Tipos_de_Empresa.
        /// </summary>
        /// <param name="id">Clave del Tipos_de_Empresa que se desea eliminar</param>
        /// <param name="user">Usuario que tiene permisos de ejecutar este metodo</param>
        /// <param name="password">Contraseña del Usuario que tiene permisos de ejecutar este metodo</param>
        /// <returns>Regresa la respuesta de la eliminacion</returns>
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int32 id, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // The DELETE request sends an empty body; the id travels only in the query string. The
            // remote result is returned as a JSON string.
            var varResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
