/*
 * Exposes HTTP endpoints for Tipo_de_Registro records: it passes reads and writes to an injected
 * record service and records every write attempt through a second, log service. Reads return
 * whatever the service yields, serialized with the JSON formatter and status 200. Insert, update
 * and delete share one pattern: call the service, build a log record with
 * BitacoraHelper.GetBitacora marked as success or failure, insert it, then answer 200 with the
 * service result as a string, 500 with the ServiceException message, or 400 with model-state
 * errors. The tunnel methods get auth headers from TokenManager for a given user and password and
 * forward the call with WebClient to this controller's own routes under the configured base URL,
 * then pass the reply back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Description;

using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Tipo_de_Registro;
using Zalrimex.Core.Classes.Tipo_de_Registro;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Configuration;
using System.Net.Http.Headers;
using oAuth.WebAPI.Consumer;
using System.Text;

using System.Web.Http;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_de_RegistroController : BaseApiController
    {
        #region Variables
        private ITipo_de_RegistroService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Fixed object id written into every log record this controller creates, so all of its
        /// entries carry the same value.
        /// </summary>
        private static int object_id = 44311;
        /// <summary>
        /// Tunnel methods build URLs as baseApi + ApiControllerUrl with no separator between them,
        /// so this setting must end with a slash for the result to be a valid address.
        /// </summary>
        public string baseApi; // Esto se usara para el tunel de los clientes http

        /// <summary>
        /// Static, so all instances share it; each constructor sets it to the same value before any
        /// action runs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region MetodoPrincipal
        /// <summary>
        /// Constructor de Tipo_de_RegistroController
        /// </summary>
        public Tipo_de_RegistroController(ITipo_de_RegistroService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL key must exist in app settings; if it is missing, ToString throws and
            // the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_de_Registro";
        }

        #endregion

        #region Métodos CRUD Tipo_de_RegistroController

        /// <summary>
        /// % Genera el metodo Get para consultar por Id un elemento de la tabla Tipo_de_Registro %
        /// </summary>
        /// <param name="id"></param>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // This action has no path other than 200, even when no row matches the id.
            Tipo_de_Registro varTipo_de_Registro = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Registro, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Genera el metodo GetAll %
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_de_Registro> varTipo_de_Registros = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Registros, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Consulta paginada
        /// </summary>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call, and a second call counts every row matching
            // the same where filter. The count replaces RowCount so clients can work out the page
            // totals. Example: a filter matching 45 rows with maximumRows 10 returns at most 10
            // items and RowCount 45, which is 5 pages.
            Tipo_de_RegistroPagingModel varTipo_de_RegistroPaging = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varTipo_de_RegistroPaging.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_RegistroPaging, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// % Consulta completa de los datos, se usa en los catalogos %
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Registro> varTipo_de_Registros = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Registros, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Genera el metodo GetAll con parametros de busqueda y ordenamiento %
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are passed to the service unchanged.
            IList<Tipo_de_Registro> varTipo_de_Registros = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Registros, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Genera el metodo Post para Insertar un elemento de tipo Tipo_de_Registro %
        /// </summary>
        /// <param name="varTipo_de_Registro"></param>
        /// 
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Registro varTipo_de_Registro)
        {
            if (this.ModelState.IsValid)
            {
                string ID = "-1"; //Lo inicializo de la línea 15 a la 37 por se marca error de no estar inicializada la variable
                try
                {
                    // Insert's return value is treated as the new key. It is turned into a string
                    // for the response and back into an int for the log, so it must be numeric.
                    ID = Convert.ToString(this.service.Insert(varTipo_de_Registro));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(ID), BitacoraHelper.TypeSql.INSERT,
                     "sp_InsTipo_de_Registro",
                     new JavaScriptSerializer().Serialize(varTipo_de_Registro), true, null);
                    // This log insert sits inside the try, so a ServiceException it throws is
                    // handled by the catch below, which logs a failure and answers 500 after the
                    // record was already inserted.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException serviceEx)
                {
                    // The failure entry uses key 0 because no id was produced, and it stores the
                    // exception message as the error text.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                      "sp_InsTipo_de_Registro",
                      new JavaScriptSerializer().Serialize(varTipo_de_Registro), false, serviceEx.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
                }
                // The id goes back as a JSON string; for example, an insert returning 7 yields
                // "7".
                return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                #region request y response
                // Flattens every model-state error into one list. An entry with an empty
                // ErrorMessage falls back to the message of its Exception.
                List<string> errs = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                #endregion

                // The errors are joined with commas into a single error text for the log entry.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                 "sp_InsTipo_de_Registro",
                 new JavaScriptSerializer().Serialize(varTipo_de_Registro), false, string.Join(",", errs.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errs);
            }
        }

        /// <summary>
        /// % Genera el metodo Put para Actualizar un elemento de tipo Tipo_de_Registro %
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varTipo_de_Registro"></param>
        /// 
        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Registro varTipo_de_Registro)
        {
            // The route id must equal the body's Clave. A mismatch on an otherwise valid model
            // takes the 400 path with an empty error list and logs an empty error text.
            if (this.ModelState.IsValid && id == varTipo_de_Registro.Clave)
            {
                string ID = "-1"; //Lo inicializo de la línea 15 a la 37 por se marca error de no estar inicializada la variable
                try
                {
                    // Update's return value, not the route id, is what the caller receives.
                    ID = Convert.ToString(this.service.Update(varTipo_de_Registro));
                    // Both the success and failure log entries are keyed by the route id, which
                    // has already been checked against Clave.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                     "sp_UpdTipo_de_Registro",
                     new JavaScriptSerializer().Serialize(varTipo_de_Registro), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException serviceEx)
                {
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                      "sp_UpdTipo_de_Registro",
                      new JavaScriptSerializer().Serialize(varTipo_de_Registro), false, serviceEx.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errs = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                 "sp_UpdTipo_de_Registro",
                 new JavaScriptSerializer().Serialize(varTipo_de_Registro), false, string.Join(",", errs.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errs);
            }
        }

        /// <summary>
        /// Delete does no model validation. The logged payload is just the serialized id, so id 5
        /// is stored as "5".
        /// </summary>
        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string ID = "-1"; //Lo inicializo de la línea 15 a la 37 por se marca error de no estar inicializada la variable
            try
            {
                ID = Convert.ToString(this.service.Delete(id));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                 "sp_DelTipo_de_Registro",
                 new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException serviceEx)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                  "sp_DelTipo_de_Registro",
                  new JavaScriptSerializer().Serialize(id), false, serviceEx.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Genera el metodo Put para Actualizar los datos generales de un elemento de tipo Tipo_de_Registro %
        /// </summary>
        /// <param name="varTipo_de_Registro_Datos_Generales"></param>
        /// 
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Registro varTipo_de_Registro_Datos_Generales)
        {
            string ID = "-1"; //Lo inicializo de la línea 15 a la 37 por se marca error de no estar inicializada la variable
            try
            {
                // Unlike Put, this action checks neither model state nor a route id. It logs under
                // the same procedure name as Put, so in the log the two differ only by payload.
                ID = Convert.ToString(this.service.Update_Datos_Generales(varTipo_de_Registro_Datos_Generales));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_de_Registro_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                 "sp_UpdTipo_de_Registro",
                 new JavaScriptSerializer().Serialize(varTipo_de_Registro_Datos_Generales), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException serviceEx)
            {
                // Clave is read from the argument again here, so the failure entry keeps the same
                // key as the success entry would have had.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_de_Registro_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                  "sp_UpdTipo_de_Registro",
                  new JavaScriptSerializer().Serialize(varTipo_de_Registro_Datos_Generales), false, serviceEx.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Consulta los datos generales de un elemento de tipo Tipo_de_Registro %
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row through the paging query filtered on Clave. First throws
            // InvalidOperationException when the page is empty, and this method has no catch for
            // that.
            Tipo_de_Registro varTipo_de_Registro = this.service.ListaSelAll(1, 1, "Tipo_de_Registro.Clave='" + id + "'", "").Tipo_de_Registros.First();
            // Copies only Clave and Descripcion into a new object, so the response carries just
            // these general fields and every other property keeps its default.
            Tipo_de_Registro Tipo_de_Registro = new Tipo_de_Registro();
            Tipo_de_Registro.Clave = varTipo_de_Registro.Clave;
            Tipo_de_Registro.Descripcion = varTipo_de_Registro.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_Registro, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// % Funcion que genera un ID de manera incremental %
        /// </summary>
        [HttpGet, Authorize]
        public HttpResponseMessage Tipo_de_RegistroGenerateID()
        {
            // Inserts a blank Tipo_de_Registro and returns the key Insert gives back as the
            // generated id, so a row with default values exists afterwards.
            Tipo_de_Registro varTipo_de_Registro = new Tipo_de_Registro();
            string ID = "-1";
            try
            {
                ID = Convert.ToString(this.service.Insert(varTipo_de_Registro));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(ID), BitacoraHelper.TypeSql.INSERT,
                 "sp_Tipo_de_RegistroGenerateID",
                 new JavaScriptSerializer().Serialize(varTipo_de_Registro), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException serviceEx)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                  "sp_Tipo_de_RegistroGenerateID",
                  new JavaScriptSerializer().Serialize(varTipo_de_Registro), false, serviceEx.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunnel para Clientes Remotos
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each tunnel call gets fresh headers for the supplied credentials and uses its own
            // new WebClient.
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            var client = new WebClient { Headers = AuthenticateHeaders };
            // The remote JSON is deserialized and then serialized again with this API's JSON
            // formatter before it is returned.
            string json = client.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            List<Tipo_de_Registro> obj = new JavaScriptSerializer().Deserialize<List<Tipo_de_Registro>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            var client = new WebClient { Headers = AuthenticateHeaders };
            // The id is placed in the query string of the remote Get route.
            string json = client.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
            Tipo_de_Registro obj = new JavaScriptSerializer().Deserialize<Tipo_de_Registro>(json);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,
            string user,string password)
        {
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            // Encoding is set to UTF8 so non-ASCII text in the remote reply decodes correctly; the
            // other tunnels keep WebClient's default encoding.
            var client = new WebClient { Headers = AuthenticateHeaders, Encoding = System.Text.Encoding.UTF8 };
            
            // Where and Order are URL-escaped and added only when they are non-empty; for example,
            // Where "Clave=3" becomes &Where=Clave%3D3.
            string requestUrl = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            string details = client.DownloadString(requestUrl);
            
            // Unlike the other tunnels, the remote body is passed back word for word as text/plain
            // instead of being deserialized, so the paging JSON reaches the caller unchanged.
            HttpResponseMessage  webResponse = new HttpResponseMessage(HttpStatusCode.OK);
            webResponse.Content = new StringContent(details, Encoding.UTF8, "text/plain");

            return webResponse;
          
        }

        [System.Web.Http.HttpPost]//POST
        public HttpResponseMessage PostTunnel(Tipo_de_Registro emp, string user, string password)
        {
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            WebClient client = new WebClient();
            // Assigning Headers replaces the whole collection, so Content-Type has to be set after
            // this line or it would be lost.
            client.Headers = AuthenticateHeaders;
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The remote reply body is wrapped as a JSON string. A non-success status from the
            // remote API makes UploadString throw WebException, which this method does not catch.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]//PUT
        public HttpResponseMessage PutTunnel(Tipo_de_Registro emp, string user, string password)
        {
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            WebClient client = new WebClient();
            client.Headers = AuthenticateHeaders;
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The route id comes from emp.Clave, which meets Put's check that the route id equals
            // the body key.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]//Delete
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var AuthenticateHeaders = TokenManager.GetAuthenticationHeader(user, password);
            WebClient client = new WebClient();
            client.Headers = AuthenticateHeaders;
            client.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; the id travels only in the query string.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
