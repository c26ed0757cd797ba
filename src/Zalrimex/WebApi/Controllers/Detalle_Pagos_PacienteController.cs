/*
 * Serves HTTP endpoints that read, page, create, update and delete Detalle_Pagos_Paciente records,
 * passing each request to the injected IDetalle_Pagos_PacienteService. The write endpoints share
 * one pattern. They call the service, then build an entry with BitacoraHelper.GetBitacora and
 * store it through the Spartan_Bitacora_SQL service, both on success and when a ServiceException
 * is caught. The Tunnel endpoints have no [Authorize] attribute. They take a user and password,
 * get authentication headers from TokenManager, and call this controller's own routes over HTTP at
 * the configured base URL, then pass the reply back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Zalrimex.Services.Detalle_Pagos_Paciente;
using System.Text;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Pagos_PacienteController : BaseApiController
    {
        private readonly IDetalle_Pagos_PacienteService service;
        private readonly Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor. The tunnel methods append
        /// ApiControllerUrl to it with no separator, so the setting needs a trailing slash: "X/"
        /// gives "X/api/Detalle_Pagos_Paciente/GetAll".
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Fixed object identifier passed as the second argument to every GetBitacora call in this
        /// controller, so every entry it writes carries the same value.
        /// </summary>
        private static int object_id = 44399;

        /// <summary>
        /// Static, so one value is shared by all instances; each constructor run assigns the same
        /// route prefix again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Pagos_PacienteController(IDetalle_Pagos_PacienteService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is absent, the indexer yields null and ToString throws, so
            // the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Pagos_Paciente";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var table = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var table = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // Fetches one page, then runs a separate count with the same filter and overwrites
            // RowCount. The client gets both the page rows and the total number of matching rows,
            // which it needs for paging.
            var table = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            table.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var table = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service unchanged; this overload differs from
            // the parameterless GetAll only in passing them.
            var table = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente varDetalle_Pagos_Paciente)
        {
            // A valid model goes to the service. An invalid one is logged and answered with 400
            // without calling the service.
            if (ModelState.IsValid)
            {
                string result = "-1";

                try
                {
                    // The service's return value, as text, becomes both the response body and the
                    // logged key. For example, a return of 57 gives result "57", a log entry keyed
                    // 57 and a 200 response carrying "57".
                    result = Convert.ToString(service.Insert(varDetalle_Pagos_Paciente));

                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente));
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is caught here. The entry uses key 0 and the client
                    // gets 500 with the exception message. Any other exception type leaves the
                    // method without a log entry.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every field's errors into one list, using the exception's message when
                // an error's ErrorMessage is empty. The list is joined with commas for the log
                // entry and returned as-is in the 400 body.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente varDetalle_Pagos_Paciente)
        {
            // The route id must equal the body's Folio. For example, id 5 with Folio 7 takes the
            // else branch even when the model is valid. The 400 then carries an empty error list
            // and the log entry is keyed 5.
            if (ModelState.IsValid && id == varDetalle_Pagos_Paciente.Folio)
            {
                string result = "-1";
                try
                {
                    // The response body is the service's return value as text, while the log entry
                    // is keyed by the route id, not by this result.
                    result = Convert.ToString(service.Update(varDetalle_Pagos_Paciente));

                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente));
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Every path either overwrites this starting value with the service's result or
            // returns early from the catch, so the initial "-1" is never sent.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                // No body comes with a delete, so the logged payload is just the serialized id.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente varDetalle_Pagos_Paciente_Datos_Generales)
        {
            // Unlike Put, this method checks neither ModelState nor a route id. The key written to
            // the log is the body's own Folio, and the service's Update_Datos_Generales decides
            // what is changed.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varDetalle_Pagos_Paciente_Datos_Generales));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Paciente", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Paciente_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds the filter from the id as text, so id 12 gives
            // Detalle_Pagos_Paciente.Folio='12'. It asks for page 1 with one item per page, so at
            // most one row comes back.
            var fG = service.ListaSelAll(pagina: 1, itemXPagina: 1, where: "Detalle_Pagos_Paciente.Folio='" + id + "'", ordenadoPor: "");
            // First throws InvalidOperationException when the page is empty, so an id with no
            // matching row ends in an exception rather than a 200.
            var row = fG.Detalle_Pagos_Pacientes.First();

            // Copies the listed fields into a fresh object so that only they carry values in the
            // reply. Every property not assigned below keeps its default.
            Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente table = new Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente();

            table.Folio = row.Folio;
            table.Suscripcion = row.Suscripcion;
            table.Suscripcion_Planes_de_Suscripcion = row.Suscripcion_Planes_de_Suscripcion;
            table.Concepto_de_Pago = row.Concepto_de_Pago;
            table.Fecha_de_Suscripcion = row.Fecha_de_Suscripcion;
            table.Numero_de_Pago = row.Numero_de_Pago;
            table.De_Total_de_Pagos = row.De_Total_de_Pagos;
            table.Fecha_Limite_de_Pago = row.Fecha_Limite_de_Pago;
            table.Recordatorio_dias = row.Recordatorio_dias;
            table.Forma_de_Pago = row.Forma_de_Pago;
            table.Forma_de_Pago_Formas_de_Pago = row.Forma_de_Pago_Formas_de_Pago;
            table.Fecha_de_Pago = row.Fecha_de_Pago;
            table.Estatus = row.Estatus;
            table.Estatus_Estatus_de_Pago = row.Estatus_Estatus_de_Pago;


            return Request.CreateResponse(HttpStatusCode.OK, table, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Pagos_PacienteGenerateID()
        {
            // Inserts an object holding only default values to get a new key from the service. The
            // key is returned as text and logged under sp_Detalle_Pagos_PacienteGenerateID. On a
            // ServiceException the entry uses key 0 as in Post.
            Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente table = new Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente();
            string result = "-1";

            try
            {
                result = Convert.ToString(service.Insert(table));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_PacienteGenerateID", new JavaScriptSerializer().Serialize(table));
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_PacienteGenerateID", new JavaScriptSerializer().Serialize(table));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            // The credentials come from the query string, and TokenManager turns them into the
            // headers for the call to GetAll. The JSON reply is deserialized into entities and
            // serialized again for the response. A failed remote call makes DownloadString throw a
            // WebException, which is not caught here.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var JsonToList = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, JsonToList, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as text, so 12 calls Get?id=12 on the same route prefix, and the
            // single JSON object returned is deserialized before being sent back.
            var item = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var JsonToEmp = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente>(item);
            return Request.CreateResponse(HttpStatusCode.OK, JsonToEmp, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Decodes the downloaded text as UTF-8, which matches the UTF-8 content written into
            // the response below.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are URI-escaped and added only when non-empty. With both empty, only
            // startRowIndex and maximumRows are sent.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote JSON is passed back unchanged as text/plain rather than parsed into
            // objects, so RowCount and the rows reach the caller exactly as the remote endpoint
            // produced them.
            var result = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };

            return result;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Marks the body as JSON so the remote Post can bind it to the entity. The remote
            // reply is returned as a string value without being parsed.
            client.Headers["Content-Type"] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Pagos_Paciente.Detalle_Pagos_Paciente emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);
            // Uses the body's Folio as the route id so the remote Put's check that id equals Folio
            // passes for this request.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE with an empty body, since the id travels in the query
            // string. The remote reply text is returned as a string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }
    }

}
