/*
 * Exposes HTTP endpoints that read, page, create, update and delete Resultados_de_Revision records
 * by calling an injected IResultados_de_RevisionService, and returns the results through the JSON
 * formatter. Each write action calls the service first. It then builds a Spartan_Bitacora_SQL
 * entry with BitacoraHelper.GetBitacora and stores it through serviceBitacora, both on success and
 * when a ServiceException is caught. The Tunnel actions never touch the service. They call the
 * api/Resultados_de_Revision routes at the configured DBBaseURL over HTTP, using headers from
 * TokenManager for the given user and password, and pass the downstream answer back.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.Sql;
    using System.Web.Http;
    using Zalrimex.Services;
    using Zalrimex.Services.Resultados_de_Revision;
    using System.Net;
    using System.Net.Http;
    using Zalrimex.Core.Classes.Resultados_de_Revision;
    using System.Net.Http.Headers;
    using System.Security.Principal;
    using System.Net.Http.Formatting;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    using System.Configuration;

    /// <summary>
    /// Each instance gets its two services through the constructor, which must also set baseApi and
    /// ApiControllerUrl before any Tunnel action can build a URL.
    /// </summary>
    public class Resultados_de_RevisionController : BaseApiController
    {
        /// <summary>
        /// Does all reads and writes of Resultados_de_Revision for the non-Tunnel actions.
        /// </summary>
        private IResultados_de_RevisionService service;
        /// <summary>
        /// Receives one Spartan_Bitacora_SQL entry after every write attempt, whether it succeeded
        /// or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Host prefix for the Tunnel URLs, read from configuration each time an instance is built.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Passed as the object identifier argument to every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44745;

        /// <summary>
        /// Static, so one value is shared by all instances; every constructor writes the same
        /// literal into it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Resultados_de_RevisionController(IResultados_de_RevisionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, AppSettings returns null and ToString throws, so the
            // controller cannot be constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The Tunnel actions join baseApi and this value with no separator, so DBBaseURL has
            // to end with a slash for the path to come out right.
            ApiControllerUrl = "api/Resultados_de_Revision";
        }
	    
	    [System.Web.Http.Authorize]
        /// <summary>
        /// Get a Resultados_de_Revision by id.
        /// </summary>
        /// <param name="id">Id Resultados_de_Revision.</param>
        /// <returns>Return a Resultados_de_Revisions.</returns>
	    public HttpResponseMessage Get(int id)
        {
            // The service result is serialized as returned, so whatever GetByKey yields for an
            // unknown id goes back with 200 OK.
            Resultados_de_Revision varResultados_de_Revision = this.service.GetByKey(id, false); //onlyValidates
            return Request.CreateResponse(HttpStatusCode.OK, varResultados_de_Revision, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        /// <summary>
        /// Gets all Resultados_de_Revision's.
        /// </summary>
        /// <returns>A list of Resultados_de_Revision's.</returns>
        public HttpResponseMessage GetAll()
        {
            IList<Resultados_de_Revision> data = this.service.SelAll(false); //onlyValidates
            return Request.CreateResponse(HttpStatusCode.OK, data, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service fills only the requested window of rows; the total is set separately on
            // the next line.
            Resultados_de_RevisionPagingModel data = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Counts with the same where filter but no window, so RowCount is the total of all
            // matching rows. A page of 10 may show 10 rows while RowCount is 250.
            data.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, data, this.Configuration.Formatters.JsonFormatter);
        }

        
        [System.Web.Http.Authorize]
        /// <summary>
        /// Gets all Resultados_de_Revisions complete.
        /// </summary>
        /// <returns>A complete list of Resultados_de_Revisions.</returns>
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but uses SelAllComplete; both pass false to the service.
            IList<Resultados_de_Revision> data = this.service.SelAllComplete(false); //onlyValidates
            return Request.CreateResponse(HttpStatusCode.OK, data, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        /// <summary>
        /// Gets all Resultados_de_Revisions bye where.
        /// </summary>
        /// <param name="where">Where</param>
        /// <param name="order">Order</param>
        /// <returns>A filtered and ordered list of Resultados_de_Revision's.</returns>
        public HttpResponseMessage GetAll(string where, string order)
        {

            // where and order are handed to the service unchanged; this overload is chosen when
            // both query parameters are present.
            IList<Resultados_de_Revision> data = this.service.SelAll(false, where, order); //onlyValidates 
            return Request.CreateResponse(HttpStatusCode.OK, data, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        /// <summary>
        /// Creates a new Resultados_de_Revision.
        /// </summary>
        /// <param name="varResultados_de_Revision">Data binded Resultados_de_Revision.</param>
        /// <returns>Message Ok or BadRequest.</returns>
        public HttpResponseMessage Post(Resultados_de_Revision varResultados_de_Revision)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";

                try
                {
                    // Insert returns the new key, which is stored as text here and parsed back
                    // with Convert.ToInt32 for the entry on the next line.
                    result = System.Convert.ToString(this.service.Insert(varResultados_de_Revision));

                    // Success entry: the new key, the insert procedure name, the body serialized
                    // with JavaScriptSerializer, and the flag true.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), true);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    // No key exists after a failed insert, so 0 is recorded.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision),true);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                    // Only ServiceException is caught; any other exception leaves the action
                    // without a Spartan_Bitacora_SQL entry.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            // For each model-state entry, takes every error's ErrorMessage, or its
            // Exception.Message when ErrorMessage is empty. A number that fails to parse with no
            // message set contributes the parse exception's text.
            List<string> lstErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // Invalid input is still recorded, with the flag false and the error messages joined
            // by commas.
            Spartan_Bitacora_SQL spartan_Bitacora_SQLModelState = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), false, string.Join(",", lstErrors.ToArray()));
            this.serviceBitacora.Insert(spartan_Bitacora_SQLModelState);

            return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
        }
        
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        /// <summary>
        /// Updates a Resultados_de_Revision.
        /// </summary>
        /// <param name="id">Id Resultados_de_Revision's.</param>
        /// <param name="varResultados_de_Revision">Data binded Resultados_de_Revision.</param>
        /// <returns>Message Ok or BadRequest.</returns>
        public HttpResponseMessage Put(int id, Resultados_de_Revision varResultados_de_Revision)
        {
            // The route id must match the body's Folio. With id 5 and Folio 6 the model state can
            // be valid, yet the request falls to the 400 branch with an empty error list and an
            // empty joined message in the entry.
            if (ModelState.IsValid && id == varResultados_de_Revision.Folio)
            {
                string result = "-1";

                try
                {
                    // The service's update result is stringified and returned as the response body
                    // on success.
                    result = System.Convert.ToString(this.service.Update(varResultados_de_Revision));

                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision),true);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);

                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
                {
                    // Failure entry keeps the route id, sets the flag to false and stores the
                    // exception message.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), false, e.Message);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }

            // Same error collection as in Post; for an id mismatch alone the list is empty.
            List<string> lstErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            Spartan_Bitacora_SQL spartan_Bitacora_SQLModelState = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), false, string.Join(",", lstErrors.ToArray()));
            this.serviceBitacora.Insert(spartan_Bitacora_SQLModelState);

            return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
        }

        [HttpDelete]
        [System.Web.Http.Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";

            try
            {
                result = System.Convert.ToString(this.service.Delete(id));

                // The serialized payload is just the id, so id 7 is stored as 7.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                // Failed deletes are recorded with the flag false and the exception message, then
                // answered with 500.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, e.Message);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        
        /// <summary>
        /// Unlike Put, there is no model-state or id check; the entry's key is taken from the
        /// body's Folio.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Resultados_de_Revision varResultados_de_Revision_Datos_Generales)
        {
            string result = "-1";

            try
            {
                // Calls Update_Datos_Generales rather than Update, while the entry still names
                // sp_UpdResultados_de_Revision.
                result = System.Convert.ToString(this.service.Update_Datos_Generales(varResultados_de_Revision_Datos_Generales));

                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varResultados_de_Revision_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision_Datos_Generales),true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varResultados_de_Revision_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_de_Revision", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision_Datos_Generales), false, e.Message);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a one-row page filtered on Folio and takes the first row; First throws
            // InvalidOperationException when no row matches.
            Resultados_de_Revision varResultados_de_Revision = this.service.ListaSelAll(1, 1, "Resultados_de_Revision.Folio='" + id + "'", "").Resultados_de_Revisions.First();
            // A fresh instance is built so that only Folio and Nombre carry data and every other
            // property keeps its default.
            Resultados_de_Revision varResultados_de_Revision_Datos_Generales = new Resultados_de_Revision();
            varResultados_de_Revision_Datos_Generales.Folio = varResultados_de_Revision.Folio;
            varResultados_de_Revision_Datos_Generales.Nombre = varResultados_de_Revision.Nombre;
            return Request.CreateResponse(HttpStatusCode.OK, varResultados_de_Revision_Datos_Generales, this.Configuration.Formatters.JsonFormatter);
        }
        
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Resultados_de_RevisionGenerateID()
        {
            // Inserting an empty instance lets the service produce a new key, which is returned as
            // the response body.
            Resultados_de_Revision varResultados_de_Revision = new Resultados_de_Revision();
            string result = "-1";

            try
            {
                result = System.Convert.ToString(this.service.Insert(varResultados_de_Revision));

                // Recorded under the procedure name sp_Resultados_de_RevisionGenerateID rather
                // than the normal insert name.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Resultados_de_RevisionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException e)
            {
                // As in Post, the failure entry uses key 0 with the flag true.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Resultados_de_RevisionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varResultados_de_Revision), true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient is made for each call, so no headers carry over between requests.
            System.Net.WebClient client = new System.Net.WebClient();
            // Replaces the whole header collection with the one TokenManager builds from the
            // supplied credentials.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it.
            string jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downstream JSON is deserialized into typed records and serialized again by the
            // JSON formatter on the way out.
            List<Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision> items = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision>>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, items, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Same pattern as GetAllTunnel for a single record, with the id placed in the query
            // string.
            string jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision items = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, items, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this Tunnel sets UTF8, so the downloaded page text is decoded as UTF-8 and not
            // with WebClient's default encoding.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are added only when non-empty, each escaped with
            // Uri.EscapeDataString. For example, Folio = 5 becomes Folio%20%3D%205.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downstream JSON is passed through as text/plain without parsing, so its RowCount
            // and rows reach the caller exactly as received.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain") };

        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the collection is replaced; set before the previous line,
            // it would be lost.
            client.Headers["Content-Type"] = "application/json";
            string jsonString = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The body of the downstream Post, such as the new key, comes back as a raw string.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonString);
            // That raw string is serialized again as a JSON string, so the caller receives it
            // quoted once more.
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Resultados_de_Revision.Resultados_de_Revision emp, string user, string password)
        {
            
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string jsonString = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            
            // Id is filled from the body's Folio, so the downstream Put's check that the id
            // matches Folio holds.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString sends the DELETE with an empty body; the id travels only in the query
            // string.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);

        }

    }
}
