/*
 * Exposes HTTP endpoints for Estatus_Workflow_Especialistas records. Reads and writes go to the
 * injected entity service, and each write attempt is recorded through the second, log-entry
 * service. Write actions call the entity service first. They then build a log entry with
 * BitacoraHelper.GetBitacora from the request, the shared object_id, the affected key, an
 * operation type and a stored-procedure name, and insert it before returning. A ServiceException
 * becomes a 500 response carrying its message, and an invalid model becomes a 400 listing the
 * validation errors. The tunnel actions repeat a request over HTTP against the DBBaseURL setting
 * plus ApiControllerUrl, authenticating with a header built from the caller's user and password.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Estatus_Workflow_Especialistas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_Workflow_Especialistas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_Workflow_EspecialistasController : BaseApiController
    {
        private IEstatus_Workflow_EspecialistasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so all instances share it, and every constructor call sets it again to the same
        /// value. The tunnel actions need it set before they build their URLs.
        /// </summary>
        public static string ApiControllerUrl { set; get; }
        public string baseApi;
        #region CONSTRUCTOR
        public Estatus_Workflow_EspecialistasController(IEstatus_Workflow_EspecialistasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL key must exist in appSettings. A missing key yields null, the ToString
            // call then throws, and the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Workflow_Especialistas";
        }
        #endregion

        #region OPERACIONES DE CONSULTAS (GET)
        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            Estatus_Workflow_Especialistas entity = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            IList<Estatus_Workflow_Especialistas> objects = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, objects, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Estatus_Workflow_EspecialistasPagingModel result;
            // The page comes from ListaSelAll. The total comes from a separate ListaSelAllCount
            // call with the same filter, so RowCount counts all matching rows, not just the rows
            // returned in this page.
            result = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = this.service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Estatus_Workflow_Especialistas> objects = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objects, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Estatus_Workflow_Especialistas> objects = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objects, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        /// <summary>
        /// Shared object identifier that this controller passes to every log entry it writes.
        /// </summary>
        static int object_id = 44686;
        #region OPERACIONES DE INSERCION (POST)
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Estatus_Workflow_Especialistas varEstatus_Workflow_Especialistas)
        {
            if (ModelState.IsValid)
            {
                // Placeholder only: the success path overwrites it before returning, and the error
                // path never returns it.
                var serverIdInserted = "-1";

                try
                {
                    // The insert result becomes a string so it can be the response body. It is
                    // converted back with Convert.ToInt32 to serve as the log entry's key.
                    serverIdInserted = Convert.ToString(this.service.Insert(varEstatus_Workflow_Especialistas));
                    Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(serverIdInserted), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), true);
                    // The log entry is written only after the service call returns, so it can
                    // carry the new key.
                    serviceBitacora.Insert(entityB);
                    return Request.CreateResponse(HttpStatusCode.OK, serverIdInserted, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    // No key exists when the insert fails, so the log entry uses 0 as its key.
                    Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), true);
                    serviceBitacora.Insert(entityB);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }

            // Collects every validation message across all model properties. When a message is
            // empty, the attached exception's message is used instead.
            var errorList = ModelState.Where(m => m.Value.Errors.Count > 0)
                .SelectMany(m => m.Value.Errors).Select(err => (err.ErrorMessage != String.Empty) ? err.ErrorMessage : err.Exception.Message).ToList<string>();
            // The log entry gets the messages as one comma-joined string. The response body gets
            // them as a list.
            Spartan_Bitacora_SQL entity = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), false, String.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(entity);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }
        #endregion

        #region OPERACIONES DE ACTUALIZACION (PUT)
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_Workflow_Especialistas varEstatus_Workflow_Especialistas)
        {
            // The route id must match the body's Clave. For example, id 5 with Clave 6 falls
            // through to the 400 path even for a valid model, and returns an empty error list.
            if (ModelState.IsValid && id == varEstatus_Workflow_Especialistas.Clave)
            {
                var serverIdInserted = "-1";
                try
                {
                    // The service's update result is returned as a string, in the same shape Post
                    // uses for the new key.
                    serverIdInserted = Convert.ToString(this.service.Update(varEstatus_Workflow_Especialistas));
                    Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), true);
                    serviceBitacora.Insert(entityB);
                    return Request.CreateResponse(HttpStatusCode.OK, serverIdInserted, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), false, ex.Message);
                    serviceBitacora.Insert(entityB);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            var errorList = ModelState.Where(m => m.Value.Errors.Count > 0)
                .SelectMany(m => m.Value.Errors).Select(err => (err.ErrorMessage != String.Empty) ? err.ErrorMessage : err.Exception.Message).ToList<string>();
            Spartan_Bitacora_SQL entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas), false, String.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(entity);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var serverIdInserted = "-1";
            try
            {
                // Unlike the other writes, the logged payload here is just the serialized id, not
                // an entity.
                serverIdInserted = Convert.ToString(this.service.Delete(id));
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.OK, serverIdInserted, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Workflow_Especialistas varEstatus_Workflow_Especialistas_Datos_Generales)
        {
            var serverIdInserted = "-1";
            try
            {
                // This action has no ModelState check and no route id. The key logged comes from
                // the body's Clave, and the entry is recorded under the same procedure name as
                // Put.
                serverIdInserted = Convert.ToString(this.service.Update_Datos_Generales(varEstatus_Workflow_Especialistas_Datos_Generales));
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Workflow_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas_Datos_Generales), true);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.OK, serverIdInserted, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Workflow_Especialistas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Workflow_Especialistas", new JavaScriptSerializer().Serialize(varEstatus_Workflow_Especialistas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
        #endregion
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with a filter on Clave and a page size of 1. First throws
            // InvalidOperationException when no row matches, and that exception is not caught
            // here.
            var Estatus_Workflow_Especialistas = this.service.ListaSelAll(1, 1, "Estatus_Workflow_Especialistas.Clave='" + id + "'", "").Estatus_Workflow_Especialistass.First();

            // Returns a fresh entity that copies only Clave and Estatus, so all other fields come
            // back with their default values.
            Estatus_Workflow_Especialistas entity = new Estatus_Workflow_Especialistas();
            entity.Clave = Estatus_Workflow_Especialistas.Clave;
            entity.Estatus = Estatus_Workflow_Especialistas.Estatus;

            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage Estatus_Workflow_EspecialistasGenerateID()
        {
            Estatus_Workflow_Especialistas entity = new Estatus_Workflow_Especialistas();
            var serverIdInserted = "-1";
            try
            {
                // Inserting an empty entity reserves a new key, which is returned to the caller.
                // The record can then be filled in later with Put.
                serverIdInserted = Convert.ToString(this.service.Insert(entity));
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(serverIdInserted), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Workflow_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(entity), true);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.OK, serverIdInserted, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL entityB = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Workflow_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(entity), true);
                serviceBitacora.Insert(entityB);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        #region TUNNEL CALLS
        /// <summary>
        /// This action carries no AuthorizeAttribute. Authentication happens on the forwarded call,
        /// using the header built from the supplied user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc;
            wc = new WebClient();
            // Replaces the whole header collection with the authentication headers, so any headers
            // set earlier would be lost.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string rest = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into entities and then serialized again by the JSON
            // formatter on the way out.
            var passObject = new JavaScriptSerializer().Deserialize<List<Estatus_Workflow_Especialistas>>(rest);
            return Request.CreateResponse(HttpStatusCode.OK, passObject, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc;
            wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query value so the remote Get action can bind it.
            string rest = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
            var passObject = new JavaScriptSerializer().Deserialize<Estatus_Workflow_Especialistas>(rest);
            return Request.CreateResponse(HttpStatusCode.OK, passObject, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are added only when not null or empty, and are escaped with
            // Uri.EscapeDataString. For example, Where "Clave=3" becomes "&Where=Clave%3D3". UTF8
            // is set on the client so the remote text decodes correctly.
            string rest = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote body is passed through unchanged as text/plain, without deserializing it.
            // This differs from the other tunnels, which re-encode their results.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(rest, System.Text.Encoding.UTF8, "text/plain") };
        }
        #endregion

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Workflow_Especialistas emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, so the JSON content type survives
            // alongside the authentication header.
            wb.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The remote response, such as the new key, is returned as a JSON-encoded string
            // rather than parsed.
            string s = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Workflow_Especialistas emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wb.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The URL id is taken from emp.Clave, so the remote Put's check that the route id
            // matches Clave is met by construction.
            string s = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wb.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body. The remote action reads the
            // id from the query string only.
            string s = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }
    }
}
