/*
 * ASP.NET Web API controller that serves MS_Calorias records through the injected service and
 * writes a Spartan_Bitacora_SQL log entry for each write it makes. Read actions pass their
 * arguments straight to the service and return its result as JSON. Write actions call the service
 * and then store a log entry built by BitacoraHelper: a success entry with the record key, or,
 * when a ServiceException is thrown, a failure entry with the message, followed by a 500 reply.
 * The Tunnel actions never call the service. Each one calls the matching action at the DBBaseURL
 * host with a WebClient whose auth header comes from TokenManager, and passes the remote reply
 * back.
 */
using System;
using System.Web.Http;
using Zalrimex.Core.Classes.MS_Calorias;
using Zalrimex.Data;
using Zalrimex.Services.MS_Calorias;
using System.Net.Http;
using System.Net;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Linq;
using oAuth.WebApi.Helpers;
using System.Net.Http.Formatting;
using oAuth.WebAPI.Consumer;
using System.Text;
using System.Configuration;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services come in through the constructor, so the dependency resolver must be able to
    /// supply IMS_CaloriasService and ISpartan_Bitacora_SQLService.
    /// </summary>
    public class MS_CaloriasController : BaseApiController
    {
        private IMS_CaloriasService service;
        /// <summary>
        /// Entity identifier passed as the object id to every BitacoraHelper.GetBitacora call in
        /// this controller, so all log entries from here are grouped under the same value.
        /// </summary>
        private static int object_id = 44729;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Remote host root for the Tunnel actions, read from AppSettings["DBBaseURL"]; if the key
        /// is absent the indexer yields null and ToString throws, so the controller cannot be
        /// constructed.
        /// </summary>
        public string baseApi;
        public MS_CaloriasController(IMS_CaloriasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The static ApiControllerUrl is set again each time a controller is constructed;
            // Tunnel URLs are built by plain concatenation of baseApi, this value and the action
            // path, with no separator inserted.
            ApiControllerUrl = "api/MS_Calorias";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Returns whatever GetByKey yields for the key, serialized with the JSON formatter
            // regardless of the request's Accept header.
            var returnValue = service.GetByKey(id, false);
            return Request.CreateResponse<MS_Calorias>(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var returnValue = service.SelAll(false);
            return Request.CreateResponse<IList<MS_Calorias>>(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page of rows in a paging model, using the same where and
            // order strings it received.
            var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is fetched by a separate count call with the same where filter, so
            // RowCount describes the whole filtered set and not just this page.
            list.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse<MS_CaloriasPagingModel>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var returnValue = service.SelAllComplete(false);
            return Request.CreateResponse<IList<MS_Calorias>>(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are passed to the service as given; this overload is
            // chosen when both query parameters are present.
            var returnValue = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<MS_Calorias>>(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Post(MS_Calorias varMS_Calorias)
        {
            // Valid models are inserted and logged; otherwise control falls through to the
            // validation-error path below.
            if (ModelState.IsValid)
            {
                // The "-1" default is never returned, because a thrown ServiceException leaves
                // through the catch block before the OK reply is built.
                var strResult = "-1";
                try
                {
                    // The service's return value is kept as a string for the reply and converted
                    // back with Convert.ToInt32 for the log key, so it has to be numeric text.
                    strResult = Convert.ToString(service.Insert(varMS_Calorias));
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, Convert.ToInt32(strResult),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        true);
                    // The log entry is written only after Insert returns; if writing the log
                    // throws, the insert has already happened.
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    // Key 0 is logged because no record key exists when the insert fails.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, 0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        false, e.Message);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                    // Only ServiceException is caught here; any other exception propagates without
                    // a failure log entry.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse<String>(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
            }
            // Collects every model-binding error, using ErrorMessage and falling back to the
            // exception message when ErrorMessage is empty.
            var listErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            // The errors are joined with commas into the failure log text, e.g. two errors "A" and
            // "B" become "A,B".
            Spartan_Bitacora_SQL spartan_Bitacora_SQL_Error = BitacoraHelper.GetBitacora(
                this.Request, object_id, 0,
                BitacoraHelper.TypeSql.INSERT,
                "sp_InsMS_Calorias",
                new JavaScriptSerializer().Serialize(varMS_Calorias),
                false, string.Join(",", listErrors.ToArray()));
            this.serviceBitacora.Insert(spartan_Bitacora_SQL_Error);
            return Request.CreateResponse(HttpStatusCode.BadRequest, listErrors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MS_Calorias varMS_Calorias)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // the action replies 400 with an empty error list and logs an empty message.
            if (ModelState.IsValid && id == varMS_Calorias.Folio)
            {
                var strResult = "-1";
                try
                {
                    // The update result is returned as a string in the same way as Post's insert
                    // result.
                    strResult = Convert.ToString(service.Update(varMS_Calorias));
                    // Unlike Post, the route id is logged as the key on success and on failure
                    // alike.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        true);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        false, e.Message);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse<String>(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
            }
            var listErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL spartan_Bitacora_SQL_Error = BitacoraHelper.GetBitacora(
                this.Request, object_id, id,
                BitacoraHelper.TypeSql.UPDATE,
                "sp_UpdMS_Calorias",
                new JavaScriptSerializer().Serialize(varMS_Calorias),
                false, string.Join(",", listErrors.ToArray()));
            this.serviceBitacora.Insert(spartan_Bitacora_SQL_Error);
            return Request.CreateResponse(HttpStatusCode.BadRequest, listErrors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Same "-1" default pattern as Post; it never reaches the client.
            var strResult = "-1";
            try
            {
                strResult = Convert.ToString(service.Delete(id));
                // The logged payload is only the serialized id, e.g. id 7 is stored as "7",
                // because no entity body exists for a delete.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request, object_id, id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelMS_Calorias",
                    new JavaScriptSerializer().Serialize(id),
                    true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request, object_id, id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelMS_Calorias",
                    new JavaScriptSerializer().Serialize(id),
                    false, e.Message);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse<String>(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
		/// Partial update through Update_Datos_Generales. Model state is not checked and no route
		/// id is involved, so the key comes only from the body's Folio.
		/// </summary>
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Calorias varMS_Calorias_Datos_Generales)
        {
            
                var strResult = "-1";
                try
                {
                    strResult = Convert.ToString(service.Update_Datos_Generales(varMS_Calorias_Datos_Generales));
                    // Logged under the same procedure name as Put, so entries from both update
                    // paths share that label.
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, varMS_Calorias_Datos_Generales.Folio,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias_Datos_Generales),
                        true);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, varMS_Calorias_Datos_Generales.Folio,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdMS_Calorias",
                        new JavaScriptSerializer().Serialize(varMS_Calorias_Datos_Generales),
                        false, e.Message);
                    this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse<String>(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
           
        }
		
		[Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Loads the record through the paging query with a Folio filter, asking for one row
            // from start index 1. First throws InvalidOperationException when the page has no
            // rows.
            var alimento = service.ListaSelAll(1, 1, "MS_Calorias.Folio='" + id + "'", "").MS_Caloriass.First();
            // A new object is built holding only Folio, Calorias and Calorias_Calorias; all other
            // properties keep their defaults in the reply.
            MS_Calorias newAlimento = new MS_Calorias();
            newAlimento.Folio = alimento.Folio;
            newAlimento.Calorias = alimento.Calorias;
            newAlimento.Calorias_Calorias = alimento.Calorias_Calorias;
            return Request.CreateResponse<MS_Calorias>(HttpStatusCode.OK, newAlimento, Configuration.Formatters.JsonFormatter);
        }
		
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MS_CaloriasGenerateID()
        {
            // A blank entity is inserted so the service assigns a new key, and that key is
            // returned to the client.
            MS_Calorias varMS_Calorias = new MS_Calorias();

            var strResult = "-1";
            try
            {
                strResult = Convert.ToString(service.Insert(varMS_Calorias));
                // Logged as an INSERT under its own procedure name, which keeps these entries
                // apart from regular Post inserts.
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, Convert.ToInt32(strResult),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_MS_CaloriasGenerateID",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        true);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL spartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request, object_id, 0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_MS_CaloriasGenerateID",
                        new JavaScriptSerializer().Serialize(varMS_Calorias),
                        false, e.Message);
                this.serviceBitacora.Insert(spartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse<String>(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
        }
        //Tunnel
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// The Tunnel actions carry no [Authorize]; the user and password from the query are turned
        /// into the outgoing auth header for the remote call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The remote GetAll reply is downloaded as a string and then deserialized into a list
            // before it is serialized again for this reply.
            var emppList = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            var xs = new JavaScriptSerializer();
            List<MS_Calorias> returnValue = xs.Deserialize<List<MS_Calorias>>(emppList);
            return Request.CreateResponse<List<MS_Calorias>>(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id is added to the query string as-is; the remote Get reply is deserialized into
            // one MS_Calorias.
            var emppList = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);

            // Deserializa (Convierte JSON a Objeto .NET)
            var xs = new JavaScriptSerializer();
            var result = xs.Deserialize<MS_Calorias>(emppList);


            return Request.CreateResponse<MS_Calorias>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Of all the WebClient calls here, only this one sets UTF8 decoding, so this action
            // alone decodes the remote reply as UTF-8.
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are URI-escaped and added only when non-empty, e.g. no filter gives
            // only startRowIndex and maximumRows.
            var emppList = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body is passed back untouched as text/plain, so the client receives the
            // paging JSON text without it being deserialized here.
            return new HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(emppList, Encoding.UTF8, "text/plain")
            };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Calorias emp, string user, string password)
        {

            var webClient = new WebClient();
            // Setting Headers replaces the whole header collection with the one from TokenManager.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type must be set after the Headers assignment above, because that assignment
            // would otherwise drop it.
            webClient.Headers["Content-Type"] = "application/json";

            // Serializa (convierte: Objeto .NET a JSON)
            var serializer = new JavaScriptSerializer();
            // JavaScriptSerializer output becomes the JSON request body for the remote Post.
            string data = serializer.Serialize(emp);
             
            // Send data - POST
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            // The remote response text, such as the new key string, is wrapped as a JSON string
            // value in this reply.
            return Request.CreateResponse<String>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Calorias emp, string user, string password)
        {

            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";


            // Serializa (convierte: Objeto .NET a JSON)
            var serializer = new JavaScriptSerializer();
            string data = serializer.Serialize(emp);

            // Send data - PUT
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", data);
            return Request.CreateResponse<String>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            // Same header order as PostTunnel: replace the collection first, then add
            // Content-Type.
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            // Send data - DELETE
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse<String>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }
    }
}
