/*
 * Serves HTTP endpoints that read, page, insert, update and delete MS_Campos_por_Funcionalidad
 * records through the injected service, and writes an audit entry through the bitacora service for
 * every write action. Each write action follows the same order: call the service, build an entry
 * with BitacoraHelper.GetBitacora from this controller's object_id, a stored procedure name and
 * the JSON-serialized input, then insert that entry, on both success and ServiceException. Invalid
 * models are logged and answered with 400 and the gathered messages, and service exceptions with
 * 500 and the exception message. The Tunnel actions take a user and password, build auth headers
 * through TokenManager, and repeat the call over HTTP against baseApi plus ApiControllerUrl,
 * relaying the remote answer.
 */
using System;
using Zalrimex.Core.Classes.MS_Campos_por_Funcionalidad;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Http;
using System.Net;
using System.Web.Http.ModelBinding;
using Zalrimex.Services.MS_Campos_por_Funcionalidad;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using System.Data;
using oAuth.WebAPI.Consumer;
using static oAuth.WebApi.Helpers.BitacoraHelper;
using System.Text;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
    public class MS_Campos_por_FuncionalidadController : BaseApiController
    {
        private IMS_Campos_por_FuncionalidadService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Fixed number passed as the object identifier to every GetBitacora call in this
        /// controller, so all of its audit entries carry the same tag.
        /// </summary>
        private static int object_id = 44720;
        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor and used only as the prefix of
        /// the Tunnel URLs.
        /// </summary>
        public string baseApi;


        /// <summary>
        /// Static, so one value is shared by all instances; each constructor call sets it to the
        /// same route prefix that the Tunnel actions append to baseApi.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

        public MS_Campos_por_FuncionalidadController(IMS_Campos_por_FuncionalidadService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL key must exist: AppSettings returns null for a missing key, the
            // ToString call then throws, and the controller cannot be created.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Campos_por_Funcionalidad";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through unchanged, and whatever the service returns is sent
            // with status 200.
            MS_Campos_por_Funcionalidad Obj = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Obj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<MS_Campos_por_Funcionalidad> Objs = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Objs, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from the service first, and its RowCount is then replaced by a
            // separate count over the same where filter.
            MS_Campos_por_FuncionalidadPagingModel Objs = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Passing the same filter makes RowCount the size of the whole filtered set rather
            // than of this page, e.g. a 10-row page out of 57 matches reports 57.
            Objs.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<MS_Campos_por_Funcionalidad> Objs = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Objs, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload that passes the client's filter and sort text straight to the service.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<MS_Campos_por_Funcionalidad> Objs = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(MS_Campos_por_Funcionalidad varMS_Campos_por_Funcionalidad)
        {
            if (ModelState.IsValid)
            {
                // Only returned when no exception occurs, by which point it holds the service's
                // insert result as text.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varMS_Campos_por_Funcionalidad));
                    // The insert result is turned back into an int as the record key for the log
                    // entry; it must be numeric, since only ServiceException is caught below.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), TypeSql.INSERT, "sp_InsMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    // No record key exists after a failed insert, so the entry uses 0 as the key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, TypeSql.INSERT, "sp_InsMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), true);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model error contributes its ErrorMessage, or the message of its attached
                // Exception when ErrorMessage is empty, as happens when a value cannot be
                // converted during binding.
                List<string> errorlist = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The collected messages are joined with commas and stored as the detail of the
                // log entry.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, TypeSql.INSERT, "sp_InsMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), false, string.Join(",", errorlist.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorlist);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Campos_por_Funcionalidad varMS_Campos_por_Funcionalidad)
        {
            // Needs a valid model and a route id equal to the body's Folio; with id 5 and Folio 6
            // the call goes to the else branch and returns 400, with an empty error list if the
            // model itself was valid.
            if (ModelState.IsValid && id == varMS_Campos_por_Funcionalidad.Folio)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varMS_Campos_por_Funcionalidad));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TypeSql.UPDATE, "sp_UpdMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    // The entry keeps the route id and records the exception message as detail.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TypeSql.UPDATE, "sp_UpdMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), false, e.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Built the same way as in Post, so binding exceptions also produce readable
                // messages.
                List<string> errorlist = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TypeSql.UPDATE, "sp_UpdMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad), false, string.Join(",", errorlist.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorlist);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // There is no model to validate, so the serialized id (7 becomes "7") is the only
                // data logged.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TypeSql.DELETE, "sp_DelMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, TypeSql.DELETE, "sp_DelMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Campos_por_Funcionalidad varMS_Campos_por_Funcionalidad_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, this skips the ModelState check and the id match; the record is
                // identified only by the body's Folio.
                result = Convert.ToString(service.Update_Datos_Generales(varMS_Campos_por_Funcionalidad_Datos_Generales));
                // Logged under the same procedure name as Put, so both kinds of update look alike
                // in the audit log.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Campos_por_Funcionalidad_Datos_Generales.Folio, TypeSql.UPDATE, "sp_UpdMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Campos_por_Funcionalidad_Datos_Generales.Folio, TypeSql.UPDATE, "sp_UpdMS_Campos_por_Funcionalidad", new JavaScriptSerializer().Serialize(varMS_Campos_por_Funcionalidad_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row through the paging call with startRowIndex 1 and maximumRows 1 and a
            // Folio filter, e.g. id 12 gives MS_Campos_por_Funcionalidad.Folio='12'; First throws
            // InvalidOperationException when no row matches.
            MS_Campos_por_Funcionalidad varMS_Campos_por_Funcionalidad_Datos_Generales = service.ListaSelAll(1, 1, "MS_Campos_por_Funcionalidad.Folio='" + id + "'", "").MS_Campos_por_Funcionalidads.First();

            // Only Folio, Campo and Campo_Nombre_del_campo_en_MS are copied; every other property
            // of the response keeps the default of a new object.
            MS_Campos_por_Funcionalidad clone = new MS_Campos_por_Funcionalidad();
            clone.Folio = varMS_Campos_por_Funcionalidad_Datos_Generales.Folio;
            clone.Campo = varMS_Campos_por_Funcionalidad_Datos_Generales.Campo;
            clone.Campo_Nombre_del_campo_en_MS = varMS_Campos_por_Funcionalidad_Datos_Generales.Campo_Nombre_del_campo_en_MS;
            return Request.CreateResponse(HttpStatusCode.OK, clone, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage MS_Campos_por_FuncionalidadGenerateID()
        {
            // Inserts an empty object so the service assigns a new key, which is returned as text
            // for the client to use.
            MS_Campos_por_Funcionalidad Obj = new MS_Campos_por_Funcionalidad();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(Obj));


                // Logged under its own procedure name so key reservations can be told apart from
                // ordinary inserts.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), TypeSql.INSERT, "sp_MS_Campos_por_FuncionalidadGenerateID", new JavaScriptSerializer().Serialize(Obj), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, TypeSql.INSERT, "sp_MS_Campos_por_FuncionalidadGenerateID", new JavaScriptSerializer().Serialize(Obj), true);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Headers come from TokenManager for the given credentials, so the remote call runs
            // under that user rather than under this request's authorization.
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // baseApi is joined straight to the route prefix, so it must end with a slash; the
            // received JSON is deserialized and sent again through this API's JSON formatter.
            var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<MS_Campos_por_Funcionalidad> Objs = new JavaScriptSerializer().Deserialize<List<MS_Campos_por_Funcionalidad>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, Objs, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended as a query value to the remote Get action.
            var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            MS_Campos_por_Funcionalidad Obj = new JavaScriptSerializer().Deserialize<MS_Campos_por_Funcionalidad>(json);
            return Request.CreateResponse(HttpStatusCode.OK, Obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so non-ASCII text in the remote JSON is decoded correctly before it is
            // relayed.
            webClient.Encoding = Encoding.UTF8;

            // Where and Order are URI-escaped and left out when null or empty, e.g. 1, 10 and no
            // filter give /ListaSelAll?startRowIndex=1&maximumRows=10.
            var json = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote JSON is passed on unchanged as text/plain instead of being deserialized,
            // so the paging model is never rebuilt here.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Campos_por_Funcionalidad emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the remote Post bind the body to the model.
            webClient.Headers["Content-Type"] = "application/json";
            var JSON = new JavaScriptSerializer().Serialize(emp);
            // The remote response string is wrapped once more as a JSON string; a non-success
            // status makes WebClient throw a WebException, which is not caught here.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSON);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Campos_por_Funcionalidad emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var JSON = new JavaScriptSerializer().Serialize(emp);
            // The body's Folio supplies the Id query value, so the remote Put's id and Folio
            // comparison is satisfied.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", JSON);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE with an empty body, and the id travels only in the
            // query string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
