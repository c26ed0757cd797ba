/*
 * Exposes HTTP endpoints that read and change Roles_para_Notificar records through an injected
 * service, and records each write attempt in an audit log through a second service. Read actions
 * pass the service result straight into a JSON response. The write actions follow one pattern:
 * call the service, add an audit entry marked as success or failure with the serialized input and
 * a stored procedure name, then return 200 with the result or 500 with the exception message. The
 * Tunnel actions send the same operations over HTTP to this controller's route on a base URL read
 * from configuration, authenticating with headers built from credentials the caller supplies.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

using Zalrimex.Core.Classes.Roles_para_Notificar;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Roles_para_Notificar;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.WebApi.Controllers;



#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Web API controller for Roles_para_Notificar; every action except the Tunnel ones requires an
    /// authenticated caller through [Authorize].
    /// </summary>
    public class Roles_para_NotificarController : BaseApiController
    {
        /// <summary>
        /// Handles every database read and write in this controller; the Tunnel actions do not use
        /// it.
        /// </summary>
        IRoles_para_NotificarService service;
        /// <summary>
        /// Audit log sink; only ServiceException is caught around writes, so any other exception
        /// propagates with no audit entry.
        /// </summary>
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL for Tunnel calls, taken from the DBBaseURL app setting.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static but reassigned the same value by every constructor; Tunnel URLs are built as
        /// baseApi + this value with no separator added, so baseApi is expected to end with "/".
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Roles_para_NotificarController(IRoles_para_NotificarService service
 , ISpartan_Bitacora_SQLService bitacoraService
)
        {
            this.service = service;

            //Servicio Bitacora
            this.serviceBitacora = bitacoraService;


            // A missing DBBaseURL key makes the indexer return null, and ToString then throws, so
            // the controller cannot be constructed without that setting.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Roles_para_Notificar";
        }
        /// <summary>
        /// Fixed value passed as the object identifier in every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44718;

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Returns whatever GetByKey yields for the key, serialized as JSON with status 200.
            var data = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, data,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list from the service, serialized as JSON.
            IList<Roles_para_Notificar> list = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, list,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows using the caller's filter and sort text, which are passed
            // through unchanged.
            Roles_para_NotificarPagingModel list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Total comes from a separate count query with the same filter, so RowCount covers all
            // matches, not just the page: 45 matching rows with maximumRows 10 yields at most 10
            // items but RowCount 45.
            list.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, list,
             Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same response shape as GetAll, but the data comes from the service's SelAllComplete
            // query.
            IList<Roles_para_Notificar> list = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, list,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Filter and sort strings go to the service verbatim; this overload differs from the
            // parameterless GetAll only by these two arguments.
            IList<Roles_para_Notificar> list = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, list,
                    Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Roles_para_Notificar varRoles_para_Notificar)
        {
            // Validation runs on the bound body before any database call; invalid input never
            // reaches the service.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The string form of Insert's return value is the response body, and it is
                    // parsed back to an int for the audit record id, so it must be numeric text or
                    // Convert.ToInt32 throws a FormatException that this catch does not handle.
                    result = Convert.ToString(service.Insert(varRoles_para_Notificar));
                    this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), true, null));
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the audit entry uses 0 as the record
                    // id.
                    this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), false, ex.Message));
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result,
                 Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers every validation message; when ErrorMessage is empty it uses the
                // attached exception's message instead. The list is joined with commas for the
                // audit entry and returned as the 400 body.
                List<string> errs = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))).ToList();
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), false, String.Join(",", errs.ToArray())));
                return Request.CreateResponse(HttpStatusCode.BadRequest, errs);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Roles_para_Notificar varRoles_para_Notificar)
        {
            // The route id must match the body's Folio; a mismatch takes the 400 branch. For
            // example, id 5 with Folio 7 on an otherwise valid model gives 400 with an empty error
            // list.
            if (ModelState.IsValid && id == varRoles_para_Notificar.Folio)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varRoles_para_Notificar));
                    // Audit entries for updates use the route id, which equals Folio on this path.
                    this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), true, null));
                }
                catch (ServiceException ex)
                {
                    this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), false, ex.Message));
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result,
                 Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errs = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))).ToList();
                // Logged as a failed update with the route id even when the only problem is the
                // id/Folio mismatch.
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar), false, String.Join(",", errs.ToArray())));
                return Request.CreateResponse(HttpStatusCode.BadRequest, errs);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete needs no body, so the audit entry serializes only the id.
            string result = "-1";
            try
            {
                // The service's return value, converted to text, becomes the 200 response body.
                result = Convert.ToString(service.Delete(id));
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null));
            }
            catch (ServiceException ex)
            {
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message));
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result,
             Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Partial update of the general-data section: it skips the ModelState check and the id
        /// comparison that Put performs, and takes the audit record id from the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Roles_para_Notificar varRoles_para_Notificar_Datos_Generales)
        {
            var result = "-1";
            try
            {
                // Goes through Update_Datos_Generales, but audit entries carry the same procedure
                // name as a full Put.
                result = Convert.ToString(service.Update_Datos_Generales(varRoles_para_Notificar_Datos_Generales));
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, varRoles_para_Notificar_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar_Datos_Generales), true, null));
            }
            catch (ServiceException ex)
            {
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, varRoles_para_Notificar_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdRoles_para_Notificar", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRoles_para_Notificar_Datos_Generales), false, ex.Message));
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result,
            Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks up one row by building filter text; for id 5 it is
            // Roles_para_Notificar.Folio='5', with a page of one row starting at index 1.
            var listaBD = service.ListaSelAll(1, 1, "Roles_para_Notificar.Folio='" + id + "'", "");
            // First throws InvalidOperationException when no row matches, so an unknown id fails
            // instead of returning an empty object.
            var varRoles_para_Notificar = listaBD.Roles_para_Notificars.First();
            // Only Folio, Rol and Rol_Tipo_Paciente are copied; all other properties of the
            // returned object keep their default values.
            var data = new Roles_para_Notificar();
            data.Folio = varRoles_para_Notificar.Folio;
            data.Rol = varRoles_para_Notificar.Rol;
            data.Rol_Tipo_Paciente = varRoles_para_Notificar.Rol_Tipo_Paciente;
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage Roles_para_NotificarGenerateID()
        {
            // Inserts a blank entity just to get a new key from the database; that key, as text,
            // is the response body.
            var data = new Roles_para_Notificar();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(data));
                // Logged under the GenerateID procedure name, although the insert goes through the
                // same service.Insert as Post.
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Roles_para_NotificarGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(data), true, null));
            }
            catch (ServiceException ex)
            {
                // Failure entries use record id 0 because no key was produced.
                this.serviceBitacora.Insert(oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Roles_para_NotificarController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Roles_para_NotificarGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(data), false, ex.Message));
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /* Tunneling functions to connect with others services */

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Headers are built from the user and password query parameters, so the remote call is
            // authenticated even though this action has no [Authorize].
            using (var wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // A non-success remote status makes WebClient throw, and that exception is not
                // caught here.
                var response = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
                // The remote JSON is deserialized into entities and serialized again with this
                // app's JSON formatter.
                List<Roles_para_Notificar> list = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Roles_para_Notificar>>(response);
                return Request.CreateResponse(HttpStatusCode.OK, list,
                        Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id is appended to the remote Get query string.
                var response = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
                Roles_para_Notificar obj = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Roles_para_Notificar>(response);
                return Request.CreateResponse(HttpStatusCode.OK, obj,
                        Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set so that DownloadString decodes accented text in the remote response
            // correctly.
            using (var wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are left out when empty and URI-escaped otherwise, so a Where of
                // Folio=3 becomes &Where=Folio%3D3.
                var response = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The remote paging JSON is returned as unparsed text/plain instead of being
                // deserialized.
                var res = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
                return res;
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Roles_para_Notificar emp, string user, string password)
        {
            using (var wc = new System.Net.WebClient())
            {
                // This assignment replaces the whole header collection, so Content-Type must be
                // set afterward or it would be lost.
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                wc.Headers["Content-Type"] = "application/json";
                string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
                // The remote response text is wrapped as a JSON string value, so the caller
                // receives the remote body as a quoted string.
                var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", json);
                return Request.CreateResponse(HttpStatusCode.OK, response,
                        Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Roles_para_Notificar emp, string user, string password)
        {
            using (var wc = new System.Net.WebClient())
            {
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                wc.Headers["Content-Type"] = "application/json";
                string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
                // The Id in the URL is taken from emp.Folio, which satisfies the remote Put's
                // requirement that the route id equals the body's Folio.
                var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
                return Request.CreateResponse(HttpStatusCode.OK, response,
                        Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var wc = new System.Net.WebClient())
            {
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                wc.Headers["Content-Type"] = "application/json";
                // UploadString with an empty body sends the DELETE verb; the id is carried only in
                // the query string.
                var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, response,
                        Configuration.Formatters.JsonFormatter);
            }
        }
    }
}
