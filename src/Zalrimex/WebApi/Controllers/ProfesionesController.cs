/*
 * Exposes the Profesiones records over Web API by handing each request to the injected
 * IProfesionesService and wrapping the result in a JSON HttpResponseMessage. Post, Put, Delete,
 * Put_Datos_Generales and ProfesionesGenerateID each write one audit entry through
 * serviceBitacora, built by BitacoraHelper.GetBitacora from the request, object_id, a record key,
 * an operation type, a procedure label and the serialized input. The Tunnel actions do not touch
 * the services. They call this same controller's routes at the address in baseApi +
 * ApiControllerUrl, using headers from TokenManager built from the caller's user and password, and
 * relay what comes back. Both parts of that address are set in the constructor, so the tunnels
 * rely on construction having read DBBaseURL.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Profesiones;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Profesiones;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Web api controller class for get Profesiones class using sql server
    /// </summary>
    /// <seealso cref="Zalrimex.WebApi.Controllers.BaseApiController" />
    /// <seealso cref="System.Web.Http.ApiController" />
    public class ProfesionesController : BaseApiController
    {
        /// <summary>
        /// Data service for Profesiones; every read and write action goes through it, and it is
        /// injected once per controller instance.
        /// </summary>
        private IProfesionesService service;
        /// <summary>
        /// Audit service that stores each Spartan_Bitacora_SQL entry built in the write actions.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Passed as the second argument to every BitacoraHelper.GetBitacora call in this
        /// controller, so all audit entries written here carry this same value.
        /// </summary>
        private static int object_id = 44377;

        /// <summary>
        /// Base Api Url defined in secure_test web/app.config
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Api controller Url
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Initializes an api controller instance
        /// </summary>
        /// <param name="service">The service for getting profesiones class</param>
		/// <param name="bitacoraService">The service for saving odp_bitacora class </param>
        public ProfesionesController(IProfesionesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			this.serviceBitacora = bitacoraService;

            // AppSettings returns null for a missing key, and calling ToString on null throws, so
            // the controller cannot be built without a DBBaseURL setting.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            // Static, so it is shared by all instances and rewritten on each construction. Tunnel
            // URLs are built as baseApi + this + "/Action" with no separator added, so baseApi
            // must end in "/", e.g. a base of "X/" gives "X/api/Profesiones/GetAll".
            ApiControllerUrl = "api/Profesiones";
        }

        /// <summary>
        /// Get a profesiones class instance by its primary key id
        /// </summary>
        /// <param name="id">Unique identifier</param>
		/// <returns>Profesiones instance</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The second argument is passed as false here and in the other reads; whatever the
            // service returns, including null, goes back with status 200.
            Profesiones postItem = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, postItem, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
        /// Gets all profesiones class instances
        /// </summary>
		/// <returns>Profesiones instances</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list, serialized by the JSON formatter.
            IList<Profesiones> varProfesiones = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all profesiones class instances
        /// </summary>
        /// <param name="startRowIndex">Staring row index</param>
        /// <param name="maximumRows">Maximum rows number</param>
		/// <param name="where">Where sql statement</param>
		/// <param name="order">Order by sql statement</param>
		/// <returns>Profesiones instances</returns>
        /// <response code="200">OK</response>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings are passed to the service as given. startRowIndex and
            // maximumRows choose the page, e.g. 1 and 10 for the first ten rows.
            ProfesionesPagingModel modelList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second call with the same filter fills RowCount with the full match count, not the
            // page size, so a client can work out the number of pages.
            modelList.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, modelList, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
        /// Gets a profesiones class full instance
        /// </summary>
		/// <returns>Profesiones instance</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but taken from SelAllComplete.
            IList<Profesiones> varProfesiones = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets all profesiones class instances filtered
        /// </summary>
		/// <param name="where">Where sql statement</param>
		/// <param name="order">Order by sql statement</param>
		/// <returns>Profesiones instances</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards the where and order strings to SelAll unchanged.
            IList<Profesiones> varProfesiones = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Insert a profesiones class instance 
        /// </summary>
        /// <param name="varProfesiones">Profesiones class instance</param>
		/// <returns>posted Profesiones</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage Post(Profesiones varProfesiones)
        {
            // Binding and validation errors are checked before anything reaches the service; on
            // failure no insert is attempted.
            if (!ModelState.IsValid)
            {
                // Flattens every error of every model-state entry into one list, using the error
                // message when present and the exception message when the text is empty.
                var errorList = (from m in ModelState
                 from err in m.Value.Errors
                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Key 0 is logged because no row exists yet; the error list is joined with commas
                // into the audit text.
                Spartan_Bitacora_SQL varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_InsProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , false, string.Join(",", errorList.ToArray()));

                // The failed attempt is audited before the 400 is returned, so rejected input
                // leaves a trace.
                serviceBitacora.Insert(varBitacoraError);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

            // Overwritten on success; the catch returns before this default could be sent.
            string rowsAffected = "-1";

            try
            {
                // The service result is turned into a string for the response and back into an int
                // for the audit key, e.g. 12 becomes "12" in the body and 12 in the entry.
                rowsAffected = Convert.ToString(service.Insert(varProfesiones));

                Spartan_Bitacora_SQL varBitacoraSuccessful = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(rowsAffected)
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_InsProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , true);

                // This audit write sits inside the try, so a ServiceException raised here also
                // lands in the catch below and gives a 500 even though the insert ran.
                serviceBitacora.Insert(varBitacoraSuccessful);
            }
            catch (ServiceException svrx)
            {
                Spartan_Bitacora_SQL varBitacoraSqlError = BitacoraHelper.GetBitacora(Request, object_id, 0
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_InsProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , true);

                serviceBitacora.Insert(varBitacoraSqlError);

                // Only ServiceException is caught; other exceptions leave the action unhandled.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, svrx.Message);
            }

            // The count is sent as a JSON string, e.g. "12", not as a number.
            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Update a profesiones class complete instance
        /// </summary>
        /// <param name="id">Profesiones class instance id</param>
        /// <param name="varProfesiones">Profesiones class instance</param>
		/// <returns>updated  Profesiones row count</returns>
        /// <response code="200">OK</response>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Profesiones varProfesiones)
        {
            // Also rejects a request whose route id differs from the body's Clave. With a PUT to
            // id 5 carrying Clave 7, model state may hold no errors, so the response is 400 with
            // an empty list and the audit text is empty.
            if (!ModelState.IsValid || id != varProfesiones.Clave)
            {
                var errorList = (from m in ModelState
                 from err in m.Value.Errors
                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                
                // Update entries are keyed by the route id, which after the check above equals
                // Clave.
                Spartan_Bitacora_SQL varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.UPDATE
                            , "sp_UpdProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , false, string.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(varBitacoraError);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

            string rowsAffected = "-1";

            try
            {
                // Returns whatever count the service reports; zero is still answered with 200.
                rowsAffected = Convert.ToString(service.Update(varProfesiones));

                Spartan_Bitacora_SQL varBitacoraSuccessful = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.UPDATE
                            , "sp_UpdProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , true);

                serviceBitacora.Insert(varBitacoraSuccessful);
            }
            catch (ServiceException svrx)
            {
                Spartan_Bitacora_SQL varBitacoraSqlError = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.UPDATE
                            , "sp_UpdProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , false, svrx.Message);

                // Unlike the insert path, the failure entry here carries false and the exception
                // message.
                serviceBitacora.Insert(varBitacoraSqlError);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svrx.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Deletes by key. Model state can only hold binding errors for id here, e.g. a non-numeric
        /// value, and those are audited and answered with 400 as in Post.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            if (!ModelState.IsValid)
            {
                var errorList = (from m in ModelState
                 from err in m.Value.Errors
                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                
                // The serialized input is just the number, e.g. id 5 is logged as "5".
                Spartan_Bitacora_SQL varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.DELETE
                            , "sp_DelProfesiones"
                            , new JavaScriptSerializer().Serialize(id)
                            , false, string.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(varBitacoraError);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

            string rowsAffected = "-1";

            try
            {
                // Delete result follows the same string conversion as insert and update.
                rowsAffected = Convert.ToString(service.Delete(id));

                Spartan_Bitacora_SQL varBitacoraSuccessful = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.DELETE
                            , "sp_DelProfesiones"
                            , new JavaScriptSerializer().Serialize(id)
                            , true);

                // As in Post, a ServiceException from this audit write is caught below and
                // produces a 500 after the delete ran.
                serviceBitacora.Insert(varBitacoraSuccessful);
            }
            catch (ServiceException svrx)
            {
                Spartan_Bitacora_SQL varBitacoraSqlError = BitacoraHelper.GetBitacora(Request, object_id, id
                            , BitacoraHelper.TypeSql.DELETE
                            , "sp_DelProfesiones"
                            , new JavaScriptSerializer().Serialize(id)
                            , false, svrx.Message);

                serviceBitacora.Insert(varBitacoraSqlError);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svrx.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Update a profesiones class simple instance
        /// </summary>
        /// <param name="varProfesiones_Datos_Generales">Profesiones class instance id</param>
		/// <returns>updated  Profesiones row count</returns>
        /// <response code="200">OK</response>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Profesiones varProfesiones_Datos_Generales)
        {
            // No model-state or id check here: the body goes straight to Update_Datos_Generales.
            string rowsAffected = "-1";

            try
            {
                // Calls Update_Datos_Generales rather than Update, while the audit entries below
                // use the same "sp_UpdProfesiones" label as Put, so the two are not told apart in
                // the log.
                rowsAffected = Convert.ToString(service.Update_Datos_Generales(varProfesiones_Datos_Generales));

                // The audit key comes from the body's Clave, since this action has no route id.
                Spartan_Bitacora_SQL varBitacoraSuccessful = BitacoraHelper.GetBitacora(Request, object_id, varProfesiones_Datos_Generales.Clave
                            , BitacoraHelper.TypeSql.UPDATE
                            , "sp_UpdProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones_Datos_Generales)
                            , true);

                serviceBitacora.Insert(varBitacoraSuccessful);
            }
            catch (ServiceException svrx)
            {
                Spartan_Bitacora_SQL varBitacoraSqlError = BitacoraHelper.GetBitacora(Request, object_id, varProfesiones_Datos_Generales.Clave
                            , BitacoraHelper.TypeSql.UPDATE
                            , "sp_UpdProfesiones"
                            , new JavaScriptSerializer().Serialize(varProfesiones_Datos_Generales)
                            , false, svrx.Message);

                serviceBitacora.Insert(varBitacoraSqlError);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svrx.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get a profesiones class instance by its primary key id
        /// </summary>
        /// <param name="id">Unique identifier</param>
		/// <returns>Profesiones instance</returns>
        /// <response code="200">OK</response>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads through the paging query instead of GetByKey: one row starting at index 1,
            // filtered by a clause such as "Profesiones.Clave='8'" for id 8. Because id is an int
            // the clause only ever holds digits. First throws InvalidOperationException when no
            // row matches.
            Profesiones postItem = service.ListaSelAll(1, 1, "Profesiones.Clave='" + id.ToString() + "'", "").Profesioness.First();

            // A fresh instance is filled so that only Clave and Descripcion are sent; every other
            // property keeps its default value.
            Profesiones varProfesiones = new Profesiones();
            varProfesiones.Clave = postItem.Clave;
            varProfesiones.Descripcion = postItem.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

		
        /// <summary>
        /// Inserts a Profesiones with every property at its default and returns the value Insert
        /// reports, which also becomes the audit key.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ProfesionesGenerateID()
        {
            Profesiones varProfesiones = new Profesiones();
            string rowsAffected = "-1";

            try
            {
                // The empty instance goes through the same Insert as Post, without any model
                // validation.
                rowsAffected = Convert.ToString(service.Insert(varProfesiones));

                Spartan_Bitacora_SQL varBitacoraSuccessful = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(rowsAffected)
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_ProfesionesGenerateID"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , true);

                serviceBitacora.Insert(varBitacoraSuccessful);
            }
            catch (ServiceException svrx)
            {
                // Failure is logged with key 0 under the "sp_ProfesionesGenerateID" label.
                Spartan_Bitacora_SQL varBitacoraSqlError = BitacoraHelper.GetBitacora(Request, object_id, 0
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_ProfesionesGenerateID"
                            , new JavaScriptSerializer().Serialize(varProfesiones)
                            , true);

                serviceBitacora.Insert(varBitacoraSqlError);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svrx.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Fetches the full list from this controller's own GetAll route at baseApi, sending the
        /// headers TokenManager builds from user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException on a non-success status, e.g. when authorization
            // fails; it is not caught, so the failure propagates out of the action.
            string Resultado = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The text is parsed into objects and serialized again through the JSON formatter, so
            // the client gets the formatter's output rather than the raw text.
            List<Profesiones> varProfesiones = new JavaScriptSerializer().Deserialize<List<Profesiones>>(Resultado);

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets a profesiones class instance by its primary key id
        /// </summary>
        /// <param name="id">Unique identifier</param>
		/// <returns>Profesiones instance</returns>
        /// <response code="200">OK</response>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls the single-record Get route with id in the query string.
            string Resultado = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            Profesiones varProfesiones = new JavaScriptSerializer().Deserialize<Profesiones>(Resultado);

            return Request.CreateResponse(HttpStatusCode.OK, varProfesiones, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all profesiones class instances
        /// </summary>
        /// <param name="startRowIndex">Staring row index</param>
        /// <param name="maximumRows">Maximum rows number</param>
		/// <param name="Where">Where sql statement</param>
		/// <param name="Order">Order by sql statement</param>
		/// <returns>Profesiones instances</returns>
        /// <response code="200">OK</response>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            // The body is decoded as UTF-8; the other tunnels leave WebClient's default encoding.
            webClient.Encoding = System.Text.Encoding.UTF8;
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString. For example, startRowIndex 1, maximumRows 10 and Where
            // "Clave=3" give "ListaSelAll?startRowIndex=1&maximumRows=10&Where=Clave%3D3".
            string Resultado = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + ((String.IsNullOrEmpty(Where) == true) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((String.IsNullOrEmpty(Order) == true) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Unlike the other tunnels, the downstream JSON is not parsed: it is passed through
            // unchanged, RowCount included, labeled text/plain.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(Resultado, System.Text.Encoding.UTF8, "text/plain")
            };

            return response;
        }

        /// <summary>
        /// Insert a profesiones class instance 
        /// </summary>
        /// <param name="emp">Profesiones class instance</param>
		/// <returns>posted Profesiones</returns>
        /// <response code="200">OK</response>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Profesiones emp, string user, string password)
        {
            // Create a new WebClient instance.
            WebClient myWebClient = new WebClient();
            // Assigning Headers replaces the whole collection, so it must come before Content-Type
            // is set; reversing the two lines would drop Content-Type.
            myWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Define the header content-type.
            myWebClient.Headers["Content-Type"] = "application/json";

            // The record is serialized with JavaScriptSerializer so the Post route can bind it
            // from JSON.
            string returnJson = new JavaScriptSerializer().Serialize(emp);

            // You must call POST method for this method to work
            string POSTResponseBuffer = myWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", returnJson);

            // The downstream reply, already JSON text, is returned as a string value, so a reply
            // of "12" reaches the client quoted inside another JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, POSTResponseBuffer, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Update a profesiones class complete instance
        /// </summary>
        /// <param name="emp">Profesiones class instance</param>
		/// <returns>updated  Profesiones row count</returns>
        /// <response code="200">OK</response>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Profesiones emp, string user, string password)
        {
            // Create a new WebClient instance.
            WebClient myWebClient = new WebClient();
            // As in PostTunnel, headers are replaced first and Content-Type added afterwards.
            myWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Define the header content-type.
            myWebClient.Headers["Content-Type"] = "application/json";

            string returnJson = new JavaScriptSerializer().Serialize(emp);

            // The query id is taken from emp.Clave, so the target Put sees a route id equal to the
            // body's Clave and passes its match check.
            string POSTResponseBuffer = myWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", returnJson);

            return Request.CreateResponse(HttpStatusCode.OK, POSTResponseBuffer, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Delete a profesiones class instance
        /// </summary>
        /// <param name="id">Profesiones class instance id</param>
		/// <returns>Deleted  Profesiones row count</returns>
        /// <response code="200">OK</response>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            // Create a new WebClient instance.
            WebClient myWebClient = new WebClient();
            // Same header order as the other write tunnels.
            myWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Define the header content-type.
            myWebClient.Headers["Content-Type"] = "application/json";

            // The DELETE is sent with an empty body; the record key travels only in the query
            // string.
            string POSTResponseBuffer = myWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            // The reply is returned as a string, as in the other write tunnels.
            return Request.CreateResponse(HttpStatusCode.OK, POSTResponseBuffer, Configuration.Formatters.JsonFormatter);
        }

    }
}
