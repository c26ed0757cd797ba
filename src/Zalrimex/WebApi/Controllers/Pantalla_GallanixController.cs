/*
 * Serves authorized HTTP endpoints that read, page, insert, update and delete Pantalla_Gallanix
 * records by passing each call to an injected IPantalla_GallanixService. Each write action also
 * builds a Spartan_Bitacora_SQL entry with Helpers.BitacoraHelper.GetBitacora and stores it
 * through a second service, on both the success path and the ServiceException path, before
 * returning OK or InternalServerError. The Tunnel actions do not touch the services directly. They
 * repeat the call over HTTP against this controller's own routes at the address read from the
 * DBBaseURL setting, with authentication headers built from a user and password sent in the query.
 * The only state shared across instances is the static ApiControllerUrl and object_id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Pantalla_Gallanix;
using Zalrimex.Services.Pantalla_Gallanix;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Helpers = oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action except the Tunnel ones carries [Authorize], so callers must already be
    /// authenticated; the Tunnel actions instead authenticate themselves against the target API.
    /// </summary>
    public class Pantalla_GallanixController : BaseApiController
    {

        /// <summary>
        /// Handles every read and write of Pantalla_Gallanix records for the non-Tunnel actions.
        /// </summary>
        private IPantalla_GallanixService service;
        /// <summary>
        /// Receives each audit entry that GetBitacora builds after an insert, update or delete
        /// attempt.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root address placed directly in front of ApiControllerUrl by the Tunnel actions, with no
        /// separator added, so it must end with one.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and shared by all instances; each constructor writes the same route prefix into
        /// it again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Pantalla_GallanixController(IPantalla_GallanixService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
             this.service = service;
             this.serviceBitacora = bitacoraService;
             // AppSettings returns null for a missing key, so without DBBaseURL the ToString call
             // throws and the controller cannot be constructed.
             this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
             ApiControllerUrl = "api/Pantalla_Gallanix";
        }


        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is written as JSON with status 200, whatever it holds.
            var Zalrimex_Pantalla_Gallanix = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex_Pantalla_Gallanix, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Zalrimex_Pantalla_GallanixList = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex_Pantalla_GallanixList, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows using the same where and order text that the caller sent.
            Pantalla_GallanixPagingModel Pantalla_GallanixPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // The total comes from a separate count query with the same filter, so the client can
            // work out page numbers; for example, 25 matching rows with maximumRows 10 give
            // RowCount 25 and three pages.
            Pantalla_GallanixPagingModel.RowCount = this.service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, Pantalla_GallanixPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Zalrimex_Pantalla_GallanixList = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex_Pantalla_GallanixList, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Overload of GetAll that passes the caller's filter and sort text to SelAll.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var Zalrimex_Pantalla_GallanixList = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex_Pantalla_GallanixList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Fixed identifier passed as the second argument to every GetBitacora call in this
        /// controller, so all audit entries from these actions share it.
        /// </summary>
        static int object_id = 44562;

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Pantalla_Gallanix.Pantalla_Gallanix varPantalla_Gallanix)
        {
            // The service is called only for a valid model; an invalid one is answered below
            // without any database write.
            if (this.ModelState.IsValid)
            {
                string results = "-1";
                try
                {
                    // The service's return value, as a string, becomes the response body, and the
                    // next line parses it back to an int for the audit entry's record id.
                    results = Convert.ToString(this.service.Insert(varPantalla_Gallanix));

                    Spartan_Bitacora_SQL auditoria = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, Convert.ToInt32(results), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), true);
                    this.serviceBitacora.Insert(auditoria);
                }
                catch (ServiceException ex)
                {
                    // The failure entry records 0 as the record id, because no key exists after a
                    // failed insert.
                    Spartan_Bitacora_SQL auditoria = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), true);
                    this.serviceBitacora.Insert(auditoria);

                    // A ServiceException reaches the client only as its message text, with status
                    // 500; other exception types are not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
            }

            // Collects one text per model error, using the exception message when the error
            // message is empty; the audit entry gets them comma-joined, and the 400 body gets them
            // as a JSON array.
            var field = (from model in ModelState.Values
                         from error in model.Errors
                         select error.ErrorMessage != string.Empty ? error.ErrorMessage : error.Exception.Message).ToList();

            Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), false, String.Join(",", field.ToArray()));
            this.serviceBitacora.Insert(auditoria2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, field);

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Pantalla_Gallanix.Pantalla_Gallanix varPantalla_Gallanix)
        {
            // The route id must equal the body's Folio. A valid model with id 5 and Folio 7 skips
            // the update and falls through to the 400 branch with an empty error list.
            if (this.ModelState.IsValid && (id == varPantalla_Gallanix.Folio))
            {
                string results = "-1";
                try
                {
                    results = Convert.ToString(this.service.Update(varPantalla_Gallanix));
                    // The audit entry uses the route id, which matches Folio on this path.
                    Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), true);
                    this.serviceBitacora.Insert(auditoria2);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), false, ex.Message);
                    this.serviceBitacora.Insert(auditoria2);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
            }

            var field = (from model in ModelState.Values
                         from error in model.Errors
                         select error.ErrorMessage != string.Empty ? error.ErrorMessage : error.Exception.Message).ToList();

            // A rejected update is still recorded, marked false, with the joined errors, which may
            // be an empty string when only the id check failed.
            Spartan_Bitacora_SQL auditoria = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix), false, String.Join(",", field.ToArray()));
            this.serviceBitacora.Insert(auditoria);
            return Request.CreateResponse(HttpStatusCode.BadRequest, field);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete does no validation of its own; whether the id exists is left to the service.
            string results = "-1";
            try
            {
                results = Convert.ToString(this.service.Delete(id));
                // The audit payload is just the serialized integer id, because no record body is
                // available.
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelPantalla_Gallanix", new JavaScriptSerializer().Serialize(id), true);
                this.serviceBitacora.Insert(auditoria2);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelPantalla_Gallanix", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                this.serviceBitacora.Insert(auditoria2);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Unlike Put, there is no ModelState or id check; the body's Folio alone picks the record
        /// and serves as the audit record id.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Pantalla_Gallanix varPantalla_Gallanix_Datos_Generales)
        {
            string results = "-1";
            try
            {
                results = Convert.ToString(this.service.Update_Datos_Generales(varPantalla_Gallanix_Datos_Generales));
                // The audit entry carries the same procedure name as the full Put, so the two
                // kinds of update share that label in the log.
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, varPantalla_Gallanix_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix_Datos_Generales), true);
                this.serviceBitacora.Insert(auditoria2);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, varPantalla_Gallanix_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdPantalla_Gallanix", new JavaScriptSerializer().Serialize(varPantalla_Gallanix_Datos_Generales), false, ex.Message);
                this.serviceBitacora.Insert(auditoria2);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads a single row through the paging query with a Folio filter. First throws
            // InvalidOperationException when nothing matches, so an unknown id ends in an error
            // rather than a 404.
            var Zalrimex_Pantalla_Gallanix = this.service.ListaSelAll(1, 1, "Pantalla_Gallanix.Folio='" + id.ToString() + "'", "").Pantalla_Gallanixs.First();
            // Only Folio and Campo are copied into a fresh object, so every other property in the
            // response keeps its default value.
            Pantalla_Gallanix Zalrimex_Pantalla_Gallanixletter = new Pantalla_Gallanix();
            Zalrimex_Pantalla_Gallanixletter.Folio = Zalrimex_Pantalla_Gallanix.Folio;
            Zalrimex_Pantalla_Gallanixletter.Campo = Zalrimex_Pantalla_Gallanix.Campo;
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex_Pantalla_Gallanixletter, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Pantalla_GallanixGenerateID()
        {
            // Inserting an empty record reserves a new key, which is returned as the response body
            // so a client can fill the record later through Put.
            var Zalrimex_Pantalla_Gallanix = new Pantalla_Gallanix();
            string results = "-1";
            try
            {
                results = Convert.ToString(this.service.Insert(Zalrimex_Pantalla_Gallanix));
                // The new key is parsed back from the string and used as the audit record id.
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, Convert.ToInt32(results), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Pantalla_GallanixGenerateID", new JavaScriptSerializer().Serialize(Zalrimex_Pantalla_Gallanix), true);
                this.serviceBitacora.Insert(auditoria2);
            }
            catch (ServiceException ex)
            {
                // On failure the audit entry records 0 as the record id, as in Post.
                Spartan_Bitacora_SQL auditoria2 = Helpers.BitacoraHelper.GetBitacora(Request, Pantalla_GallanixController.object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Pantalla_GallanixGenerateID", new JavaScriptSerializer().Serialize(Zalrimex_Pantalla_Gallanix), true);
                this.serviceBitacora.Insert(auditoria2);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);

        }


        /// <summary>
        /// Relays GetAll through HTTP to the API at baseApi, authenticating with headers that
        /// TokenManager builds from the supplied credentials.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws a WebException on a non-success status, and this action does
            // not catch it.
            var webRequestedCatalog = (client.DownloadString(baseApi + ApiControllerUrl + "/GetAll"));
            // The downloaded JSON is turned back into a list so the response is rebuilt with this
            // controller's JSON formatter.
            var listcatalog = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Pantalla_Gallanix>>(webRequestedCatalog);
            return Request.CreateResponse(HttpStatusCode.OK, listcatalog, Configuration.Formatters.JsonFormatter);

        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id goes into the query string of the downstream Get route.
            var webRequestedCatalog = (client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString()));
            var Zalrimex = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Pantalla_Gallanix>(webRequestedCatalog);
            return Request.CreateResponse(HttpStatusCode.OK, Zalrimex, Configuration.Formatters.JsonFormatter);
        }
        
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this Tunnel action sets UTF-8 explicitly for decoding the downstream reply; the
            // others use the WebClient default encoding.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and appended only when they are non-empty. Web API
            // matches query names without regard to case, so they bind to where and order on
            // ListaSelAll.
            var webRequestedCatalog = (client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))));
            var Zalrimex = new HttpResponseMessage(HttpStatusCode.OK);
            // The downstream JSON text is passed through unchanged but labelled text/plain, so the
            // client must parse it itself.
            Zalrimex.Content = new StringContent(webRequestedCatalog, System.Text.Encoding.UTF8, "text/plain");
            return Zalrimex;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Pantalla_Gallanix emp, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The Content-Type must be set after the line above, because assigning Headers
            // replaces the whole collection.
            client.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            var params1 = javaScriptSerializer.Serialize(emp);
            // The reply body is already JSON text and is serialized again as a string; a
            // downstream body of "12" reaches the client as "\"12\"".
            string HtmlResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", params1);
            return Request.CreateResponse(HttpStatusCode.OK, HtmlResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Pantalla_Gallanix emp, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            var params1 = javaScriptSerializer.Serialize(emp);
            // Folio is sent as the Id query value, which binds to Put's id parameter, so the
            // downstream id check passes whenever Folio is set.
            string HtmlResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", params1);
            return Request.CreateResponse(HttpStatusCode.OK, HtmlResult, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, and the id travels only in
            // the query string.
            string HtmlResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, HtmlResult, Configuration.Formatters.JsonFormatter);
        }

    }

}
