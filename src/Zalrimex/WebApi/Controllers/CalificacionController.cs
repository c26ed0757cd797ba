/*
 * Exposes create, read, update and delete endpoints for Calificacion records over ASP.NET Web API,
 * passing each call to ICalificacionService and returning the result as JSON. Each authorized
 * write action also records an audit entry through ISpartan_Bitacora_SQLService, built by
 * BitacoraHelper.GetBitacora from the request, the record key, the operation type, a procedure
 * name and the JSON-serialized input, both after the service call succeeds and when it throws a
 * ServiceException. The Tunnel actions carry no Authorize attribute. Instead they take a user and
 * password, get request headers from TokenManager, and call this controller's own routes at the
 * configured base URL with WebClient, relaying the reply. The constructor sets the base URL and
 * route prefix, so both are in place before any action runs.
 */
using Zalrimex.Core.Classes.Calificacion;
using Zalrimex.Services.Calificacion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
	public class CalificacionController : BaseApiController
     {
        /// <summary>
        /// Passed as the second argument of every GetBitacora call in this controller, so all audit
        /// entries written here share it.
        /// </summary>
        private static int object_id = 44455;
		private ICalificacionService service;
		private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Root address that the Tunnel actions prepend to ApiControllerUrl when they build the
		/// address of the remote call.
		/// </summary>
		public string baseApi;

		/// <summary>
		/// Static, so the value written by any instance's constructor is shared by all instances;
		/// the Tunnel actions append it to baseApi, e.g. baseApi followed by
		/// "api/Calificacion/GetAll".
		/// </summary>
		public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Both services arrive through the constructor, so the data service and the audit service
        /// are set before any action runs.
        /// </summary>
        public CalificacionController(ICalificacionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			this.serviceBitacora = bitacoraService;
			// If the DBBaseURL key is absent, the indexer yields null and ToString throws, so the
			// controller cannot be constructed.
			this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            CalificacionController.ApiControllerUrl = "api/Calificacion";
		}

        [Authorize]
        public HttpResponseMessage Get(int id) 
        {
            var item = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Returns one page plus a total count. The page comes from ListaSelAll, and RowCount is
        /// filled by a second query with the same where filter, so the count ignores paging. With
        /// maximumRows 10 and 35 matching rows, the body holds at most 10 rows and RowCount 35.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where="", string order="")
        {
            var item = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            item.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but reads through SelAllComplete instead of SelAll.
            var items = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of GetAll that forwards the caller's where and order strings unchanged to
        /// SelAll.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Calificacion varCalificacion)
        {
            // Only a valid model reaches the service; otherwise the errors collected below are
            // logged and returned with status 400.
            if (ModelState.IsValid)
            {
                string insReport = "-1";
                try
                {
                    // The service's return value becomes the response text and is also parsed by
                    // Convert.ToInt32 as the audit key, so a result that is not an integer raises
                    // a FormatException, which this catch does not handle.
                    insReport = Convert.ToString(this.service.Insert(varCalificacion));

                    Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, Convert.ToInt32(insReport), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), true, null);
                    this.serviceBitacora.Insert(bitacoraSQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // A failed insert yields no key, so this audit entry uses 0 as the key.
                    Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), true, null);
                    this.serviceBitacora.Insert(bitacoraSQL);

                    // The caller gets status 500 with the exception message as the body, after the
                    // audit entry has been written.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, insReport, Configuration.Formatters.JsonFormatter);
            }

            // Flattens every property's errors into one list, taking ErrorMessage when it is not
            // empty and the message of the attached exception otherwise.
            List<string> lstErrors = ModelState
                                                    .SelectMany(m => m.Value.Errors
                                                           .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                                                           .ToList())
                                                    .ToList<string>();

            // The error list, joined with commas, goes into the audit entry together with the
            // rejected input.
            Spartan_Bitacora_SQL bitacoraSQL_i = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), false, String.Join(",", lstErrors.ToArray()));
            this.serviceBitacora.Insert(bitacoraSQL_i);

            return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Calificacion varCalificacion)
        {
            // The route id must equal the body's Clave. A mismatch with an otherwise valid model
            // falls through to the 400 branch with an empty error list and an empty joined error
            // text.
            if (ModelState.IsValid && id == varCalificacion.Clave)
            {
                string insReport = "-1";
                try
                {
                    insReport = Convert.ToString(this.service.Update(varCalificacion));

                    Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), true, null);
                    this.serviceBitacora.Insert(bitacoraSQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Logs the failure with the exception message before returning 500 with that
                    // same message.
                    Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), false, ex.Message);
                    this.serviceBitacora.Insert(bitacoraSQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, insReport, Configuration.Formatters.JsonFormatter);
            }

            List<string> lstErrors = ModelState
                                                    .SelectMany(m => m.Value.Errors
                                                          .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                                                          .ToList())
                                                    .ToList<string>();

            Spartan_Bitacora_SQL bitacoraSQL_u = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion), false, String.Join(",", lstErrors.ToArray()));
            this.serviceBitacora.Insert(bitacoraSQL_u);

            return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // This value can stay "-1" only if the service throws, and that path returns early, so
            // the OK response carries the service's converted result.
            string insReport = "-1";
            try
            {
                insReport = Convert.ToString(this.service.Delete(id));

                // For a delete, the logged payload is only the serialized id.
                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                this.serviceBitacora.Insert(bitacoraSQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                this.serviceBitacora.Insert(bitacoraSQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, insReport, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates only the general-data part through Update_Datos_Generales. Unlike Put, it checks
        /// no ModelState and takes no route id, so the audit key is the body's Clave.
        /// </summary>
        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Calificacion varCalificacion_Datos_Generales)
        {
            string insReport = "-1";
            try
            {
                insReport = Convert.ToString(this.service.Update_Datos_Generales(varCalificacion_Datos_Generales));

                // The procedure name logged here is the same one Put uses, so entries from both
                // update paths share that name.
                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, varCalificacion_Datos_Generales.Clave, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion_Datos_Generales), true, null);
                this.serviceBitacora.Insert(bitacoraSQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, varCalificacion_Datos_Generales.Clave, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalificacion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCalificacion_Datos_Generales), false, ex.Message);
                this.serviceBitacora.Insert(bitacoraSQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, insReport, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row through the paged query with a filter on Calificacion.Clave. When
            // nothing matches, First throws InvalidOperationException, which is not caught here.
            Calificacion varItem = (this.service.ListaSelAll(1, 1, "Calificacion.Clave='" + id.ToString() + "'", "").Calificacions).First();

            //***********Datos a enviar
            Calificacion item = new Calificacion();
            // Only Clave and Descripcion are copied, so every other property of the returned
            // object keeps its default value.
            item.Clave = varItem.Clave;
            item.Descripcion = varItem.Descripcion;
            //***********

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserts a new, empty Calificacion so the service assigns a key, and returns that key as
        /// text. The audit entry records it under the name sp_CalificacionGenerateID.
        /// </summary>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage CalificacionGenerateID()
        {
            Calificacion item = new Calificacion();
            string insReport = "-1";
            try
            {
                insReport = Convert.ToString(this.service.Insert(item));

                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, Convert.ToInt32(insReport), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_CalificacionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(item), true, null);
                this.serviceBitacora.Insert(bitacoraSQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacoraSQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, CalificacionController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_CalificacionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(item), true, null);
                this.serviceBitacora.Insert(bitacoraSQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, insReport, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnels

        /// <summary>
        /// Calls GetAll on the base API with headers for the given credentials and deserializes the
        /// reply into a list before serializing it again. A WebException from WebClient is not
        /// caught here.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            Uri uri = new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/GetAll");
            string respData = wClient.DownloadString(uri);

            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            List<Calificacion> item = js.Deserialize<List<Calificacion>>(respData);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // For id 7, the address is baseApi followed by "api/Calificacion/Get?id=7".
            Uri uri = new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/Get?id=" + id.ToString());
            string respData = wClient.DownloadString(uri);

            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The reply is read into a single Calificacion and then serialized again by the JSON
            // formatter.
            Calificacion item = js.Deserialize<Calificacion>(respData);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8; the other Tunnel actions leave the
            // WebClient default in place.
            wClient.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped and appended only when not null or empty. With
            // startRowIndex 0, maximumRows 10 and empty filters, the path after baseApi is
            // "api/Calificacion/ListaSelAll?startRowIndex=0&maximumRows=10".
            Uri uri = new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            string respData = wClient.DownloadString(uri);
            // The reply is passed back as plain text without deserializing, so the caller receives
            // the remote JSON unchanged, including RowCount.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(respData, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Calificacion emp, string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The remote Post binds the body as a Calificacion, so the content type is set to JSON
            // to match the serialized payload.
            wClient.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = serializer.Serialize(emp);

            // The remote result string is returned wrapped as a JSON string, not parsed.
            string postResult = wClient.UploadString(new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Calificacion emp, string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wClient.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = serializer.Serialize(emp);

            // The Id in the query comes from emp.Clave, so the remote Put's check that the route
            // id equals the body's Clave passes for this call.
            string putResult = wClient.UploadString(new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/Put?Id=" + (emp.Clave).ToString()), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, putResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wClient = new System.Net.WebClient();
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wClient.Headers["Content-Type"] = "application/json";

            // Sends DELETE with an empty body through UploadString and relays the remote reply as
            // a JSON string.
            string deleteResult = wClient.UploadString(new Uri(this.baseApi + CalificacionController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, deleteResult, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
