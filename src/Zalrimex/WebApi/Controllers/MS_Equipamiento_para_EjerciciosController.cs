/*
 * Exposes CRUD operations for MS_Equipamiento_para_Ejercicios records over ASP.NET Web API,
 * delegating data access to an injected service and writing a Spartan_Bitacora_SQL log row after
 * every insert, update or delete attempt, whether it succeeds or fails. Read actions return the
 * service result serialized with the JSON formatter. Write actions catch ServiceException, log it,
 * and answer 500 with its message. The Tunnel region re-issues calls to this same controller's
 * routes through WebClient, building authentication headers from a user and password passed in the
 * query instead of relying on [Authorize].
 */
using Zalrimex.Core.Classes.MS_Equipamiento_para_Ejercicios;
using Zalrimex.Services.MS_Equipamiento_para_Ejercicios;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;
using System.Text;
using System.Runtime.Serialization.Json;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
namespace Zalrimex.WebApi.Controllers
{
/// <summary>
/// All actions share the static object_id and ApiControllerUrl, so every instance writes its log
/// rows under the same object identifier and builds tunnel URLs from the same route prefix.
/// </summary>
public class MS_Equipamiento_para_EjerciciosController : BaseApiController
{
		//*******************Variables y constructores ***************************************
        private static int object_id = 44579 ;
		/// <summary>
		/// Injected data-access service; every read and write action goes through it.
		/// </summary>
		private IMS_Equipamiento_para_EjerciciosService service;
		/// <summary>
		/// Writes the log rows built by BitacoraHelper; it is called even when the main operation
		/// failed.
		/// </summary>
		private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL of the API that the tunnel actions call; ApiControllerUrl is appended directly
        /// with no separator.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, yet reassigned to the same value by each constructor call, so it is set only
        /// once a controller has been constructed.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
		
		/// <summary>
		/// Both services come from the dependency resolver; the constructor reads configuration and
		/// fails if the DBBaseURL setting is absent.
		/// </summary>
		public MS_Equipamiento_para_EjerciciosController(IMS_Equipamiento_para_EjerciciosService service,
			ISpartan_Bitacora_SQLService bitacoraService )
			{
				this.service = service;
				this.serviceBitacora = bitacoraService;
				// If the DBBaseURL app setting is missing, the indexer returns null and ToString
				// throws NullReferenceException, so the controller cannot be built.
				baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
                // Tunnel URLs are baseApi + "api/MS_Equipamiento_para_Ejercicios" + "/Action", for
                // example "…/api/MS_Equipamiento_para_Ejercicios/GetAll".
                ApiControllerUrl = "api/" + "MS_Equipamiento_para_Ejercicios";
			}
			#region Service Operations
    /// <summary>
    /// Gets a record by its identifier.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns>The record.</returns>
    /// <response code="401" >You need to include an Authenticate Header</response>
    /// <response code="500" >Internal server error.</response>
    [Authorize]
    public HttpResponseMessage Get(int id)
    {
        // The false flag is passed to the service unchanged; whatever item the service returns,
        // including null, is serialized with status 200.
        MS_Equipamiento_para_Ejercicios item = service.GetByKey(id, false);
        return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
    }

    /// <summary>
    /// Gets the list of records.
    /// </summary>
    /// <returns></returns>
    /// <response code="401" >You need to include an Authenticate Header</response>
    /// <response code="500" >Internal server error.</response>
    [Authorize]
    public HttpResponseMessage GetAll()
    {
            // Returns every record the service yields, serialized as a JSON array.
            IList<MS_Equipamiento_para_Ejercicios> item = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, String where = "", string order = "")
        {
            // Fetches one page and then asks for the total count with the same filter, so RowCount
            // reflects all matching rows, not only the page size.
            MS_Equipamiento_para_EjerciciosPagingModel item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count is a second service call; if rows change between the two calls, RowCount
            // and the page contents can disagree.
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but uses the service's SelAllComplete query.
            IList<MS_Equipamiento_para_Ejercicios> item = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // The where and order strings go to the service unchanged; this overload is chosen
            // when both query parameters are supplied.
            IList<MS_Equipamiento_para_Ejercicios> item = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

    /// <summary>
    /// Creates a new record.
    /// </summary>
    /// <param name="varMS_Equipamiento_para_Ejercicios">The record to create.</param>
    /// <returns></returns>
    /// <response code="400" >The record is invalid.</response>
    /// <response code="401" >You need to include an Authenticate Header</response>
    /// <response code="500" >Internal server error.</response>
    [Authorize]
    public HttpResponseMessage Post(MS_Equipamiento_para_Ejercicios varMS_Equipamiento_para_Ejercicios)
    {
        // Model binding and data-annotation validation have already run; an invalid body goes to
        // the else branch and is never inserted.
        if (ModelState.IsValid)
        {
            // This value is returned only if the insert leaves it unchanged. A ServiceException
            // returns early, so on the normal path it holds the service's result.
            string last_insert_id = "-1";

            try
            {
                // The key returned by the service is stored as a string so it can be sent back in
                // the response and converted back to int for the log.
                last_insert_id = Convert.ToString(service.Insert(varMS_Equipamiento_para_Ejercicios));

                // A successful insert is logged with the new key, the procedure name, the
                // JSON-serialized request body and a success flag of true.
                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(last_insert_id), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), true, null);
                serviceBitacora.Insert(entity_bitacora);
            }
            catch (ServiceException ex)
            {
                // Failures are logged with key 0, because no record exists, and with the exception
                // message as the error text.
                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), false, ex.Message);
                serviceBitacora.Insert(entity_bitacora);

                // Only ServiceException is caught here; any other exception leaves the action
                // unlogged and is handled by the framework.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // The body is the new key as a JSON string, for example "17".
            return Request.CreateResponse(HttpStatusCode.OK, last_insert_id, Configuration.Formatters.JsonFormatter);
        }
        else
        {
            // Each model error contributes its ErrorMessage or, when that is empty, its
            // exception's message, so binding failures still produce text.
            List<string> items = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), false, string.Join(",", items.ToArray()));
            serviceBitacora.Insert(entity_bitacora);

            // The same error list that was comma-joined for the log is returned as a JSON array
            // with status 400.
            return Request.CreateResponse(HttpStatusCode.BadRequest, items);
        }
    }

    /// <summary>
    /// Updates a record by its identifier.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="varMS_Equipamiento_para_Ejercicios">The updated record.</param>
    /// <returns></returns>
    /// <response code="400" >The record is invalid.</response>
    /// <response code="401" >You need to include an Authenticate Header</response>
    /// <response code="500" >Internal server error.</response>
    [Authorize]
    [HttpPut]
    public HttpResponseMessage Put(int id, MS_Equipamiento_para_Ejercicios varMS_Equipamiento_para_Ejercicios)
    {
        // The route id must equal the body's Folio. If only the ids differ, ModelState has no
        // errors, so the 400 response carries an empty list.
        if (ModelState.IsValid && id == varMS_Equipamiento_para_Ejercicios.Folio)
        {
            string last_insert_id = "-1";

            try
            {
                // The service's return value is echoed back as the response string; what it
                // represents is defined by the service.
                last_insert_id = Convert.ToString(service.Update(varMS_Equipamiento_para_Ejercicios));

                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), true, null);
                serviceBitacora.Insert(entity_bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), false, ex.Message);
                serviceBitacora.Insert(entity_bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, last_insert_id, Configuration.Formatters.JsonFormatter);
        }
        else
        {
            // This branch covers both invalid models and id/Folio mismatches, and logs under the
            // route id in either case.
            List<string> items = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), false, string.Join(",", items.ToArray()));
            serviceBitacora.Insert(entity_bitacora);

            return Request.CreateResponse(HttpStatusCode.BadRequest, items);
        }
    }

    /// <summary>
    /// Deletes by key and logs the serialized id, not the whole record.
    /// </summary>
    [Authorize]
    [HttpDelete]
    public HttpResponseMessage Delete(int id)
    {
        // Replaced by the service's result on success; a ServiceException returns a 500 response
        // first.
        string last_insert_id = "-1";

        try
        {
            last_insert_id = Convert.ToString(service.Delete(id));

            // JavaScriptSerializer turns the int id into its plain number text for the log's data
            // field.
            Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
            serviceBitacora.Insert(entity_bitacora);
        }
        catch (ServiceException ex)
        {
            Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
            serviceBitacora.Insert(entity_bitacora);

            return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, last_insert_id, Configuration.Formatters.JsonFormatter);
    }
        /// <summary>
        /// Unlike Put, this action skips the ModelState check and has no route id to match; Folio
        /// inside the body alone selects the record.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Equipamiento_para_Ejercicios varMS_Equipamiento_para_Ejercicios_Datos_Generales)
        {
                string last_insert_id = "-1";

                try
                {
                    // Update_Datos_Generales is a separate service path from Update, yet the log
                    // rows below use the sp_UpdMS_Equipamiento_para_Ejercicios name.
                    last_insert_id = Convert.ToString(service.Update_Datos_Generales(varMS_Equipamiento_para_Ejercicios_Datos_Generales));

                    // The log key comes from the body's Folio because there is no route id.
                    Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Equipamiento_para_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios_Datos_Generales), true, null);
                    serviceBitacora.Insert(entity_bitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Equipamiento_para_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Equipamiento_para_Ejercicios", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(entity_bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, last_insert_id, Configuration.Formatters.JsonFormatter);
         }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with page size 1 and a Folio filter built from the int id. If
            // no row matches, First throws InvalidOperationException.
            MS_Equipamiento_para_Ejercicios varMS_Equipamiento_para_EjerciciosModify = service.ListaSelAll(1, 1, "MS_Equipamiento_para_Ejercicios.Folio='" + id.ToString() + "'", "").MS_Equipamiento_para_Ejercicioss.First();
            // A fresh object is filled so the response carries only Folio, Equipamento and
            // Equipamento_Equipamiento_para_Ejercicios; every other property keeps its default
            // value.
            MS_Equipamiento_para_Ejercicios result = new MS_Equipamiento_para_Ejercicios();
            result.Folio = varMS_Equipamiento_para_EjerciciosModify.Folio;
            result.Equipamento = varMS_Equipamiento_para_EjerciciosModify.Equipamento;
            result.Equipamento_Equipamiento_para_Ejercicios = varMS_Equipamiento_para_EjerciciosModify.Equipamento_Equipamiento_para_Ejercicios;
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    [Authorize]
    [HttpGet]
    public HttpResponseMessage MS_Equipamiento_para_EjerciciosGenerateID()
    {
            // Inserts an entity with only default values, so the database assigns a key that a
            // caller can fill in later through Put or Put_Datos_Generales.
            MS_Equipamiento_para_Ejercicios varMS_Equipamiento_para_Ejercicios = new MS_Equipamiento_para_Ejercicios();

            string result = "-1";

            try
            {
                // The generated key becomes the response body and, converted back to int, the log
                // key.
                result = Convert.ToString(service.Insert(varMS_Equipamiento_para_Ejercicios));

                // Logged under its own procedure name so generated IDs can be told apart from
                // ordinary inserts in the log.
                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MS_Equipamiento_para_EjerciciosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), true, null);
                serviceBitacora.Insert(entity_bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL entity_bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Equipamiento_para_EjerciciosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMS_Equipamiento_para_Ejercicios), false, ex.Message);
                serviceBitacora.Insert(entity_bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
        //***************************************************************************
        //************************ Tunnel API URL********************************
        //*************************************************************************
        #region Tunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // Tunnel actions carry no [Authorize]; credentials arrive as query parameters and are
            // turned into request headers for the call back into this API.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Calls this controller's own GetAll route, which requires the headers set above.
            String items = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer js = new JavaScriptSerializer();
            // The downloaded JSON is deserialized into entities and then serialized again for the
            // response.
            List<MS_Equipamiento_para_Ejercicios> queryResult = js.Deserialize<List<MS_Equipamiento_para_Ejercicios>>(items); 
            return Request.CreateResponse(HttpStatusCode.OK, queryResult, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            String items = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id="+id);
            JavaScriptSerializer js = new JavaScriptSerializer();
            MS_Equipamiento_para_Ejercicios queryResult = js.Deserialize<MS_Equipamiento_para_Ejercicios>(items);
            return Request.CreateResponse(HttpStatusCode.OK, queryResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, String user, String password)
        {
            // This tunnel disposes its WebClient and sets UTF-8 so non-ASCII text in the paged
            // result is decoded correctly.
            using (var wc = new WebClient())
            {
                wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
                wc.Encoding = Encoding.UTF8;
                // Where and Order are URL-escaped and left out entirely when null or empty. For
                // example, startRowIndex=1, maximumRows=10 and an empty Where give
                // "/ListaSelAll?startRowIndex=1&maximumRows=10".
                String items = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                // The remote JSON is passed through as text/plain without being deserialized,
                // unlike the other tunnel actions.
                return new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(items, System.Text.Encoding.UTF8, "text/plain")
                };
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Equipamiento_para_Ejercicios emp, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The Content-Type header is set so the target Post action binds the JSON body as the
            // entity.
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            string dataString = js.Serialize(emp);
            // The remote response text, which is the new key as JSON, is wrapped again as a JSON
            // string in this response.
            string content = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", dataString);
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Equipamiento_para_Ejercicios emp, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            string dataString = js.Serialize(emp);

            // The route id comes from emp.Folio, so the id check in the remote Put passes whenever
            // the same object is sent.
            string content = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", dataString);
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // DELETE is sent with an empty body; the id travels only in the query string.
            string content = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, content, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
