/*
 * Serves Nombre_del_campo_en_MS records over HTTP. Reads go straight to the injected service, and
 * each write goes to the service and then records an entry in the Bitacora table through
 * serviceBitacora. Each logged entry carries object_id, the operation type, a stored procedure
 * name, the JSON-serialized payload, a success flag and any error text. A second group of "Tunnel"
 * actions does no database work itself: it calls this same API at baseApi + ApiControllerUrl
 * through WebClient, using headers that TokenManager builds from a user and password. Both URL
 * parts are set in the constructor, so every tunnel call relies on them.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Nombre_del_campo_en_MS;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Nombre_del_campo_en_MS;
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
    /// Web API controller whose routes sit under api/Nombre_del_campo_en_MS, the same path that
    /// ApiControllerUrl uses for tunneling.
    /// </summary>
    public class Nombre_del_campo_en_MSController : BaseApiController
    {
        //The base URL for the API
        public string baseApi;
        //Service class global to get all the methos and properties for services
        private INombre_del_campo_en_MSService service;
        /// <summary>
        /// Writes the audit (Bitacora) entries that every write action produces, whether it
        /// succeeds or fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        //Variable static to set a objeto in the Bitacora Table
        private static int object_id = 44706;

        //Static to set the API Controller URL. 
        //Used to identify this specific API URL for tunneling operations
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Both services come from dependency injection. The DBBaseURL app setting must exist for
        /// construction to succeed, since ToString is called on its value. ApiControllerUrl is
        /// static, so each new controller instance assigns it again with the same value.
        /// </summary>
        public Nombre_del_campo_en_MSController(INombre_del_campo_en_MSService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            //Set the service controller injected
            this.service = service;
            serviceBitacora = bitacoraService;

            //Get the database URL for tunneling operations
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            //Set the api controller URL
            ApiControllerUrl = "api/Nombre_del_campo_en_MS";
        }

        // GET api/Nombre_del_campo_en_MS/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            //Get by id
            Nombre_del_campo_en_MS varNombre_del_campo_en_MS = service.GetByKey(id, false);

            // Returns 200 with whatever GetByKey produced, serialized by the JSON formatter.
            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter); 
        }

        // GET api/Nombre_del_campo_en_MS
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Nombre_del_campo_en_MS> varNombre_del_campo_en_MS;

            // Passes false as the service's first argument, as every read in this controller does.
            varNombre_del_campo_en_MS = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Paged listing. where and order are passed to the service as raw strings and default to
        /// empty, which means no filter or sort is sent from here.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Nombre_del_campo_en_MSPagingModel varNombre_del_campo_en_MS;

            // Fetches the requested page first; the paging model it returns is then updated in
            // place.
            varNombre_del_campo_en_MS = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count call that receives only the filter and no
            // paging arguments, so it reflects the whole filtered set rather than the size of the
            // returned page.
            varNombre_del_campo_en_MS.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Nombre_del_campo_en_MS> varNombre_del_campo_en_MS;

            // Uses SelAllComplete instead of SelAll; otherwise this action matches GetAll.
            varNombre_del_campo_en_MS = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of GetAll. Web API picks it when the request supplies where and order
        /// parameters.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Nombre_del_campo_en_MS> varNombre_del_campo_en_MS;

            varNombre_del_campo_en_MS = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Insert action. A valid model is inserted and logged, and the new key is returned as a
        /// JSON string. An invalid model is logged with its validation errors and answered with
        /// 400.
        /// </summary>
        [Authorize]
        // POST api/Nombre_del_campo_en_MS
        public HttpResponseMessage Post(Nombre_del_campo_en_MS varNombre_del_campo_en_MS)
        {
            // Model binding has already run, so validation errors from the body are visible here
            // before any database work.
            if (ModelState.IsValid)
            {
                //Id to validate not inserted record
                string id = "-1";

                try
                {
                    //Id returned from service
                    id = Convert.ToString(service.Insert(varNombre_del_campo_en_MS));

                    //Bitacora logging
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), true, null);
                    // This log insert is inside the try block, so a ServiceException raised by the
                    // log write is also handled by the catch below and produces a 500, even though
                    // the record was already inserted.
                    serviceBitacora.Insert(varBitacora);

                }
                catch (ServiceException ex)
                {
                    //Bitacora logging
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), true, null);
                    serviceBitacora.Insert(varBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every validation message across all model keys. When a message is
                // empty, the attached exception's message is used instead. The result is a list
                // for the 400 body and a comma-joined string for the log.
                var modelStateErrors = this.ModelState.Keys.SelectMany(key => this.ModelState[key].Errors.Select(m => m.ErrorMessage != string.Empty ? m.ErrorMessage : m.Exception.Message)).ToList();
                //Bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), false, string.Join(",", modelStateErrors.ToArray()));
                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, modelStateErrors);
            }
        }

        [Authorize]
        // PUT api/Nombre_del_campo_en_MS/5
        [HttpPut]
        public HttpResponseMessage Put(int id, Nombre_del_campo_en_MS varNombre_del_campo_en_MS)
        {
            // Full update. The route id must equal the body's Clave. For example, PUT .../5 with
            // Clave 6 fails this check and takes the 400 branch, where the error list may be empty
            // if the model itself was valid.
            if (ModelState.IsValid && id == varNombre_del_campo_en_MS.Clave)
            {
                //Updated record validation
                string idUpdate = "-1";
                // The route id is used as the logged key in the success, failure and validation
                // branches alike.
                try
                {

                    //Updated id from service
                    idUpdate = Convert.ToString(service.Update(varNombre_del_campo_en_MS));

                    //Bitacora logging
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), true, null);
                    serviceBitacora.Insert(varBitacora);

                }
                catch (ServiceException ex)
                {
                    //bitacora logging
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), false, ex.Message);
                    serviceBitacora.Insert(varBitacora);
                    // Service errors become 500 responses carrying only the exception message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, idUpdate, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error collection as in Post; here the joined text is logged with a false
                // success flag.
                var modelStateErrors = this.ModelState.Keys.SelectMany(key => this.ModelState[key].Errors.Select(m => m.ErrorMessage != string.Empty ? m.ErrorMessage : m.Exception.Message)).ToList();
                //Bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), false, string.Join(",", modelStateErrors.ToArray()));
                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, modelStateErrors);
            }
        }

        /// <summary>
        /// Delete by key. Only the serialized id is logged as the payload, because no entity is
        /// available here.
        /// </summary>
        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            //Updated record validation
            string idUpdate = "-1";
            // The value returned by service.Delete is converted to a string and sent back as the
            // response body.
            try
            {

                //Updated id from service
                idUpdate = Convert.ToString(service.Delete(id));

                //Bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varBitacora);

            }
            catch (ServiceException ex)
            {
                //bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, idUpdate, Configuration.Formatters.JsonFormatter);
        }

        //Update only the datos generales fields
        [Authorize]
        [HttpPut] public HttpResponseMessage Put_Datos_Generales(Nombre_del_campo_en_MS varNombre_del_campo_en_MS_Datos_Generales)
        {
            //Updated record validation
            string idUpdate = "-1";
            // Partial update through Update_Datos_Generales. It performs no ModelState check and
            // takes no route id, so the logged key comes from the body's Clave. It logs under the
            // same procedure name as the full update.
            try
            {

                //Updated id from service
                idUpdate = Convert.ToString(service.Update_Datos_Generales(varNombre_del_campo_en_MS_Datos_Generales));

                //bitacora logging
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varNombre_del_campo_en_MS_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS_Datos_Generales), true, null);
                serviceBitacora.Insert(varBitacora);

            }
            catch (ServiceException ex)
            {
                //bitacora logging
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varNombre_del_campo_en_MS_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNombre_del_campo_en_MS", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varBitacora);
                // A service failure is logged with its message and returned as a 500.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, idUpdate, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Builds a reduced record holding only Clave, Descripcion, Nombre_Fisico_del_Campo and
        /// Nombre_Fisico_de_la_Tabla. Every other property keeps the default of a newly constructed
        /// object.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            Nombre_del_campo_en_MS varNombre_del_campo_en_MS = new Nombre_del_campo_en_MS();

            // Reuses the paged query with a one-row page, filtered on the key column. Because id
            // is an int, only digits can enter the quoted filter text.
            var varNombre_del_campo_en_MSList = service.ListaSelAll(1, 1, "Nombre_del_campo_en_MS.Clave='" + id.ToString() + "'", "");

            // First throws InvalidOperationException when the filter matches no row, so an unknown
            // id produces an exception here rather than an empty response.
            var varNombre_del_campo_en_MS1 = varNombre_del_campo_en_MSList.Nombre_del_campo_en_MSs.First();
            varNombre_del_campo_en_MS.Clave = varNombre_del_campo_en_MS1.Clave;
            varNombre_del_campo_en_MS.Descripcion = varNombre_del_campo_en_MS1.Descripcion;
            varNombre_del_campo_en_MS.Nombre_Fisico_del_Campo = varNombre_del_campo_en_MS1.Nombre_Fisico_del_Campo;
            varNombre_del_campo_en_MS.Nombre_Fisico_de_la_Tabla = varNombre_del_campo_en_MS1.Nombre_Fisico_de_la_Tabla;

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter); 
        }

        /// <summary>
        /// Reserves a key by inserting a freshly constructed, empty record and returning its new
        /// id, which callers can then fill with Put.
        /// </summary>
        [Authorize]
        [HttpGet] public HttpResponseMessage Nombre_del_campo_en_MSGenerateID()
        {
            //Save an empty record to get the index id
            Nombre_del_campo_en_MS varNombre_del_campo_en_MS = new Nombre_del_campo_en_MS();

            //Id to validate not inserted record
            string id = "-1";

            try
            {
                // Whatever defaults the new object holds are what get inserted.
                id = Convert.ToString(service.Insert(varNombre_del_campo_en_MS));

                //Bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_Nombre_del_campo_en_MSGenerateID", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), true, null);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //bitacora logging
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Nombre_del_campo_en_MSGenerateID", new JavaScriptSerializer().Serialize(varNombre_del_campo_en_MS), true, null);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// This attribute applies to GetAllTunnel; the region directive between them does not break
        /// the attribute from its method.
        /// </summary>
        [HttpGet]
        #region Tunneling Methods

        //GET api/<controller>
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Fresh WebClient per call. Its headers come from TokenManager for the given
            // credentials before the remote GetAll is called.
            WebClient client = new WebClient();
            //Get the token from the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // baseApi and ApiControllerUrl are joined with no separator added, so DBBaseURL has to
            // end in one for the URL to be valid.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            //Deserialize the response with a JavaScript serializer to get a List
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // The remote JSON is parsed into a typed list and then serialized again by the
            // response formatter.
            List<Nombre_del_campo_en_MS> varNombre_del_campo_en_MSList = jss.Deserialize<List<Nombre_del_campo_en_MS>>(response);

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MSList, Configuration.Formatters.JsonFormatter);
        }

        //GET api/<controller>/5
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            WebClient client = new WebClient();
            //Get the token from the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Forwards the id as a query string to the remote Get action and returns the
            // deserialized object.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            //Deserialize the response with a JavaScript serializer to get the object
            JavaScriptSerializer jss = new JavaScriptSerializer();
            Nombre_del_campo_en_MS varNombre_del_campo_en_MS = jss.Deserialize<Nombre_del_campo_en_MS>(response);

            return Request.CreateResponse(HttpStatusCode.OK, varNombre_del_campo_en_MS, Configuration.Formatters.JsonFormatter);
        }

        //GET api/<controller>/5
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Paged tunnel. The remote reply is passed through as a raw string instead of being
            // parsed.
            WebClient client = new WebClient();
            //Get the token from the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8, so non-ASCII text in the records is
            // kept.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped before being appended and are left out entirely when
            // null or empty, so the remote action then falls back to its empty defaults.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()+ (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // return an HTTP Status 200 (OK) with the list in the body
            var repsonseMessage = new HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };

            // Returned as text/plain with the remote JSON text unchanged.
            return repsonseMessage;
        }

        //POST api/<controller>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Nombre_del_campo_en_MS emp, string user, string password)
        {
            // Posts the serialized entity to the remote Post action with a JSON content type.
            WebClient client = new WebClient();
            //Get the token from the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            //Declare the content to indicate it going to be a JSOn object
            client.Headers["Content-Type"] = "application/json";

            //Create a JavaScript serializer for the object
            JavaScriptSerializer jss = new JavaScriptSerializer();
            //Serialize the object
            string d = jss.Serialize(emp);
            //Create the post
            var response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", d);

            // The remote reply is already JSON text. Wrapping it with the JSON formatter sends it
            // back as a JSON string that contains that text.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        //PUT api/<controller>/5
        [HttpPut]
        public HttpResponseMessage PutTunnel(Nombre_del_campo_en_MS emp, string user, string password)
        {
            //Create tunnelig instance
            WebClient client = new WebClient();
            //Get the token for the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The content type must be set after the headers from TokenManager are assigned,
            // because that assignment replaces the whole header collection.
            client.Headers["Content-Type"] = "application/json";

            //Create javascript serializer
            JavaScriptSerializer jss = new JavaScriptSerializer();
            //Serialize the objetc to send
            string d = jss.Serialize(emp);
            //Create putToken
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", d);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        //DELETE api/<controller>/5
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            //Create tunnelig instance
            WebClient client = new WebClient();
            //Get the token for the consumer
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Sends DELETE through UploadString with an empty body; the id travels in the query
            // string.
            client.Headers["Content-Type"] = "application/json";

            //Create the delete request
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            // Returns the remote reply wrapped as a JSON string, the same way PostTunnel and
            // PutTunnel do.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        #endregion
    }
}
