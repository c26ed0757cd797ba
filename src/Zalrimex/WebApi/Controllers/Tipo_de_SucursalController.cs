/*
 * Exposes HTTP endpoints to read, page, create, update and delete Tipo_de_Sucursal records through
 * an injected service, and writes one bitácora log entry through a second service for each write
 * attempt. Each write endpoint calls the record service first, then builds a log entry with
 * BitacoraHelper from the request, the object id, the record key, the operation type, a procedure
 * name and the JSON of the payload. Read endpoints return the service result as JSON with status
 * 200. The Tunnel region calls this controller's own endpoints over HTTP at the configured base
 * URL, getting an authentication header from a user and password.
 */
using Zalrimex.Core.Classes.Tipo_de_Sucursal;
using Zalrimex.Services.Tipo_de_Sucursal;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_de_SucursalController : BaseApiController
    {
        /// <summary>
        /// Handles every read and write of Tipo_de_Sucursal rows; the controller adds no data logic
        /// of its own.
        /// </summary>
        private ITipo_de_SucursalService service;
        /// <summary>
        /// Receives the log entries built after each insert, update, delete or ID generation, on
        /// both success and failure.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// The fixed number passed as object id to every log entry this controller writes.
        /// </summary>
        static int object_id = 44594;
        /// <summary>
        /// Root URL for the Tunnel calls, read from the DBBaseURL app setting when the controller
        /// is constructed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every instance shares it; each construction sets it again to the same route,
        /// which the Tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Tipo_de_SucursalController(ITipo_de_SucursalService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer yields null and ToString throws a
            // NullReferenceException, so no request can reach this controller.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_de_Sucursal";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Tipo_de_Sucursal varTipo_de_Sucursal = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Sucursal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_de_Sucursal> listTipo_de_Sucursal = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, listTipo_de_Sucursal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Runs the paged query and the count query separately with the same filter; RowCount
            // holds the total number of matching rows, not the size of the returned page.
            Tipo_de_SucursalPagingModel Tipo_de_SucursalModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Tipo_de_SucursalModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Tipo_de_SucursalModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Sucursal> listTipo_de_Sucursal = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, listTipo_de_Sucursal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Tipo_de_Sucursal> listTipo_de_Sucursal = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, listTipo_de_Sucursal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Sucursal varTipo_de_Sucursal)
        {
            // When the model is invalid, the service is never called and the log entry records the
            // validation messages instead.
            if (ModelState.IsValid)
            {
                // Keeps "-1" if Insert throws; on success it holds the new key as text, which is
                // parsed back to an int for the log entry and returned to the caller.
                string strLastIdentity = "-1";
                try
                {
                    strLastIdentity = Convert.ToString(service.Insert(varTipo_de_Sucursal));
                    //guardar en la bitácora 
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strLastIdentity), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), true);
                    // This runs inside the try, so a ServiceException from the log insert is also
                    // caught and answered with 500 after the record already exists.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //guardar en la bitácora de errores
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    // Only ServiceException is turned into a 500 here; any other exception type
                    // leaves the method unhandled.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strLastIdentity, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //guardar en la bitácora de errores
                List<string> listInvalidStateModel = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), false, string.Join(",", listInvalidStateModel.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.BadRequest, listInvalidStateModel);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Sucursal varTipo_de_Sucursal)
        {
            // The route id must equal the body's Clave as well as the model being valid. A valid
            // body whose Clave differs from id also ends in 400, but its error list has no entry
            // for the mismatch and may be empty.
            if (ModelState.IsValid && id == varTipo_de_Sucursal.Clave)
            {
                string strLastIdentity = "-1";
                try
                {
                    // The service's return value is passed back as text in the 200 response; the
                    // log entry always uses the route id as the record key.
                    strLastIdentity = Convert.ToString(service.Update(varTipo_de_Sucursal));
                    //guardar en la bitácora 
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //guardar en la bitácora de errores
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), false, ex.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strLastIdentity, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //guardar en la bitácora de errores
                List<string> listInvalidStateModel = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), false, string.Join(",", listInvalidStateModel.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, listInvalidStateModel);

            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strLastIdentity = "-1";
            try
            {
                // The id alone is serialized as the log payload, since no body is sent for a
                // delete.
                strLastIdentity = Convert.ToString(service.Delete(id));
                //guardar en la bitácora 
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Sucursal", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //guardar en la bitácora de errores
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Sucursal", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strLastIdentity, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Takes the key from the body's Clave rather than the route, does not check ModelState,
        /// and calls Update_Datos_Generales while logging under the same procedure name as the full
        /// Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Sucursal varTipo_de_Sucursal_Datos_Generales)
        {

            string strLastIdentity = "-1";
            try
            {
                strLastIdentity = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Sucursal_Datos_Generales));
                //guardar en la bitácora 
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Sucursal_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal_Datos_Generales), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //guardar en la bitácora de errores
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Sucursal_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Sucursal", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strLastIdentity, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with a filter on Clave and a one-row page to fetch a single
            // record; the id is an int, so the filter text is only digits. If nothing matches,
            // First throws InvalidOperationException.
            Tipo_de_Sucursal varTipo_de_Sucursal = service.ListaSelAll(1, 1, "Tipo_de_Sucursal.Clave='" + id.ToString() + "'", "").Tipo_de_Sucursals.First<Tipo_de_Sucursal>();


            //Regresa sólo los necesarios
            Tipo_de_Sucursal varTipo_de_Sucursal_Datos_Generales = new Tipo_de_Sucursal();


            varTipo_de_Sucursal_Datos_Generales.Clave = varTipo_de_Sucursal.Clave;





            varTipo_de_Sucursal_Datos_Generales.Descripcion = varTipo_de_Sucursal.Descripcion;





            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Sucursal_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// A GET that writes: it inserts an empty Tipo_de_Sucursal so the service assigns a new
        /// key, logs it, and returns that key as text.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_SucursalGenerateID()
        {
            Tipo_de_Sucursal varTipo_de_Sucursal = new Tipo_de_Sucursal();
            string strLastIdentity = "-1";
            try
            {
                // The empty object carries no Clave, so the returned value is the only way the
                // caller learns the new key.
                strLastIdentity = Convert.ToString(service.Insert(varTipo_de_Sucursal));
                //guardar en la bitácora 
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strLastIdentity), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_SucursalGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //guardar en la bitácora de errores
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_SucursalGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Sucursal), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strLastIdentity, Configuration.Formatters.JsonFormatter);
        }




        #region Tunnel

        /// <summary>
        /// The Tunnel methods carry no Authorize attribute; each one turns the user and password
        /// into an authentication header and calls the matching endpoint at baseApi plus
        /// ApiControllerUrl.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // WebClient throws a WebException when the target replies with a non-success status,
            // so such a failure is not passed through as a response from this method.
            string results = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer ser = new JavaScriptSerializer();
            // The JSON returned by GetAll is parsed into a list and serialized again with this
            // controller's JSON formatter.
            List<Tipo_de_Sucursal> returnlist = ser.Deserialize<List<Tipo_de_Sucursal>>(results);
            return Request.CreateResponse(HttpStatusCode.OK, returnlist, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            string results = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());


            JavaScriptSerializer ser = new JavaScriptSerializer();
            // The parsed Get response is passed back as JSON.
            Tipo_de_Sucursal returnlist = ser.Deserialize<Tipo_de_Sucursal>(results);
            return Request.CreateResponse(HttpStatusCode.OK, returnlist, Configuration.Formatters.JsonFormatter);
        }



        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            //para que no devuelva los ? encodear en utf8
            client.Encoding = Encoding.UTF8;

            // Where and Order are added only when non-empty and are escaped with EscapeDataString,
            // so characters such as quotes, spaces or ampersands in a filter reach ListaSelAll
            // intact.
            string results = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Returns the paging JSON text as it came, with a text/plain content type, without
            // parsing it.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(results, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Sucursal emp, string user, string password)
        {
            var request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Setting Content-Type lets the target Post bind the uploaded text as a JSON
            // Tipo_de_Sucursal.
            request.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            var urlEncodedJson = ser.Serialize(emp);

            var results = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", urlEncodedJson);

            // The Post response body is already JSON text, and it is wrapped again here as a JSON
            // string.
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Sucursal emp, string user, string password)
        {
            var request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer ser = new JavaScriptSerializer();
            var urlEncodedJson = ser.Serialize(emp);

            // The Id in the query comes from emp.Clave, so the target Put finds the route id equal
            // to the body's Clave and can pass its check.
            var results = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", urlEncodedJson);

            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            // An empty string is uploaded because UploadString needs a body argument even for
            // DELETE; the target Delete reads only the id from the query.
            var results = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            // As with PostTunnel, the target's JSON response text is returned as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        #endregion Tunnel
    }
}
