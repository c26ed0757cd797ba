/*
 * Serves HTTP endpoints that read, page, create, update and delete Formas_de_Pago records by
 * passing each call to the injected IFormas_de_PagoService. Reads return the service result as
 * JSON with status 200. Each write action calls the service first and then stores an audit entry
 * from BitacoraHelper.GetBitacora through ISpartan_Bitacora_SQLService, tagged with object_id and
 * a stored-procedure name. Failures answer 500 with the ServiceException message, and invalid
 * models answer 400 with the binding errors. The Tunnel actions write no audit entry: they call
 * this controller's own route on the host named by the DBBaseURL setting through WebClient,
 * authenticating with a header built from a user and password.
 */
using Zalrimex.Core.Classes.Formas_de_Pago;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Formas_de_Pago;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Net;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Data;

namespace Zalrimex.WebApi.Controllers
{
    public class Formas_de_PagoController : BaseApiController
    {
        /// <summary>
        /// Does all data access for this controller; it is set once in the constructor.
        /// </summary>
        private readonly IFormas_de_PagoService service;
        /// <summary>
        /// Receives one audit entry for each insert, update or delete attempt made outside the
        /// Tunnel actions.
        /// </summary>
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL that the Tunnel actions put directly in front of ApiControllerUrl with no
        /// separator, so it must end with a slash for the joined path to be valid.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Fixed identifier passed as the object id on every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44402; //ID del Objeto: Formas_de_Pago

        /// <summary>
        /// Static, so all instances share it; each constructor sets it to the same route prefix,
        /// which the Tunnel actions use.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Formas_de_PagoController(IFormas_de_PagoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer returns null and ToString throws, so
            // the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Formas_de_Pago";
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200; this action has no not-found
            // branch.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page; for example startRowIndex 1 and maximumRows 10 return at most ten
            // rows.
            var items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Replaces RowCount with the total for the same filter, ignoring order, so a client
            // can work out the page count from a single call.
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);

        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload chosen when the where and order query parameters are present; both reach
            // the service unchanged.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Post(Formas_de_Pago varFormas_de_Pago)
        {
            if (ModelState.IsValid)
            {
                // Holds "-1" until the successful path replaces it with the key returned by
                // Insert.
                var varResult = "-1";
                try
                {
                    varResult = Convert.ToString(service.Insert(varFormas_de_Pago));
                    // Convert.ToInt32 needs the string from Insert to be numeric; the audit entry
                    // records the new key, the submitted entity as JSON and true.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varResult),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsFormas_de_Pago",
                        new JavaScriptSerializer().Serialize(varFormas_de_Pago), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exc)
                {
                    // Logged with id 0 because no key was produced.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
                       BitacoraHelper.TypeSql.INSERT,
                       "sp_InsFormas_de_Pago",
                       new JavaScriptSerializer().Serialize(varFormas_de_Pago), true);
                    serviceBitacora.Insert(bitacora);
                    // Only ServiceException is caught here; any other exception leaves the action
                    // and is handled by the framework.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Uses each error's ErrorMessage, or the attached exception's message when that
                // text is empty. For example, two errors "A" and "B" are stored in the audit entry
                // as "A,B".
                var varResult = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
                   BitacoraHelper.TypeSql.INSERT,
                   "sp_InsFormas_de_Pago",
                   new JavaScriptSerializer().Serialize(varFormas_de_Pago), false, String.Join(",", varResult.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, varResult);
            }
        }

        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, Formas_de_Pago varFormas_de_Pago)
        {
            // The route id must equal Clave. On a mismatch with an otherwise valid model,
            // ModelState has no errors, so the else branch answers 400 with an empty list.
            if (ModelState.IsValid && id == varFormas_de_Pago.Clave)
            {
                var varResult = "-1";
                try
                {
                    varResult = Convert.ToString(service.Update(varFormas_de_Pago));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                          BitacoraHelper.TypeSql.UPDATE,
                          "sp_UpdFormas_de_Pago",
                          new JavaScriptSerializer().Serialize(varFormas_de_Pago), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exc)
                {
                    // Unlike the success entry, this one passes false and the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                                   BitacoraHelper.TypeSql.UPDATE,
                                   "sp_UpdFormas_de_Pago",
                                   new JavaScriptSerializer().Serialize(varFormas_de_Pago), false, exc.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var varResult = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                                   BitacoraHelper.TypeSql.UPDATE,
                                   "sp_UpdFormas_de_Pago",
                                   new JavaScriptSerializer().Serialize(varFormas_de_Pago), false, String.Join(",", varResult.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, varResult);
            }
        }

        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var varResult = "-1";
            try
            {
                // The service result is returned as text; the audit payload is the id alone,
                // serialized as JSON.
                varResult = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                      BitacoraHelper.TypeSql.DELETE,
                      "sp_DelFormas_de_Pago",
                      new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exc)
            {
                // The failed delete is logged under the requested id with false and the exception
                // message.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
                               BitacoraHelper.TypeSql.DELETE,
                               "sp_DelFormas_de_Pago",
                               new JavaScriptSerializer().Serialize(id), false, exc.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Formas_de_Pago varFormas_de_Pago_Datos_Generales)
        {
            var varResult = "-1";
            try
            {
                varResult = Convert.ToString(service.Update_Datos_Generales(varFormas_de_Pago_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varFormas_de_Pago_Datos_Generales.Clave,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdFormas_de_Pago",
                    new JavaScriptSerializer().Serialize(varFormas_de_Pago_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exc)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varFormas_de_Pago_Datos_Generales.Clave,
                               BitacoraHelper.TypeSql.UPDATE,
                               "sp_UpdFormas_de_Pago",
                               new JavaScriptSerializer().Serialize(varFormas_de_Pago_Datos_Generales), false, exc.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for one row matching the key. First throws InvalidOperationException when no
            // row matches, so an unknown id ends in an error rather than an empty result.
            Formas_de_Pago varResult = service.ListaSelAll(1, 1, "Formas_de_Pago.Clave='" + id + "'", "").Formas_de_Pagos.First();
            // A new object gets only Clave and Nombre, so every other property goes out at its
            // default value.
            Formas_de_Pago oItem = new Formas_de_Pago();
            oItem.Clave = varResult.Clave;
            oItem.Nombre = varResult.Nombre;
            return Request.CreateResponse(HttpStatusCode.OK, oItem, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage Formas_de_PagoGenerateID()
        {
            // Inserts an empty entity so the service assigns a key, which is returned to the
            // caller as text.
            var varFormas_de_Pago = new Formas_de_Pago();
            var varResult = "-1";
            try
            {
                varResult = Convert.ToString(service.Insert(varFormas_de_Pago));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varResult),
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Formas_de_PagoGenerateID",
                    new JavaScriptSerializer().Serialize(varFormas_de_Pago), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exc)
            {
                // Logged with id 0 because no key was produced.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
                   BitacoraHelper.TypeSql.INSERT,
                   "sp_Formas_de_PagoGenerateID",
                   new JavaScriptSerializer().Serialize(varFormas_de_Pago), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each Tunnel action calls this same controller over HTTP on the DBBaseURL host, using
            // a header that TokenManager builds from the given user and password instead of the
            // current request's authorization.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status, and that exception is
            // not caught here.
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is turned into objects and written out again through this API's JSON
            // formatter.
            var lstFormas_de_Pago = new JavaScriptSerializer().Deserialize<List<Formas_de_Pago>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lstFormas_de_Pago, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var objFormas_de_Pago = new JavaScriptSerializer().Deserialize<Formas_de_Pago>(json);
            return Request.CreateResponse(HttpStatusCode.OK, objFormas_de_Pago, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 decoding keeps non-ASCII text in the downloaded JSON intact.
            WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are added only when non-empty and are escaped with EscapeDataString,
            // so "a b" is sent as "a%20b".
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex +
                "&maximumRows=" + maximumRows + ((string.IsNullOrEmpty(Where)) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) + ((string.IsNullOrEmpty(Order)) ? "" : ("&Order=" + Uri.EscapeDataString(Order))));
            // The remote body is relayed as plain text without parsing, so paging fields such as
            // RowCount pass through as received.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Formas_de_Pago emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the remote Post can bind it to a Formas_de_Pago.
            client.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // UploadString returns the raw response body. Passing it to CreateResponse encodes it
            // again as a JSON string, so a remote body of "5" reaches the client with its quotes
            // escaped.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Formas_de_Pago emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The id in the query comes from emp.Clave, so the remote Put's check that id equals
            // Clave holds.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; only the id in the query string is used.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
