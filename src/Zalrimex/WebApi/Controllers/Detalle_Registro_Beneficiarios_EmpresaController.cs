/*
 * Exposes HTTP endpoints for Detalle_Registro_Beneficiarios_Empresa records by passing each
 * request to the injected service and wrapping the result in a JSON response. Every write action
 * (insert, update, delete, the 'Datos Generales' update and ID generation) follows one sequence:
 * call the service, build a log entry through BitacoraHelper with the class-wide object_id, the
 * record key, the operation kind and a procedure name, then store it through the second service,
 * on both the success path and the failure path. Read actions return the service result directly.
 * The Tunnel actions carry no [Authorize] attribute. They build headers through TokenManager from
 * the user and password in the query, then call this controller's own routes over HTTP at the
 * address in the DBBaseURL setting, so they depend on the constructor having set baseApi and
 * ApiControllerUrl.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Script.Serialization;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Core.Classes.Detalle_Registro_Beneficiarios_Empresa;
    using Zalrimex.Services.Detalle_Registro_Beneficiarios_Empresa;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    #region (Controller-Custom)
    using System.Net.NetworkInformation;
    using System.Net.Mail;
    using System.Text;
    using System.Security.Cryptography;
    using System.Data.SqlClient;
    using System.Web;
    using System.Configuration;
    #endregion (Controller-Custom)
 /// <summary>
 /// Both services arrive only through the constructor, so the framework's dependency resolver has
 /// to be able to supply both interfaces.
 /// </summary>
 public class Detalle_Registro_Beneficiarios_EmpresaController : BaseApiController
    {

        #region Methods

        #region Services
        /// <summary>
        /// Data service that every non-tunnel action delegates to; its results go straight into the
        /// response with no further checks.
        /// </summary>
        private IDetalle_Registro_Beneficiarios_EmpresaService service;
        /// <summary>
        /// Log service: every write action inserts one Spartan_Bitacora_SQL entry here after the
        /// main call, whether that call returned or threw a ServiceException.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

/// <summary>
/// Root address read from the DBBaseURL app setting; the tunnel actions put it in front of
/// ApiControllerUrl to reach this controller's own routes.
/// </summary>
public string baseApi;
        /// <summary>
        /// Static, so all instances share it; every constructor call writes the same relative
        /// route, so the value stays constant once any controller has been built.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Registro_Beneficiarios_EmpresaController(IDetalle_Registro_Beneficiarios_EmpresaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Web API builds a controller per request, so the setting is read each time; if
            // DBBaseURL is absent the indexer returns null and ToString throws, and no action of
            // this controller can run.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Registro_Beneficiarios_Empresa";
        }

        #endregion
 
        /// <summary>
        /// Private static value passed as the first argument to every log entry this controller
        /// builds.
        /// </summary>
        private static int object_id = 44459;

        // Retrieve Detalle_Registro_Beneficiarios_Empresa Data
        //// GET Detalle_Registro_Beneficiarios_Empresa/Get/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is returned with status 200 whatever it is; this action handles no
            // not-found case.
            var detalle_registro_beneficiarios_empresa = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, detalle_registro_beneficiarios_empresa, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET Detalle_Registro_Beneficiarios_Empresa/GetAll
        public HttpResponseMessage GetAll()
        {
            // Same false flag as Get; the whole set is returned unpaged.
            var detalle_registro_beneficiarios_empresa = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, detalle_registro_beneficiarios_empresa, this.Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        // GET Detalle_Registro_Beneficiarios_Empresa/ListaSelAll
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // startRowIndex and maximumRows select the page; where and order go through to the
            // service as text, unchanged.
            var oDetalle_Registro_Beneficiarios_EmpresaPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same where filter without paging, so RowCount gives all matching
            // rows while the list holds one page. For example, 45 matches with maximumRows 10 lets
            // a client work out 5 pages.
            oDetalle_Registro_Beneficiarios_EmpresaPagingModel.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, oDetalle_Registro_Beneficiarios_EmpresaPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET Detalle_Registro_Beneficiarios_Empresa/GetAllComplete
        public HttpResponseMessage GetAllComplete()
        {
          // Calls SelAllComplete instead of SelAll; this action only returns what the service
          // gives.
          var detalle_registro_beneficiarios_empresa = service.SelAllComplete(false);
          return this.Request.CreateResponse(HttpStatusCode.OK, detalle_registro_beneficiarios_empresa, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        //// GET Detalle_Registro_Beneficiarios_Empresa/GetAll?where=Name='Jhon Doe'?order=Age
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll with filter and sort text; Web API picks between the two GetAll
            // actions by whether the where and order query parameters are present.
            var detalle_registro_beneficiarios_empresas = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, detalle_registro_beneficiarios_empresas, this.Configuration.Formatters.JsonFormatter);
        }

        // POST Detalle_Registro_Beneficiarios_Empresa/Post
        [Authorize]
        public HttpResponseMessage Post(Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa)
        {

          string varMensaje = "";
            // The model binder has already validated the body; when validation fails, the request
            // is logged and rejected before the service is touched.
            if (ModelState.IsValid)
            {
                // Reply value kept if nothing is assigned later; a throwing insert returns through
                // the catch, so the OK reply always carries the service's value.
                varMensaje = "-1";
                try
                {
                    // The service's return value becomes the reply and is also turned back into an
                    // int as the log's record key, so it must be numeric text. Otherwise
                    // Convert.ToInt32 throws FormatException, which the ServiceException handler
                    // below does not catch.
                    varMensaje = Convert.ToString(service.Insert(varDetalle_Registro_Beneficiarios_Empresa));
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varMensaje), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), true, null);
                    // If this log insert itself throws a ServiceException, the catch below runs
                    // and reports 500 even though the record was already inserted.
                    serviceBitacora.Insert(oBitacora);
                }
                catch (ServiceException ex)
                {
                 // No record key exists on this path, so the entry is logged with key 0; the
                 // exception message becomes the 500 body.
                 Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), true, null);
                 serviceBitacora.Insert(oBitacora);
                 return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, varMensaje, this.Configuration.Formatters.JsonFormatter);
          }
            else
            {
                // Flattens every model-state error into one string list, using the exception
                // message when the error text is empty. For example, a bad date plus a missing
                // field gives two entries: joined with commas for the log and returned as the 400
                // body.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oBitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT Detalle_Registro_Beneficiarios_Empresa/Put/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa)
        {
            string varMensaje = "";
            // Besides model validity, the route id must equal the body's Folio. A mismatch such as
            // id 5 with Folio 7 goes to the 400 branch, where the error list can be empty because
            // model state itself is valid.
            if (ModelState.IsValid && id == varDetalle_Registro_Beneficiarios_Empresa.Folio)
            {
                varMensaje = "-1";
                try
                {
                    // Unlike Post, the log key is the route id, so the service reply is never
                    // parsed as a number.
                    varMensaje = Convert.ToString(service.Update(varDetalle_Registro_Beneficiarios_Empresa));
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), true, null);
                    serviceBitacora.Insert(oBitacora);
                }
                catch (ServiceException ex)
                {
                  Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), false, ex.Message);
                  serviceBitacora.Insert(oBitacora);
                  return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, varMensaje, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as Post; the entry is logged under the route id although
                // the update never ran.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oBitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string varMensaje = "";
            // Delete takes only the key, so no model validation applies.
            varMensaje = "-1";
            try
            {
                varMensaje = Convert.ToString(service.Delete(id));
                // The logged payload is the id serialized as JSON; for example, 5 becomes the text
                // 5.
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {
              Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(id), false, ex.Message);
              serviceBitacora.Insert(oBitacora);
              return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, varMensaje, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza los datos de 'Datos Generales' de un registro dado de Detalle_Registro_Beneficiarios_Empresas
        /// </summary>
        /// <param name="varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales">Modelo Detalle_Registro_Beneficiarios_Empresa completo</param>
        /// <returns>Resultado de la operación, código y descripción del error</returns>
        [Authorize]
        [HttpPut]
        // PUT Detalle_Registro_Beneficiarios_Empresa/Put_Datos_Generales
        public HttpResponseMessage Put_Datos_Generales(Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales)
        {
            // No ModelState or id check here: the body goes to Update_Datos_Generales as received,
            // and its Folio is used as the log key.
            var varMensaje = "-1";
            try
            {
                varMensaje = Convert.ToString(service.Update_Datos_Generales(varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales));
                // Logged under the same procedure name as the full Put, so entries from both
                // actions share that name.
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales), true, null);
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {
              Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Registro_Beneficiarios_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales), false, ex.Message);
              serviceBitacora.Insert(oBitacora);
              return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, varMensaje, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene los datos de 'Datos Generales' de un registro dado de Detalle_Registro_Beneficiarios_Empresa
        /// </summary>
        /// <param name="id">ID del registro a consultar</param>
        /// <returns>Item 'Datos Generales' con todos sus datos</returns>
        [Authorize]
        // GET Detalle_Registro_Beneficiarios_Empresa/Get_Datos_Generales/5
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
          // Reuses the paged query with start 1, size 1 and a Folio filter built from the id, then
          // takes the first row. First throws InvalidOperationException when no row matches, so an
          // unknown id never gets a 200 reply.
          Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa = service.ListaSelAll(1, 1, "Detalle_Registro_Beneficiarios_Empresa.Folio='" + id + "'", "").Detalle_Registro_Beneficiarios_Empresas.First();
            // Copies only the 'Datos Generales' fields onto a new object, leaving every other
            // property at its default. Each plain field is copied with its paired field: Usuario
            // with Usuario_Spartan_User, Suscripcion with Suscripcion_Planes_de_Suscripcion,
            // Estatus with Estatus_Estatus.
            Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales = new Detalle_Registro_Beneficiarios_Empresa();
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Folio = varDetalle_Registro_Beneficiarios_Empresa.Folio;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Numero_de_Empleado_Titular = varDetalle_Registro_Beneficiarios_Empresa.Numero_de_Empleado_Titular;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Numero_de_Empleado = varDetalle_Registro_Beneficiarios_Empresa.Numero_de_Empleado;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Usuario = varDetalle_Registro_Beneficiarios_Empresa.Usuario;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Usuario_Spartan_User = varDetalle_Registro_Beneficiarios_Empresa.Usuario_Spartan_User;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Activo = varDetalle_Registro_Beneficiarios_Empresa.Activo;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Suscripcion = varDetalle_Registro_Beneficiarios_Empresa.Suscripcion;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Suscripcion_Planes_de_Suscripcion = varDetalle_Registro_Beneficiarios_Empresa.Suscripcion_Planes_de_Suscripcion;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Estatus = varDetalle_Registro_Beneficiarios_Empresa.Estatus;
            varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales.Estatus_Estatus = varDetalle_Registro_Beneficiarios_Empresa.Estatus_Estatus;
            return this.Request.CreateResponse(HttpStatusCode.OK, varDetalle_Registro_Beneficiarios_Empresa_Datos_Generales, this.Configuration.Formatters.JsonFormatter);
        }

        #region (Controller-Action)
         // GET Detalle_Registro_Beneficiarios_Empresa/Detalle_Registro_Beneficiarios_EmpresaGenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Registro_Beneficiarios_EmpresaGenerateID()
        {
            // Inserts a new object holding only default values; the service's reply, converted to
            // int for the log, is returned to the caller as the generated ID.
            Detalle_Registro_Beneficiarios_Empresa varDetalle_Registro_Beneficiarios_Empresa = new Detalle_Registro_Beneficiarios_Empresa();
            string varMensaje = "-1";
            try
            {
                varMensaje = Convert.ToString(service.Insert(varDetalle_Registro_Beneficiarios_Empresa));
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varMensaje), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Registro_Beneficiarios_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), true, null);
                serviceBitacora.Insert(oBitacora);
            }
            catch (ServiceException ex)
            {
                // The failure is logged with key 0, as in Post.
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Registro_Beneficiarios_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Registro_Beneficiarios_Empresa), true, null);
                serviceBitacora.Insert(oBitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, varMensaje, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion (Controller-Action)

        #endregion Methods

        #region Tunnels
        /// <summary>
        /// Fetches GetAll from this same controller over HTTP using the query-string credentials,
        /// then deserializes the list and serializes it again, so the reply has the same shape as
        /// GetAll.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The using block disposes the WebClient after each call; a non-success status from
            // the remote call raises a WebException, which is not caught here.
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                var response = wb.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                List<Detalle_Registro_Beneficiarios_Empresa> result = new JavaScriptSerializer().Deserialize<List<Detalle_Registro_Beneficiarios_Empresa>>(response);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id is added as the query value of the remote Get, whose reply is
                // deserialized into a single record.
                var response = wb.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
                Detalle_Registro_Beneficiarios_Empresa result = new JavaScriptSerializer().Deserialize<Detalle_Registro_Beneficiarios_Empresa>(response);
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,  string user, string password)
        {
            // UTF-8 is set so that accented text in the downloaded page decodes correctly; the
            // other tunnels keep WebClient's default encoding.
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 })
            {
                // Where and Order are URL-escaped and added only when non-empty; for example,
                // Folio=3 becomes &Where=Folio%3D3. Their capitalised names still bind to
                // ListaSelAll's where and order, because Web API matches query names regardless of
                // case.
                var response = wb.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The body is passed on as text/plain without deserializing, so RowCount and the
                // rows reach the caller exactly as the remote call returned them.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, Encoding.UTF8, "text/plain") };
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Registro_Beneficiarios_Empresa emp, string user, string password)
        {
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Content-Type is set after construction, so it is added alongside the
                // authentication headers rather than replacing them.
                wb.Headers["Content-Type"] = "application/json";
                string json = new JavaScriptSerializer().Serialize(emp);
                // The remote reply is handed to CreateResponse as a string, so it is JSON-encoded
                // a second time on top of the remote encoding.
                string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Registro_Beneficiarios_Empresa emp, string user, string password)
        {
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                wb.Headers["Content-Type"] = "application/json";
                string json = new JavaScriptSerializer().Serialize(emp);
                // The route id is taken from emp.Folio, which meets Put's check that id equals the
                // body's Folio.
                string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id="+emp.Folio.ToString()), "PUT", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var wb = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                wb.Headers["Content-Type"] = "application/json";
                // DELETE is sent through UploadString with an empty body; the key travels only in
                // the query string.
                string response = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
                return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
            }
        }
        #endregion
    }
}
