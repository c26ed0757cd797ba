/*
 * Exposes Estatus_Padecimiento records over ASP.NET Web API. Reads go straight to
 * IEstatus_PadecimientoService and are returned as JSON. Each write (insert, update, delete, ID
 * generation) calls the service and then writes an audit entry through
 * ISpartan_Bitacora_SQLService, built by BitacoraHelper.GetBitacora. The entry is marked as
 * succeeded on success, or failed with the error text on a ServiceException, in which case the
 * client gets a 500. The tunnel actions repeat the CRUD calls over HTTP against baseApi plus
 * ApiControllerUrl. They authenticate with a header that TokenManager builds from the user and
 * password passed in the query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Services.Estatus_Padecimiento;
using ET = Zalrimex.Core.Classes.Estatus_Padecimiento;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Configuration;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_PadecimientoController : BaseApiController
    {
        private IEstatus_PadecimientoService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Entity identifier stamped on every audit entry this controller writes, so all of them
        /// share one object id.
        /// </summary>
        private static int object_id = 44316;
        /// <summary>
        /// Prefix for every tunnel URL, read from configuration once per controller instance.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances, and each constructor call sets it again to the
        /// same value. Tunnel URLs are built by plain concatenation, so DBBaseURL must end with a
        /// slash: a base ending in "/" plus "api/Estatus_Padecimiento" plus "/GetAll" gives a
        /// well-formed path.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

        public Estatus_PadecimientoController(IEstatus_PadecimientoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // DBBaseURL must exist in appSettings: a missing key returns null, ToString then
            // throws, and the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Padecimiento";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Returns 200 with whatever GetByKey yields, since this action has no separate
            // not-found branch.
            ET.Estatus_Padecimiento Estatus_PadecimientoData = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_PadecimientoData, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<ET.Estatus_Padecimiento> Estatus_PadecimientoData = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_PadecimientoData, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where="", string order="")
        {
            // Fetches one page of rows, then issues a second query for the total under the same
            // filter. For example, startRowIndex 1 with maximumRows 10 and 35 matching rows
            // returns 10 rows and a RowCount of 35, so the client can work out that there are 4
            // pages.
            ET.Estatus_PadecimientoPagingModel Estatus_PadecimientoData = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Estatus_PadecimientoData.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_PadecimientoData, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        // GET ALL WITH FOREIGN KEYS
        public HttpResponseMessage GetAllComplete()
        {
            IList<ET.Estatus_Padecimiento> Estatus_PadecimientoData = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_PadecimientoData, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        // GET ALL FILTERED
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are handed to the service unchanged.
            IList<ET.Estatus_Padecimiento> Estatus_PadecimientoData = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_PadecimientoData, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        // POST
        public HttpResponseMessage Post(ET.Estatus_Padecimiento varEstatus_Padecimiento)
        {
           
           
            // Only a valid bound model reaches the service. Otherwise the failure branch below
            // audits the errors and returns 400.
            if (ModelState.IsValid)
            {
                // Stays "-1" unless the insert returns, so it never reaches the 200 response with
                // that value.
                string result = "-1";
                try
                {                
                    // The service result is turned into a string for the response and parsed back
                    // to an int for the audit key. If Insert returns 57, the client receives "57"
                    // and the audit entry is keyed 57. This requires a numeric result.
                    result = Convert.ToString(service.Insert(varEstatus_Padecimiento));

                    var bitacora = BitacoraHelper.GetBitacora(
                        request: Request,
                        objectId: object_id,
                        objectKeyValue: Convert.ToInt32(result),
                        sqlStatement: BitacoraHelper.TypeSql.INSERT,
                        storedProcedureName: "sp_InsEstatus_Padecimiento",
                        jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                        transactionSucceeded: true,
                        cadenaError: null
                       );

                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {

                    // No key exists after a failed insert, so the failure entry is keyed 0. The
                    // submitted entity is still serialized to keep what was attempted.
                    var bitacora = BitacoraHelper.GetBitacora(
                       request: Request,
                       objectId: object_id,
                       objectKeyValue: 0,
                       sqlStatement: BitacoraHelper.TypeSql.INSERT,
                       storedProcedureName: "sp_InsEstatus_Padecimiento",
                       jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                       transactionSucceeded: false,
                       cadenaError: e.Message
                      );

                    serviceBitacora.Insert(bitacora);
                    // The client receives only the exception message as the body of a 500.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every property's binding errors into one list. When a validation
                // message is empty, the exception message is used instead, as with a value that
                // failed type conversion. Two errors "a" and "b" are stored in the audit entry as
                // "a,b", and the list itself is sent back.
                List<string> errorMessages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();


                var bitacora = BitacoraHelper.GetBitacora(
                        request: Request,
                        objectId: object_id,
                        objectKeyValue: 0,
                        sqlStatement: BitacoraHelper.TypeSql.INSERT,
                        storedProcedureName: "sp_InsEstatus_Padecimiento",
                        jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                        transactionSucceeded: false,
                        cadenaError: string.Join(",", errorMessages.ToArray())
                       );

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessages);
            }
        }
        [Authorize]
        // PUT
        [HttpPut]
        public HttpResponseMessage Put(int id, ET.Estatus_Padecimiento varEstatus_Padecimiento)
        {
            // The route id must equal the body's Clave. On a mismatch with an otherwise valid
            // model, the else branch runs with an empty error list, so the client gets 400 with []
            // and the audit error text is empty.
            if (ModelState.IsValid && id == varEstatus_Padecimiento.Clave)
            {
                string result = "-1";
                try
                {                   
                    result = Convert.ToString(service.Update(varEstatus_Padecimiento));
                    
                    // The route id is used as the audit key on both success and failure, because
                    // it is known before the update runs.
                    var bitacora = BitacoraHelper.GetBitacora(
                          request: Request,
                          objectId: object_id,
                          objectKeyValue: id,
                          sqlStatement: BitacoraHelper.TypeSql.UPDATE,
                          storedProcedureName: "sp_UpdEstatus_Padecimiento",
                          jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                          transactionSucceeded: true,
                          cadenaError: null
                         );

                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {

                    var bitacora = BitacoraHelper.GetBitacora(
                           request: Request,
                           objectId: object_id,
                           objectKeyValue: id,
                           sqlStatement: BitacoraHelper.TypeSql.UPDATE,
                           storedProcedureName: "sp_UpdEstatus_Padecimiento",
                           jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                           transactionSucceeded: false,
                           cadenaError: e.Message
                          );

                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errorMessages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                var bitacora = BitacoraHelper.GetBitacora(
                       request: Request,
                       objectId: object_id,
                       objectKeyValue: id,
                       sqlStatement: BitacoraHelper.TypeSql.UPDATE,
                       storedProcedureName: "sp_UpdEstatus_Padecimiento",
                       jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento),
                       transactionSucceeded: false,
                       cadenaError: string.Join(",", errorMessages.ToArray())
                      );

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessages);
            }
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            // Has no model to validate, so only a ServiceException leads to the failure path. The
            // audit JSON is just the serialized id, so id 12 is stored as "12".
            string result = "-1";
            try
            {                   
                result = Convert.ToString(service.Delete(id));

                var bitacora = BitacoraHelper.GetBitacora(
                      request: Request,
                      objectId: object_id,
                      objectKeyValue: id,
                      sqlStatement: BitacoraHelper.TypeSql.DELETE,
                      storedProcedureName: "sp_DelEstatus_Padecimiento",
                      jsonCadena: new JavaScriptSerializer().Serialize(id),
                      transactionSucceeded: true,
                      cadenaError: null
                     );

                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {

                var bitacora = BitacoraHelper.GetBitacora(
                       request: Request,
                       objectId: object_id,
                       objectKeyValue: id,
                       sqlStatement: BitacoraHelper.TypeSql.DELETE,
                       storedProcedureName: "sp_DelEstatus_Padecimiento",
                       jsonCadena: new JavaScriptSerializer().Serialize(id),
                       transactionSucceeded: false,
                       cadenaError: e.Message
                      );

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        // PUT
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(ET.Estatus_Padecimiento varEstatus_Padecimiento_Datos_Generales)
        {
            #region CONNECTED ENVIRONMENT
            // Unlike Put, this action has no ModelState or id check. The audit key comes from the
            // body's Clave, and the entry reuses the full-update procedure name.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varEstatus_Padecimiento_Datos_Generales));
                
                var bitacora = BitacoraHelper.GetBitacora(
                          request: Request,
                          objectId: object_id,
                          objectKeyValue: varEstatus_Padecimiento_Datos_Generales.Clave,
                          sqlStatement: BitacoraHelper.TypeSql.UPDATE,
                          storedProcedureName: "sp_UpdEstatus_Padecimiento",
                          jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento_Datos_Generales),
                          transactionSucceeded: true,
                          cadenaError: null
                         );

                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {

                var bitacora = BitacoraHelper.GetBitacora(
                         request: Request,
                         objectId: object_id,
                         objectKeyValue: varEstatus_Padecimiento_Datos_Generales.Clave,
                         sqlStatement: BitacoraHelper.TypeSql.UPDATE,
                         storedProcedureName: "sp_UpdEstatus_Padecimiento",
                         jsonCadena: new JavaScriptSerializer().Serialize(varEstatus_Padecimiento_Datos_Generales),
                         transactionSucceeded: false,
                         cadenaError: e.Message
                        );

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            #endregion
        }
        [Authorize]
        // GET Datos_Generales
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a single-row page filtered by Clave. The filter text is built by
            // concatenating the int, so id 7 becomes Estatus_Padecimiento.Clave='7'. First then
            // takes that row from the returned page.
            ET.Estatus_Padecimiento Estatus_PadecimientoData = service.ListaSelAll(1, 1, "Estatus_Padecimiento.Clave='" + id + "'").Estatus_Padecimientos.First();
            // A new instance receives only Clave and Descripcion, so every other property in the
            // response keeps its default value.
            ET.Estatus_Padecimiento onlyDatos_GeneralesData = new ET.Estatus_Padecimiento();
            onlyDatos_GeneralesData.Clave = Estatus_PadecimientoData.Clave; onlyDatos_GeneralesData.Descripcion = Estatus_PadecimientoData.Descripcion; return Request.CreateResponse(HttpStatusCode.OK, onlyDatos_GeneralesData, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_PadecimientoGenerateID()
        {
            #region CONNECTED ENVIRONMENT
            // Inserts an entity with every property left at its default, so the service produces a
            // new key, which is returned to the caller. This creates a row even though the action
            // answers GET. The audit entry records the GenerateID procedure name, although
            // service.Insert is what runs.
            ET.Estatus_Padecimiento e = new ET.Estatus_Padecimiento();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(e));

                var bitacora= BitacoraHelper.GetBitacora(
                    request: Request,
                    objectId: object_id,
                    objectKeyValue: Convert.ToInt32(result) ,
                    sqlStatement: BitacoraHelper.TypeSql.INSERT,
                    storedProcedureName: "sp_Estatus_PadecimientoGenerateID",
                    jsonCadena: new JavaScriptSerializer().Serialize(e),
                    transactionSucceeded: true,
                    cadenaError: null
                   );

                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(
                       request: Request,
                       objectId: object_id,
                       objectKeyValue: 0,
                       sqlStatement: BitacoraHelper.TypeSql.INSERT,
                       storedProcedureName: "sp_Estatus_PadecimientoGenerateID",
                       jsonCadena: new JavaScriptSerializer().Serialize(e),
                       transactionSucceeded: false,
                       cadenaError: ex.Message
                      );

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            #endregion
        }
        #region tunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The caller's user and password are exchanged for an authentication header, and the
            // request goes to the configured base API. WebClient throws WebException on a
            // non-success status, so an error from the target is not passed through as a response.
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            string result = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var js = new JavaScriptSerializer();
            // The downloaded JSON is deserialized into entities and then serialized again by this
            // API's JSON formatter.
            var JParent = js.Deserialize<List<ET.Estatus_Padecimiento>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, JParent, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            string result = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var js = new JavaScriptSerializer();
            var JParent = js.Deserialize<ET.Estatus_Padecimiento>(result);
            return Request.CreateResponse(HttpStatusCode.OK, JParent, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 decoding keeps non-ASCII text in the downloaded page intact.
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };
            // Where and Order are escaped so that characters such as '=' or '&' stay inside their
            // query values, and each one is left out entirely when it is null or empty.
            string result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The page JSON is passed through as text/plain without being parsed, so RowCount and
            // the rows reach the caller exactly as the target produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(ET.Estatus_Padecimiento emp, string user, string password)
        {
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // Declares a JSON body so the target's Post action can bind it to an entity.
            webClient.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            // The target's response body, for example its new key, is wrapped as a JSON string in
            // a 200.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(ET.Estatus_Padecimiento emp, string user, string password)
        {
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            webClient.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // Taking the id from emp.Clave ensures the target Put's id-equals-Clave check passes.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body, since the target reads the id from the query
            // string.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
