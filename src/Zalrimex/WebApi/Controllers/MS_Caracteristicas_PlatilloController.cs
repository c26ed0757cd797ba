/*
 * Exposes Web API actions for MS_Caracteristicas_Platillo records. Reads go straight to the
 * injected IMS_Caracteristicas_PlatilloService and return its result as JSON. Writes call the
 * service and then store a Spartan_Bitacora_SQL record through the second service, on success and
 * on failure alike. Each such record is built by Helpers.BitacoraHelper.GetBitacora from the
 * request, the shared object_id, the affected key, an operation type, a procedure name and the
 * serialized payload. Only ServiceException is turned into a 500 response; any other exception
 * leaves the action unhandled. The Tunnel actions call this same controller over HTTP, addressed
 * as baseApi plus the static ApiControllerUrl, and forward the reply.
 */
#region

using System.Net.Http.Headers;
using System.Data;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.UI;

using Zalrimex.Services.MS_Caracteristicas_Platillo;
using Zalrimex.Core.Classes.MS_Caracteristicas_Platillo;
using System.Net.Http.Formatting;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using Newtonsoft.Json.Linq;
using Helpers = oAuth.WebApi.Helpers;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    public class MS_Caracteristicas_PlatilloController : BaseApiController
    {
		/// <summary>
		/// Does all reads and writes of MS_Caracteristicas_Platillo rows; the actions only add
		/// logging and HTTP shaping around it.
		/// </summary>
		private Zalrimex.Services.MS_Caracteristicas_Platillo.IMS_Caracteristicas_PlatilloService service;
		/// <summary>
		/// Receives one record after each write attempt, validation failures included, so every
		/// write action touches both services.
		/// </summary>
		private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the second GetBitacora argument in every logged action, so all
        /// records written by this controller share it.
        /// </summary>
        private static int object_id = 44734;
        /// <summary>
        /// Read from the DBBaseURL app setting. The Tunnel actions append ApiControllerUrl
        /// ("api/...") with no separator, so the setting has to end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and reassigned to the same constant in each constructor call, so it has a value
        /// only once a controller has been created; the Tunnel actions rely on that.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }
		
        public MS_Caracteristicas_PlatilloController(Zalrimex.Services.MS_Caracteristicas_Platillo.IMS_Caracteristicas_PlatilloService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
		    this.service = service;
		    this.serviceBitacora = bitacoraService;
            // ConfigurationManager yields null for a missing key and ToString then throws, so
            // construction fails when DBBaseURL is absent.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Caracteristicas_Platillo";
        }

        [AuthorizeAttribute]
        // GET: api/MS_Caracteristicas_Platillo/Get/5
        public HttpResponseMessage Get(int id)
        {
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo data = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        //GET: api/MS_Caracteristicas_Platillo/GetAll
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo> data = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = ""  , string order = "" )       
		{
            // The page and its total come from two separate service calls sharing the same where
            // text. RowCount therefore counts all matching rows, not just those in the page;
            // startRowIndex and maximumRows go only to the first call.
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_PlatilloPagingModel data = service.ListaSelAll(startRowIndex,maximumRows, where, order);
            data.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        //GET: api/MS_Caracteristicas_Platillo/GetAllComplete
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo> data = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        // GET: api/MS_Caracteristicas_Platillo/GetAll/5
        public HttpResponseMessage GetAll(string where, string order)
        {
            // where and order reach the service exactly as received; empty strings are not
            // replaced here.
            IList<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo> data = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        // POST: api/MS_Caracteristicas_Platillo/Post
        public HttpResponseMessage Post(Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo varMS_Caracteristicas_Platillo)
        {
            // Invalid models never reach service.Insert; the else branch still writes a failure
            // record before answering 400.
            if (ModelState.IsValid)
            {
                // Stays "-1" only until Insert returns; it is then replaced by the string form of
                // Insert's result.
                string response = "-1";
                try
                {
                    // The result is later passed through Convert.ToInt32 as the record key, so a
                    // non-numeric result throws an exception the ServiceException handler does not
                    // catch.
                    response = Convert.ToString(service.Insert(varMS_Caracteristicas_Platillo));

                    //-- Bitacora SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                        Convert.ToInt32(response), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Caracteristicas_Platillo", 
                        new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo));
                    // Written inside the try after the insert has run, so a ServiceException
                    // thrown while storing the record is also caught below and answered with 500
                    // although the row was inserted.
                    serviceBitacora.Insert(bitacora);
                    //-- Bitacora
                    
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //-- Bitacora SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                        0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Caracteristicas_Platillo", 
                        new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo));
                    // The failure record uses key 0 because no id was produced; otherwise it is
                    // built from the same arguments as the success record.
                    serviceBitacora.Insert(bitacoraError);
                    //-- Bitacora
                    
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // The body is the result as a JSON string, for example "12" rather than the number
                // 12.
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every error of every model-state entry into one list, taking
                // ErrorMessage when it is not empty and otherwise the message of the attached
                // Exception. The list is joined with commas for the record and returned as the 400
                // body.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err=> (err.ErrorMessage != string.Empty) ? err.ErrorMessage :err.Exception.Message).ToList()).ToList();
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraError);
                //-- Bitacora
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [AuthorizeAttribute]
        [HttpPut]
        // PUT: api/MS_Caracteristicas_Platillo/Put/5
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo varMS_Caracteristicas_Platillo)
        {
            // Both conditions gate the update. With id 5 in the route and Folio 7 in the body, the
            // else branch runs even for a valid model; its error list is then empty, so the client
            // gets 400 with [] and the record gets empty error text.
            if (ModelState.IsValid && id == varMS_Caracteristicas_Platillo.Folio)
            {
                string response = "-1";
                try
                {
                    // The record below uses the route id, which the guard has made equal to Folio.
                    response = Convert.ToString(service.Update(varMS_Caracteristicas_Platillo));

                    //-- Bitacora SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                        id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Caracteristicas_Platillo", 
                        new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo));
                    // As in Post, a ServiceException from this record write is caught by the
                    // handler below after the update has already run.
                    serviceBitacora.Insert(bitacora);
                    //-- Bitacora
                    
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //-- Bitacora SQL
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                        id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Caracteristicas_Platillo", 
                        new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo), false, ex.Message);
                    // Failure records pass false and the exception text as the last two
                    // GetBitacora arguments, the same pair the validation branch fills with the
                    // joined errors.
                    serviceBitacora.Insert(bitacoraError);
                    //-- Bitacora
                    
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same flattening of model-state errors as in Post.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err=> (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraError);
                //-- Bitacora
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// There is no model state to check here, so every call goes straight to service.Delete.
        /// </summary>
        [HttpDelete]
        [AuthorizeAttribute]
        public HttpResponseMessage Delete(int id)
        {
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Delete(id));

                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(id));
                // The record payload is only the serialized id, since no body is received.
                serviceBitacora.Insert(bitacora);
                //-- Bitacora

            }
            catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacoraError);
                //-- Bitacora

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // "-1" never reaches the client: a ServiceException leaves through the 500 above, and
            // any other exception escapes the action.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpPut]
        // PUT: api/MS_Caracteristicas_Platillo/Put_Datos_Generales
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo varMS_Caracteristicas_Platillo_Datos_Generales)
        {     
            string response = "-1";
            try
            {
                // No ModelState check and no route id: the key for both records comes from the
                // body's Folio. The records use the same procedure name as Put, so only their
                // payload tells the two update actions apart.
                response = Convert.ToString(service.Update_Datos_Generales(varMS_Caracteristicas_Platillo_Datos_Generales));

                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    varMS_Caracteristicas_Platillo_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo_Datos_Generales));
                serviceBitacora.Insert(bitacora);
                //-- Bitacora
                
            }
            catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    varMS_Caracteristicas_Platillo_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Caracteristicas_Platillo", 
                    new JavaScriptSerializer().Serialize(varMS_Caracteristicas_Platillo_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacoraError);
                //-- Bitacora
                
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        // GET: api/MS_Caracteristicas_Platillo/Get_Datos_Generales/5
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks the row up through the paging query, filtering on Folio with page arguments 1
            // and 1. First() then throws InvalidOperationException when no row matches instead of
            // returning null.
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo MS_Caracteristicas_Platillo = service.ListaSelAll(1,1,"MS_Caracteristicas_Platillo.Folio='"+id.ToString()+"'","").MS_Caracteristicas_Platillos.First();
            // The fresh object receives only Folio, Caracteristicas and
            // Caracteristicas_Caracteristicas_platillo; every other property keeps its default
            // value in the response.
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo data = new Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo();
            
            data.Folio = MS_Caracteristicas_Platillo.Folio;
            data.Caracteristicas = MS_Caracteristicas_Platillo.Caracteristicas;
            data.Caracteristicas_Caracteristicas_platillo = MS_Caracteristicas_Platillo.Caracteristicas_Caracteristicas_platillo;
            
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
        
        [AuthorizeAttribute]
        [HttpGet]
        // GET: api/MS_Caracteristicas_Platillo/MS_Caracteristicas_PlatilloGenerateID
        public HttpResponseMessage MS_Caracteristicas_PlatilloGenerateID()
        {
          
            // Inserts an object holding only default values and returns whatever Insert gives back
            // as a string; the same value is converted to int for the record key.
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo data = new Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo();
            string response = "-1";
            
            try
            {
                response = Convert.ToString(service.Insert(data));
                
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    Convert.ToInt32(response), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MS_Caracteristicas_PlatilloGenerateID", 
                    new JavaScriptSerializer().Serialize(data));
                serviceBitacora.Insert(bitacora);
                //-- Bitacora
                
            }
            catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //-- Bitacora SQL
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = Helpers.BitacoraHelper.GetBitacora(Request, object_id,
                    0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MS_Caracteristicas_PlatilloGenerateID", 
                    new JavaScriptSerializer().Serialize(data));
                // As in Post, the failure record uses key 0 since no value came back from Insert.
                serviceBitacora.Insert(bitacoraError);
                //-- Bitacora
                
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #region Tunels

        /// <summary>
        /// None of the Tunnel actions carry AuthorizeAttribute. The user and password from the
        /// query go to TokenManager.GetAuthenticationHeader, and the resulting headers authorize
        /// the inner call to the attributed action.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient proxy = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // WebClient throws WebException when the inner call returns an error status, and
            // nothing in these actions catches it.
            string content = proxy.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // Deserializing and then serializing again means this controller's JSON formatter
            // rewrites the reply instead of passing the text through.
            List<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo> result = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo>>(content);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient proxy = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            string content = proxy.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo result = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo>(content);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            // UTF8 is set only here, so non-ASCII characters in the returned text decode
            // correctly; the other Tunnel actions use WebClient's default encoding.
            WebClient proxy = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) , Encoding=System.Text.Encoding.UTF8};
            // Where and Order are escaped and left out entirely when null or empty, so ListaSelAll
            // falls back to its empty-string defaults. Web API binds query names without regard to
            // case, so "Where" reaches the where parameter.
            string content = proxy.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + 
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order)? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The text is returned unchanged as text/plain; the other Tunnel actions let the JSON
            // formatter write their result.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(content,System.Text.Encoding.UTF8,"text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo emp, string user, string password)
        {
            
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced, so it is added to the collection from TokenManager
            // instead of being discarded with the old one.
            proxy.Headers["Content-Type"] = "application/json";
            string postData = new JavaScriptSerializer().Serialize(emp);
            // The inner Post already answers with a JSON string. Passing that text through the
            // JSON formatter again yields a JSON-encoded string of it.
            string content = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", postData);
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.MS_Caracteristicas_Platillo.MS_Caracteristicas_Platillo emp, string user, string password)
        {
            
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";
            string postData = new JavaScriptSerializer().Serialize(emp);
            // The inner Put takes its route id from emp.Folio, so the id check in Put sees
            // matching values for the Folio this action serializes.
            string content = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", postData);
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, since WebClient offers no
            // separate delete call.
            string content = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }
        #endregion

    }
}
