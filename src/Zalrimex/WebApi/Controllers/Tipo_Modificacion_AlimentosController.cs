/*
 * Exposes authorized REST endpoints for Tipo_Modificacion_Alimentos records. Reads and writes go
 * through the injected ITipo_Modificacion_AlimentosService, and write attempts are recorded
 * through the Spartan_Bitacora_SQL service both on success and on a ServiceException. Each write
 * action has the same shape: call the service, build an entry with BitacoraHelper.GetBitacora
 * (object_id, record key, operation type, procedure name, input as JSON), insert that entry, then
 * answer 200 with the service result, 500 with the exception message, or 400 with the validation
 * errors. A second group of Tunnel actions takes a user and password, gets request headers from
 * TokenManager and replays the same calls over HTTP against baseApi plus ApiControllerUrl, state
 * that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Autofac.Integration.WebApi;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Providers;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using System.Configuration;
using System.Net.Http.Headers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controller whose REST actions call the service directly, while its Tunnel actions call the
    /// routes under ApiControllerUrl on the host named by baseApi.
    /// </summary>
    public class Tipo_Modificacion_AlimentosController : BaseApiController
    {
        /// <summary>
        /// Passed unchanged as the second argument of every GetBitacora call in this class, so
        /// every entry this controller writes carries the same value.
        /// </summary>
        private static int object_id = 44328;
        /// <summary>
        /// Performs all reads, inserts, updates and deletes for the REST actions; those actions
        /// never reach the data any other way.
        /// </summary>
        private Zalrimex.Services.Tipo_Modificacion_Alimentos.ITipo_Modificacion_AlimentosService service;
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// The Tunnel actions prefix this value to ApiControllerUrl with no separator, so the
        /// setting must end with a slash to form a valid URL.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so one value is shared by all instances and rewritten by every constructor call;
        /// it has no leading slash because baseApi is expected to supply one.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Tipo_Modificacion_AlimentosController(Zalrimex.Services.Tipo_Modificacion_Alimentos.ITipo_Modificacion_AlimentosService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // AppSettings.Get returns null when the key is absent, and the ToString call then
            // throws NullReferenceException, so a missing DBBaseURL setting makes every request to
            // this controller fail during construction.
            baseApi = System.Configuration.ConfigurationManager.AppSettings.Get("DBBaseURL").ToString();
            ApiControllerUrl = "api/Tipo_Modificacion_Alimentos";
        }

        #region Métodos REST
        // GET api/Tipo_Modificacion_Alimentos/5
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos varTipo_Modificacion_Alimentos;
            // The second argument is passed as false here, as in the other reads, and the result
            // is serialized with the JSON formatter exactly as the service returns it.
            varTipo_Modificacion_Alimentos = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_Alimentos, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos> varTipo_Modificacion_AlimentoslList;

            // Unfiltered list of every record, with the same false flag as Get.
            varTipo_Modificacion_AlimentoslList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_AlimentoslList, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/ListaSelAll
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_AlimentosPagingModel varTipo_Modificacion_AlimentosPagingModel;

            // Fetches one page of rows for the given where and order texts; the paging model this
            // returns is then given its RowCount by a separate count query.
            varTipo_Modificacion_AlimentosPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses only the where filter and ignores the page bounds, so RowCount is the
            // total of matching rows; for example, 45 matches with maximumRows 10 give a page of
            // up to 10 rows and RowCount 45, from which a client can derive 5 pages.
            varTipo_Modificacion_AlimentosPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_AlimentosPagingModel, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/GetAllComplete
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos> varTipo_Modificacion_AlimentoslList;
            // Same shape as GetAll, but it calls SelAllComplete instead of SelAll.
            varTipo_Modificacion_AlimentoslList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_AlimentoslList, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/GetAll
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            System.Collections.Generic.IList<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos> varTipo_Modificacion_AlimentoslList;
            // Overload of GetAll that passes the caller's where and order strings to the service
            // unchanged.
            varTipo_Modificacion_AlimentoslList = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_AlimentoslList, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Tipo_Modificacion_Alimentos
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos varTipo_Modificacion_Alimentos)
        {
            string response;

            // Only a model that passed binding validation reaches the service; otherwise the else
            // branch records the rejection and returns the errors without writing anything.
            if (ModelState.IsValid == true)
            {
                response = "-1";
                try
                {
                    // The value Insert returns, as a string, becomes the response body and is also
                    // parsed back with Convert.ToInt32 as the record key for the entry; for
                    // example, a new key of 12 gives the body "12" and an entry for key 12.
                    response = Convert.ToString(service.Insert(varTipo_Modificacion_Alimentos));
                    // The entry is built only after the insert so that it can carry the new key;
                    // the success call passes true, and the failure paths pass false along with
                    // the error text.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , Convert.ToInt32(response)
                                                                                        , BitacoraHelper.TypeSql.INSERT
                                                                                        , "sp_InsTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        , true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists when the insert fails, so 0 is recorded as the record key,
                    // together with the exception message.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , 0
                                                                                        , BitacoraHelper.TypeSql.INSERT
                                                                                        , "sp_InsTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        , false
                                                                                        , ex.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    // The client receives the exception message itself as the 500 body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {

                // Flattens every error of every model-state entry into one list. Each error
                // contributes its own text when that text is non-empty, and the message of its
                // attached exception otherwise.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                
                // The rejected input is recorded with key 0 and the errors joined by commas; for
                // example, the two messages "A" and "B" become "A,B".
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , 0
                                                                                        , BitacoraHelper.TypeSql.INSERT
                                                                                        , "sp_InsTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        , false
                                                                                        , String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                // The 400 body is the list itself, serialized as an array of strings.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);

            }
        }

        // PUT api/Tipo_Modificacion_Alimentos
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos varTipo_Modificacion_Alimentos)
        {
            string response;

            // Besides a valid model, the route id must equal the body's Clave; this id is also the
            // key recorded in every branch below.
            if (ModelState.IsValid == true && id == varTipo_Modificacion_Alimentos.Clave)
            {
                response = "-1";
                try
                {
                    // Whatever Update returns is converted to a string and sent back as the body.
                    response = Convert.ToString(service.Update(varTipo_Modificacion_Alimentos));

                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , id
                                                                                        , BitacoraHelper.TypeSql.UPDATE
                                                                                        , "sp_UpdTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        ,true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , id
                                                                                        , BitacoraHelper.TypeSql.UPDATE
                                                                                        , "sp_UpdTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        , false
                                                                                        , ex.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When the model is valid but id and Clave differ, ModelState holds no errors and
                // this list is empty, so the client gets 400 with [] and the entry carries an
                // empty error text.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                        , object_id
                                                                                        , id
                                                                                        , BitacoraHelper.TypeSql.UPDATE
                                                                                        , "sp_UpdTipo_Modificacion_Alimentos"
                                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                        , false
                                                                                        , String.Join(",", errorList.ToArray()));
                
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        /// <summary>
        /// Takes no body; the id alone identifies the record and is also what gets recorded as the
        /// payload.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string response;
            response = "-1";
            try
            {
                response = Convert.ToString(service.Delete(id));

                // JavaScriptSerializer turns an int into its digits, so deleting id 7 records the
                // payload "7".
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                    , object_id
                                                                                    , id
                                                                                    , BitacoraHelper.TypeSql.DELETE
                                                                                    , "sp_DelTipo_Modificacion_Alimentos"
                                                                                    , (new JavaScriptSerializer()).Serialize(id)
                                                                                    ,true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                    , object_id
                                                                                    , id
                                                                                    , BitacoraHelper.TypeSql.DELETE
                                                                                    , "sp_DelTipo_Modificacion_Alimentos"
                                                                                    , (new JavaScriptSerializer()).Serialize(id)
                                                                                    , false
                                                                                    , ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #region Datos Generales
        // PUT api/Tipo_Modificacion_Alimentos/Put_Datos_Generales
        /// <summary>
        /// Update the general properties for a record
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos varTipo_Modificacion_Alimentos_Datos_Generales)
        {
            // Unlike Put, this action checks neither ModelState nor a route id; the key comes only
            // from the body's Clave.
            string response = "-1";
           
            try
            {
                response = Convert.ToString(service.Update_Datos_Generales(varTipo_Modificacion_Alimentos_Datos_Generales));

                // Recorded under the same procedure name as the full Put, so the entries alone do
                // not tell the two update paths apart.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                    , object_id
                                                                                    , varTipo_Modificacion_Alimentos_Datos_Generales.Clave
                                                                                    , BitacoraHelper.TypeSql.UPDATE
                                                                                    , "sp_UpdTipo_Modificacion_Alimentos"
                                                                                    , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos_Datos_Generales)
                                                                                    ,true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                        , object_id
                                                                        , varTipo_Modificacion_Alimentos_Datos_Generales.Clave
                                                                        , BitacoraHelper.TypeSql.UPDATE
                                                                        , "sp_UpdTipo_Modificacion_Alimentos"
                                                                        , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos_Datos_Generales)
                                                                        , false
                                                                        , ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/Get_Datos_Generales/5
        /// <summary>
        /// Gets the general properties for the specified record.
        /// </summary>
        /// <param name="id">Contains the record Id.</param>
        /// <returns>Returns the selected record.</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for one row (startRowIndex 1, maximumRows 1) filtered on Clave equal to the
            // quoted id; for example, id 5 gives Tipo_Modificacion_Alimentos.Clave='5'. First()
            // throws InvalidOperationException when the page is empty, so an unknown id surfaces
            // as an unhandled exception rather than as null.
            var varTipo_Modificacion_AlimentoslList = service.ListaSelAll(1, 1, "Tipo_Modificacion_Alimentos.Clave='" + id + "'", "").Tipo_Modificacion_Alimentoss.First() ;
            // Only Clave and Descripcion are copied into a fresh object, so every other property
            // in the response keeps its default value.
            var varTipo_Modificacion_Datos_Generales = new Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos();
            varTipo_Modificacion_Datos_Generales.Clave = varTipo_Modificacion_AlimentoslList.Clave;
            varTipo_Modificacion_Datos_Generales.Descripcion = varTipo_Modificacion_AlimentoslList.Descripcion;
          
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Modificacion_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region IDs
        // GET api/Tipo_Modificacion_Alimentos/Tipo_Modificacion_AlimentosGenerateID
        /// <summary>
        /// Get a new record ID
        /// </summary>
        /// <returns>Return the ID</returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Tipo_Modificacion_AlimentosGenerateID()
        {
            // A new, empty model is inserted so that the service produces a key, and the caller
            // receives that key as the response.
            Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos varTipo_Modificacion_Alimentos = new Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos();
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Insert(varTipo_Modificacion_Alimentos));
                // Recorded like Post but under the GenerateID procedure name, which sets these
                // empty inserts apart from regular ones in the entries.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                    , object_id
                                                                                    , Convert.ToInt32(response)
                                                                                    , BitacoraHelper.TypeSql.INSERT
                                                                                    , "sp_Tipo_Modificacion_AlimentosGenerateID"
                                                                                    , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                    , true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request
                                                                                    , object_id
                                                                                    , 0
                                                                                    , BitacoraHelper.TypeSql.INSERT
                                                                                    , "sp_Tipo_Modificacion_AlimentosGenerateID"
                                                                                    , (new JavaScriptSerializer()).Serialize(varTipo_Modificacion_Alimentos)
                                                                                    , false
                                                                                    , ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #endregion

        #region Métodos  TúnelDeConsumo        
        // GET api/Tipo_Modificacion_Alimentos
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each Tunnel call creates its own WebClient and replaces its entire header collection
            // with the one TokenManager builds from the given user and password.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Calls the GetAll route on baseApi, then deserializes the body into a list and
            // serializes it again; a non-success status makes DownloadString throw WebException,
            // which is not caught here.
            String urlResponse = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer json_serializer = new JavaScriptSerializer();
            List<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos> res = json_serializer.Deserialize<List<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos>>(urlResponse);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/5
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string of the Get route, and the single record returned
            // is deserialized and sent back as JSON.
            String urlResponse = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            JavaScriptSerializer json_serializer = new JavaScriptSerializer();
            Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos res = json_serializer.Deserialize<Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos>(urlResponse);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Tipo_Modificacion_Alimentos/ListaSelAllTunnel
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The downloaded text is decoded as UTF-8, which matches the UTF-8 StringContent built
            // below.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped with
            // Uri.EscapeDataString; for example, Where "Clave=3" becomes "&Where=Clave%3D3". The
            // paging numbers are appended as they are.
            String urlResponse = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((String.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((String.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // Unlike the other Tunnel reads, the downstream JSON is passed through as plain text
            // without being parsed.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(urlResponse, System.Text.Encoding.UTF8, "text/plain")
            };
            return response;
        }

        // POST api/Tipo_Modificacion_Alimentos
        [HttpPost]
        public HttpResponseMessage PostTunnel(Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is assigned, because that assignment would replace
            // it; the body sent is the model serialized to JSON.
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string json_emp = ser.Serialize(emp);
            // The downstream reply is received as a string and passed to CreateResponse as a
            // string, so the JSON formatter wraps it in another JSON string; an inner reply of
            // "12", quotes included, reaches the client as "\"12\"".
            String resultadoString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json_emp);
            return Request.CreateResponse(HttpStatusCode.OK, resultadoString, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Tipo_Modificacion_Alimentos
        [HttpPut]
        public HttpResponseMessage PutTunnel(Core.Classes.Tipo_Modificacion_Alimentos.Tipo_Modificacion_Alimentos emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string json_emp = ser.Serialize(emp);
            // Takes the Id query parameter from emp.Clave, so Put's check that id equals Clave
            // passes as long as the body's Clave arrives unchanged.
            String resultadoString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json_emp);
            return Request.CreateResponse(HttpStatusCode.OK, resultadoString, Configuration.Formatters.JsonFormatter);
        }

        // DELETE api/Tipo_Modificacion_Alimentos
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // Sends the DELETE verb with an empty body through UploadString, with the id carried
            // in the query string, and wraps the reply string the same way PostTunnel does.
            String resultadoString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, resultadoString, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
