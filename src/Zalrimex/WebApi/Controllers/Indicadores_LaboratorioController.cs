/*
 * Exposes Indicadores_Laboratorio records through ASP.NET Web API. The [Authorize] read actions
 * pass straight to IIndicadores_LaboratorioService and return its results as JSON. The write
 * actions (insert, full update, partial update, delete and key generation) call the service and
 * then write one audit entry through ISpartan_Bitacora_SQLService, whether the call succeeded or
 * threw a ServiceException. The tunnel actions carry no [Authorize]: each builds headers from a
 * user and password with TokenManager, forwards the call with WebClient to this controller's
 * routes under the configured base address, and relays the reply. The only state shared across
 * requests is the static route prefix, which the constructor sets and the tunnel actions read.
 */
using System;
using System.Collections.Generic;
using Zalrimex.Core.Classes;
using Zalrimex.Services.Indicadores_Laboratorio;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.DirectoryServices.AccountManagement;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;
using System.Text;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every result is serialized with the configured JSON formatter, and every write action
    /// returns the service result converted to a string, starting from "-1" before the call.
    /// </summary>
    public class Indicadores_LaboratorioController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call, so all audit
        /// entries written here share this one value; it is static and the same for every instance.
        /// </summary>
        private static int object_id = 44343;
        
        private IIndicadores_LaboratorioService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address prepended to every tunnel URL, read from the DBBaseURL app setting at
        /// construction.
        /// </summary>
        public string baseApi;
        
        /// <summary>
        /// Static, so every controller instance overwrites it with the same value; tunnel URLs are
        /// built as baseApi + this + "/Action".
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        
        /// <summary>
        /// If the DBBaseURL setting is absent the indexer yields null and ToString throws, so the
        /// controller cannot be constructed and no action, tunnel or not, can run.
        /// </summary>
        public Indicadores_LaboratorioController(IIndicadores_LaboratorioService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Indicadores_Laboratorio";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var entity = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Calls the same SelAll overload as GetAll(where, order), but without a filter or
        /// ordering.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            
            var entities = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Paged listing: the service returns one page starting at startRowIndex with at most
        /// maximumRows rows, and the response also carries the total row count for the same filter.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex , int maximumRows , string where = "",string order = "")
        {
            
            var tmp = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same where clause but ignores paging, so a client asking for rows
            // 1–10 of 37 matches receives 10 rows with RowCount 37.
            tmp.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            
            IList<Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio> entities =  service.SelAllComplete(false);
                return Request.CreateResponse(HttpStatusCode.OK, entities,
                    Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
             var entities = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// On success the response is the new key as a JSON string; invalid input gets 400 with the
        /// error list, and a ServiceException gets 500 with its message.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio varIndicadores_Laboratorio)
        {

         if (ModelState.IsValid)
         {
              string result = "-1";
              try
                {
                    result = Convert.ToString(service.Insert(varIndicadores_Laboratorio));
                    // The key returned by Insert arrives as a string and is converted back to an
                    // int so the audit entry records the new record's key.
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException sex)
                {
                    // No key exists when the insert fails, so the audit entry uses 0 as the record
                    // key.
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
         }
         else
         {
             // Flattens every ModelState error into one string, taking ErrorMessage when it is
             // non-empty and otherwise the message of the exception that caused the binding error.
             List<string> errors = (from m in this.ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
              // The errors are joined with commas into a single audit message before the 400 is
              // returned.
              Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), false, string.Join(",", errors.ToArray()));
              serviceBitacora.Insert(bitacora);
              return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
             
         }

        }
        
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio varIndicadores_Laboratorio)
        {
            // The route id must equal the body's Folio; a mismatch is handled like a validation
            // failure and ends in the 400 branch.
            if (ModelState.IsValid && id == varIndicadores_Laboratorio.Folio)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varIndicadores_Laboratorio));
                    
                     Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException sex)
                {
                     // Unlike the success entry, this one is flagged false and stores the service
                     // message, then the same message is returned with status 500.
                     Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), false, sex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = (from m in this.ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio), false, string.Join(",",errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes by key only; the audit payload is the serialized id rather than an entity.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                 Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException sex)
            {
                 Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, sex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError,sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Partial update of the general-data fields: there is no route id and no ModelState check,
        /// so the key comes solely from the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio varIndicadores_Laboratorio_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varIndicadores_Laboratorio_Datos_Generales));
                // Audited under the same stored-procedure label as the full Put, so the audit log
                // does not tell the two update paths apart.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, varIndicadores_Laboratorio_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException sex)
            {
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, varIndicadores_Laboratorio_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_Laboratorio", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varIndicadores_Laboratorio_Datos_Generales), false, sex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Reads one record through the paged list query rather than GetByKey, and returns only the
        /// general-data fields.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
              // Requests a single row from index 1 filtered on Folio; if nothing matches, the list
              // is empty and First throws instead of a 404 being returned.
              var entitie = service.ListaSelAll(1, 1, "Indicadores_Laboratorio.Folio='" + id.ToString() + "'", "").Indicadores_Laboratorios.First();

            // A fresh object is filled so that only these five fields are copied; every other
            // property keeps its default value in the response.
            Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio selIndicadores_Laboratorio = new Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio();


            selIndicadores_Laboratorio.Folio = entitie.Folio;
            selIndicadores_Laboratorio.Indicador = entitie.Indicador;
            selIndicadores_Laboratorio.Unidad_de_Medida = entitie.Unidad_de_Medida;
            selIndicadores_Laboratorio.Limite_inferior = entitie.Limite_inferior;
            selIndicadores_Laboratorio.Limite_superior = entitie.Limite_superior;

            return Request.CreateResponse(HttpStatusCode.OK, selIndicadores_Laboratorio, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Obtains a new key by inserting an entity with all default values, then returns that key
        /// so a client can fill in the record later with the update actions.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Indicadores_LaboratorioGenerateID()
        {
             Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio emptyVarIndicadores_Laboratorio = new Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio();
              string result = "-1";
              try
                {
                    result = Convert.ToString(service.Insert(emptyVarIndicadores_Laboratorio));
                     Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Indicadores_LaboratorioGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emptyVarIndicadores_Laboratorio), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException sex)
                {
                    
                    // Writes the failure audit entry with record key 0, since no key was produced.
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, Indicadores_LaboratorioController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Indicadores_LaboratorioGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emptyVarIndicadores_Laboratorio), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
         }

        
        #region Tunnels

        /// <summary>
        /// Forwards to the GetAll route and deserializes the reply into a list, so the caller gets
        /// it back re-serialized as JSON.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            // The headers come from TokenManager for the given user and password and replace any
            // headers already on the client.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // WebClient throws WebException on a non-success status, so a remote 401 or 500
            // surfaces as an exception here instead of being relayed.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var entities = (new System.Web.Script.Serialization.JavaScriptSerializer()).Deserialize<List<Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter to the Get route and the reply is
            // deserialized into a single entity.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var entity = (new System.Web.Script.Serialization.JavaScriptSerializer()).Deserialize<Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio>(result);

            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Unlike the other tunnels, returns the remote body verbatim as text/plain without
        /// deserializing it, so the paging payload and RowCount pass through unchanged.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set here so that non-ASCII characters in the returned data are
            // read correctly.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped with EscapeDataString and omitted entirely when null or
            // empty, leaving the remote defaults of empty strings; for example, rows 1 and 10 with
            // no filter give "/ListaSelAll?startRowIndex=1&maximumRows=10".
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
        }
        [System.Web.Http.HttpPost]
        
        
        public HttpResponseMessage PostTunnel(Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio emp, string user, string password)
        {

            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The entity is sent as a JSON body, so the remote Post binds it the same way as a
            // direct client call.
            client.Headers["Content-Type"] = "application/json";

            var data = (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(emp);
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);

            // The remote reply is already a JSON string; wrapping it with the JSON formatter
            // serializes it again as a quoted string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Core.Classes.Indicadores_Laboratorio.Indicadores_Laboratorio emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var data = (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(emp);
            // Folio is sent as the route Id so the remote Put's check that id equals Folio passes.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the key travels only in the
            // query string.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        
    }
}
