/*
 * Serves HTTP endpoints for Registro records by passing each call to the injected IRegistroService
 * and, for each write, storing a log entry built by BitacoraHelper.GetBitacora through the
 * Spartan_Bitacora_SQL service. Writes share one shape: the service call runs inside a try, and a
 * log entry is written after it succeeds or in the catch when a ServiceException escapes. The
 * response is 200 with the service's result as a string, 500 with the exception message, or 400
 * with model state errors. The Tunnel methods instead call this same controller over HTTP at the
 * configured base URL plus ApiControllerUrl, using headers that TokenManager builds from the
 * supplied user and password, and relay what comes back.
 */
using Zalrimex.Core.Classes.Registro;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Registro;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class RegistroController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier to every GetBitacora call in this controller, so all log
        /// entries written here carry the same value.
        /// </summary>
        private static int object_id = 44280;

        /// <summary>
        /// Both services arrive through the constructor; the controller only calls them and never
        /// creates them.
        /// </summary>
        private IRegistroService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;

        /// <summary>
        /// Static, so all instances share it; each constructor call reassigns the same path, and
        /// the Tunnel methods append an action name to it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        
        public RegistroController(IRegistroService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Calling ToString on a missing DBBaseURL key throws NullReferenceException, so the
            // controller cannot be constructed without that setting.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Registro";

        }

        // get by id
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, including null, is serialized and sent with status 200.
            Zalrimex.Core.Classes.Registro.Registro oRegistro = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        // get all
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var oRegistro = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Returns one page of rows; the where and order strings are passed to the service
            // unchanged.
            RegistroPagingModel oRegistro = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a second call that takes the same where filter but no paging,
            // so RowCount counts all matching rows rather than the rows in this page.
            oRegistro.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var oRegistro = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        // get all with search parameters
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var oRegistro = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        // post
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Registro.Registro varRegistro)
        {
            if (ModelState.IsValid)
            {
                string varReturn = "-1";                
                try
                {
                    // The insert result is stored as a string; the next statement parses it back
                    // with Convert.ToInt32 to use as the record key of the log entry.
                    varReturn = Convert.ToString(service.Insert(varRegistro));
                    //Insert into table of Spartan_Bitacora_SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varReturn), BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro", new JavaScriptSerializer().Serialize(varRegistro), true, null);
                    serviceBitacora.Insert(oLb);

                }
                catch (ServiceException ex)
                {
                    //Insert into table of Spartan_Bitacora_SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro", new JavaScriptSerializer().Serialize(varRegistro), true, null);
                    // No key was produced, so the log entry uses 0 as the record key.
                    serviceBitacora.Insert(oLb);

                    // Only ServiceException is caught here; any other exception propagates out of
                    // the action without a log entry.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varReturn ,
                        Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model state error into one list of strings, taking the exception
                // message when ErrorMessage is empty; two fields with one error each give a
                // two-item list.
                var oModelStateErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro", new JavaScriptSerializer().Serialize(varRegistro), false, string.Join(",", oModelStateErrors.ToArray()));
                // The log entry holds the errors joined by commas, for example "A,B", while the
                // 400 response returns the list itself.
                serviceBitacora.Insert(oLb);
                return Request.CreateResponse(HttpStatusCode.BadRequest, oModelStateErrors);
            }
        }

        // put
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Registro.Registro varRegistro)
        {
            // The route id must equal the body's Clave; a mismatch on an otherwise valid model
            // falls into the else branch and returns 400 with an empty error list.
            if (ModelState.IsValid && id == varRegistro.Clave)
            {
                string varReturn = "-1";
                try
                {
                    // The update result is returned as a string; the log entry uses the route id
                    // as its key, not the service result.
                    varReturn = Convert.ToString(service.Update(varRegistro));
                    //Insert into table of Spartan_Bitacora_SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro", new JavaScriptSerializer().Serialize(varRegistro), true, null);
                    serviceBitacora.Insert(oLb);
                }
                catch (ServiceException ex)
                {
                    //Insert into table of Spartan_Bitacora_SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro", new JavaScriptSerializer().Serialize(varRegistro), false, ex.Message);
                    // The failure entry stores false and the exception message before the 500
                    // response is returned.
                    serviceBitacora.Insert(oLb);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varReturn,
                        Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var oModelStateErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro", new JavaScriptSerializer().Serialize(varRegistro), false, string.Join(",", oModelStateErrors.ToArray()));
                serviceBitacora.Insert(oLb);

                return Request.CreateResponse(HttpStatusCode.BadRequest, oModelStateErrors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete runs no model validation; the id alone is sent to the service.
            string varReturn = "-1";
            try
            {
                varReturn = Convert.ToString(service.Delete(id));
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRegistro", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(oLb);
            }
            catch (ServiceException ex)
            {
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRegistro", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(oLb);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varReturn,
                    Configuration.Formatters.JsonFormatter);
        }

        // put datos generales
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Registro.Registro varRegistro_Datos_Generales)
        {
            // No model state or route id check happens here; the record key for the log comes from
            // the body's Clave.
            string varReturn = "-1";
            try
            {
                // Update_Datos_Generales is a separate service call, but its log entries use the
                // same procedure name as Put.
                varReturn = Convert.ToString(service.Update_Datos_Generales(varRegistro_Datos_Generales));

                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, 
object_id, 
varRegistro_Datos_Generales.Clave, 
BitacoraHelper.TypeSql.UPDATE, 
"sp_UpdRegistro", 
new JavaScriptSerializer().Serialize(varRegistro_Datos_Generales), 
true, 
null);
                serviceBitacora.Insert(oLb);
            }
            catch (ServiceException ex)
            {
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, varRegistro_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro", 
new JavaScriptSerializer().Serialize(varRegistro_Datos_Generales), 
false, 
ex.Message);
                serviceBitacora.Insert(oLb);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varReturn,
                        Configuration.Formatters.JsonFormatter);
        }

        // get datos generales
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter that matches one Clave and asks for one row; id 5 gives
            // Registro.Clave='5'. First throws InvalidOperationException when Registros is empty.
            Zalrimex.Core.Classes.Registro.Registro oRegistroSQL = service.ListaSelAll(1, 1, "Registro.Clave='" + id.ToString() + "'", "").Registros.First();

            // Only Clave and Descripcion are copied into a new Registro, so every other property
            // reaches the client with its default value.
            Zalrimex.Core.Classes.Registro.Registro oRegistro = new Zalrimex.Core.Classes.Registro.Registro();
            oRegistro.Clave = oRegistroSQL.Clave;
            oRegistro.Descripcion = oRegistroSQL.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, oRegistro, Configuration.Formatters.JsonFormatter);
        }

        // get last generated id 
        [Authorize]
        [HttpGet]
        public HttpResponseMessage RegistroGenerateID()
        {
            // An empty Registro is inserted so the service produces a new key; that key is
            // returned to the client and used as the log entry's record key.
            Zalrimex.Core.Classes.Registro.Registro oRegistro = new Zalrimex.Core.Classes.Registro.Registro();
            string varReturn = "-1";
            try
            {
                // A non-numeric result would make Convert.ToInt32 throw, and that exception is not
                // a ServiceException, so it propagates out of the action.
                varReturn = Convert.ToString(service.Insert(oRegistro));
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varReturn), BitacoraHelper.TypeSql.INSERT, "sp_RegistroGenerateID", new JavaScriptSerializer().Serialize(oRegistro), true, null);
                serviceBitacora.Insert(oLb);

            }
            catch (ServiceException ex)
            {
                //Insert into table of Spartan_Bitacora_SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oLb = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_RegistroGenerateID", new JavaScriptSerializer().Serialize(oRegistro), true, null);
                serviceBitacora.Insert(oLb);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varReturn, Configuration.Formatters.JsonFormatter);
        }


        // metodos



        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // This action has no [Authorize]; the forwarded request is authenticated with headers
            // TokenManager builds from the credentials passed in the query.
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            var wc = new WebClient() { Headers = headers };
            // The URL is plain concatenation, so DBBaseURL must end with '/'; for example, a base
            // of "host/" gives "host/api/Registro/GetAll".
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into a Registro list and then serialized again with
            // this controller's JSON formatter.
            var empl = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Registro.Registro>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, empl, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            var wc = new WebClient() { Headers = headers };
            // WebClient throws WebException when the remote call returns an error status, and
            // nothing here catches it.
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var empl = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Registro.Registro>(response);
            return Request.CreateResponse(HttpStatusCode.OK, empl, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            // The UTF-8 encoding setting makes DownloadString decode the response body as UTF-8.
            var wc = new WebClient() { Headers = headers, Encoding = Encoding.UTF8 };
            // Where and Order are appended only when non-empty and are escaped with
            // Uri.EscapeDataString, so spaces or quotes in a filter survive the query string.
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote body is relayed as text/plain without being deserialized, so the paging
            // JSON reaches the caller unchanged.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, Encoding.UTF8, "text/plain")
            };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Registro.Registro emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            var wc = new WebClient();
            wc.Headers = headers;
            // Content-Type is set after the header collection is assigned, so it is added to the
            // same collection that carries the authentication headers.
            wc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the remote response body as raw text, and that text is sent
            // back as the JSON value.
            var id = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Registro.Registro emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            var wc = new WebClient();
            wc.Headers = headers;
            wc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The body's Clave becomes the id query parameter, which meets Put's requirement that
            // the id equal Clave.
            var id = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);
            var wc = new WebClient();
            wc.Headers = headers;
            wc.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, and the remote response text
            // is returned unchanged as the JSON value.
            var response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

    }
}
