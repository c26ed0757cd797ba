/*
 * Exposes payment-detail records over ASP.NET Web API by passing each request to the injected
 * detail service and returning the result through the JSON formatter. Every write (insert, update,
 * delete, general-data update, ID generation) also writes a log row through the log service, built
 * by BitacoraHelper with this controller's object_id, a success flag and any error text. The
 * Tunnel actions take a user and password, get authentication headers from TokenManager, and call
 * this controller's own routes at the DBBaseURL base over WebClient, then relay what comes back.
 * The per-instance baseApi and the static ApiControllerUrl are both set in the constructor, and
 * every tunnel URL is built from them.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Detalle_Pagos_Empresa;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Pagos_Empresa;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Pagos_EmpresaController : BaseApiController
    {
        /// <summary>
        /// Passed as the object id to every BitacoraHelper.GetBitacora call in this controller, so
        /// all of its log rows carry the same value.
        /// </summary>
        private static int object_id = 44411;
        IDetalle_Pagos_EmpresaService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// If the DBBaseURL app setting is missing, the AppSettings indexer returns null and
        /// ToString throws, so the controller cannot be constructed. ApiControllerUrl is static and
        /// is rewritten with the same value on every construction.
        /// </summary>
        public Detalle_Pagos_EmpresaController(IDetalle_Pagos_EmpresaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/" + "Detalle_Pagos_Empresa";

        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns for the key is sent back with 200. No not-found branch
            // exists here.
            Detalle_Pagos_Empresa varDetalle_Pagos_Empresa = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Pagos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Pagos_Empresa> list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two separate service calls that share the same
            // where text. So RowCount is the number of filtered rows, not the page size. For
            // example, 45 matching rows with maximumRows 10 gives at most 10 items and a RowCount
            // of 45.
            Detalle_Pagos_EmpresaPagingModel list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            list.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but it calls SelAllComplete instead of SelAll.
            IList<Detalle_Pagos_Empresa> list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service exactly as the client sent them.
            IList<Detalle_Pagos_Empresa> list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Pagos_Empresa varDetalle_Pagos_Empresa)
        {
            // An invalid model never reaches the service. It is logged as a failed INSERT with id
            // 0 and answered with 400.
            if (ModelState.IsValid)
            {
                string response = "-1";
                try
                {
                    // The service result is turned into a string for the response, and that same
                    // string is parsed back with Convert.ToInt32 as the log record id. A
                    // non-numeric result would therefore throw.
                    response = Convert.ToString(service.Insert(varDetalle_Pagos_Empresa));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), true, null);
                    // The log insert is inside the try block, so a ServiceException from logging
                    // also goes to the catch. That writes a second, failed log entry and returns
                    // 500.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                    // A failed insert has no new key, so the log entry uses id 0 and stores the
                    // exception message. Exceptions other than ServiceException are not caught
                    // here.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), false, se.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each ModelState error gives one string: its ErrorMessage, or the message of its
                // Exception when ErrorMessage is empty. Two bad fields give a two-item list, which
                // is joined with commas for the log and returned as an array with 400.
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Pagos_Empresa varDetalle_Pagos_Empresa)
        {

            // The route id must equal the body's Folio. A valid model with a different Folio still
            // falls into the 400 branch, where errorList is empty, so the log text is empty and
            // the response is an empty list.
            if (ModelState.IsValid && id == varDetalle_Pagos_Empresa.Folio)
            {
                string response = "-1";
                try
                {
                    response = Convert.ToString(service.Update(varDetalle_Pagos_Empresa));
                    // The route id is logged, which here equals Folio because of the check above.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), false, se.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete does no validation. The serialized id is the only payload stored in the log.
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(id), false, se.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action has no ModelState check and no route id. The log key comes from
        /// the body's Folio, and the entry uses the same procedure name and UPDATE type as Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Pagos_Empresa varDetalle_Pagos_Empresa_Datos_Generales)
        {
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Update_Datos_Generales(varDetalle_Pagos_Empresa_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The paging query is used with page arguments 1 and 1 and a filter on Folio built
            // from id. First throws InvalidOperationException if no row matches.
            Detalle_Pagos_Empresa varDetalle_Pagos_Empresa = service.ListaSelAll(1, 1, "Detalle_Pagos_Empresa.Folio='" + id + "'", "").Detalle_Pagos_Empresas.First();
            // Only the general-data fields are copied onto a fresh object, so every other property
            // keeps the default of a new Detalle_Pagos_Empresa. Each paired property, such as
            // Suscripcion and Suscripcion_Planes_de_Suscripcion, is copied along with its base
            // field.
            Detalle_Pagos_Empresa temp = new Detalle_Pagos_Empresa();
            temp.Folio = varDetalle_Pagos_Empresa.Folio;
            temp.Suscripcion = varDetalle_Pagos_Empresa.Suscripcion;
            temp.Suscripcion_Planes_de_Suscripcion = varDetalle_Pagos_Empresa.Suscripcion_Planes_de_Suscripcion;
            temp.Concepto_de_Pago = varDetalle_Pagos_Empresa.Concepto_de_Pago;
            temp.Fecha_de_Suscripcion = varDetalle_Pagos_Empresa.Fecha_de_Suscripcion;
            temp.Numero_de_Pago = varDetalle_Pagos_Empresa.Numero_de_Pago;
            temp.De_Total_de_Pagos = varDetalle_Pagos_Empresa.De_Total_de_Pagos;
            temp.Fecha_Limite_de_Pago = varDetalle_Pagos_Empresa.Fecha_Limite_de_Pago;
            temp.Recordatorio_dias = varDetalle_Pagos_Empresa.Recordatorio_dias;
            temp.Forma_de_Pago = varDetalle_Pagos_Empresa.Forma_de_Pago;
            temp.Forma_de_Pago_Formas_de_Pago = varDetalle_Pagos_Empresa.Forma_de_Pago_Formas_de_Pago;
            temp.Fecha_de_Pago = varDetalle_Pagos_Empresa.Fecha_de_Pago;
            temp.Estatus = varDetalle_Pagos_Empresa.Estatus;
            temp.Estatus_Estatus_de_Pago = varDetalle_Pagos_Empresa.Estatus_Estatus_de_Pago;
            temp.Cantidad = varDetalle_Pagos_Empresa.Cantidad;
            return Request.CreateResponse(HttpStatusCode.OK, temp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Pagos_EmpresaGenerateID()
        {
            // An empty new object is inserted only to get a key back. The key is returned as a
            // string and logged under the GenerateID procedure name.
            Detalle_Pagos_Empresa varDetalle_Pagos_Empresa = new Detalle_Pagos_Empresa();
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Insert(varDetalle_Pagos_Empresa));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Empresa), false, se.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// The tunnel actions carry no [Authorize] attribute. Authentication happens only on the
        /// outgoing call, using the headers TokenManager builds from the supplied user and
        /// password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The URL is baseApi followed by "api/Detalle_Pagos_Empresa/GetAll", so DBBaseURL must
            // end with a slash for the path to join correctly. A non-success status from the
            // downstream call surfaces as an uncaught WebException.
            var json = client.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            // The downstream JSON is deserialized into typed objects and serialized again by the
            // JSON formatter. It is not passed through as text.
            List<Detalle_Pagos_Empresa> list = new JavaScriptSerializer().Deserialize<List<Detalle_Pagos_Empresa>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var json = client.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Detalle_Pagos_Empresa temp = new JavaScriptSerializer().Deserialize<Detalle_Pagos_Empresa>(json);
            return Request.CreateResponse(HttpStatusCode.OK, temp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 explicitly. The others use WebClient's default encoding.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty, and each is escaped. For example,
            // Where "Folio=5" becomes "&Where=Folio%3D5".
            var json = client.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) + (string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order))));
            // The downstream paging JSON is returned unchanged as text/plain, without being
            // parsed.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Pagos_Empresa emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This line must follow the Headers assignment above, because assigning Headers
            // replaces the whole collection and would drop a Content-Type set earlier.
            client.Headers["Content-Type"] = "application/json";
            string dataString = new JavaScriptSerializer().Serialize(emp);
            // The downstream body (Post's result string) is wrapped again by the JSON formatter,
            // so the caller receives a JSON string that contains JSON text.
            string result = client.UploadString(new System.Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", dataString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Pagos_Empresa emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string dataString = new JavaScriptSerializer().Serialize(emp);
            // The Id query value is taken from emp.Folio, which satisfies Put's check that the
            // route id equals the body's Folio.
            string result = client.UploadString(new System.Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", dataString);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // The DELETE is sent through UploadString with an empty body. The id travels only in
            // the query string.
            var result = client.UploadString(new System.Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
