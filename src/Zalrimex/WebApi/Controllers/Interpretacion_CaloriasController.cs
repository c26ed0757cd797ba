/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Interpretacion_Calorias
 * records by passing each call to the injected service, and logs every write attempt in an audit
 * log through a second service. Each write endpoint follows the same pattern: call the service,
 * then build an entry with BitacoraHelper.GetBitacora from the request, object_id, the affected
 * key, the operation type, a procedure label, the input serialized to JSON, and a success flag
 * (plus error text when it fails). Read endpoints return the service result as JSON with status
 * 200. The Tunnel methods instead call this same API over HTTP at DBBaseURL plus ApiControllerUrl,
 * build an authentication header from the caller's user and password, and pass the response back.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebApi.Providers;
using Zalrimex.Core.Classes.Interpretacion_Calorias;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Interpretacion_Calorias;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
namespace Zalrimex.WebApi.Controllers
{
    public class Interpretacion_CaloriasController : BaseApiController
    {
        /// <summary>
        /// Data service injected through the constructor; every non-tunnel endpoint reads or writes
        /// through it.
        /// </summary>
        private IInterpretacion_CaloriasService service;
        /// <summary>
        /// Static, so shared by all controller instances; it is passed unchanged as the second
        /// argument of every audit entry this controller builds.
        /// </summary>
        static int object_id = 44393;
        /// <summary>
        /// Prefix for every tunnel URL; it is joined directly to ApiControllerUrl with no
        /// separator, so it must end with "/" for the path to form.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Audit service; each write endpoint inserts exactly one entry on every path it returns
        /// through, whether the operation succeeded or failed.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Static and reassigned to the same constant on every construction, so the tunnel methods
        /// can always read it after any controller has been built.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Interpretacion_CaloriasController(IInterpretacion_CaloriasService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is absent, the AppSettings indexer yields null and ToString
            // throws, so the controller cannot be constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            Interpretacion_CaloriasController.ApiControllerUrl = "api/Interpretacion_Calorias";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is serialized with status 200 without being checked, so whatever the
            // service returns for this key is sent as it is.
            Interpretacion_Calorias varInterpretacion_Calorias = service.GetByKey(id, false);

            return this.Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_Calorias, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Interpretacion_Calorias> lst = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, lst, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls: the first fetches the requested page and the second counts every
            // row matching the same filter, ignoring order and paging.
            Interpretacion_CaloriasPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            // RowCount is overwritten after the page query, so it holds the total matching rows
            // rather than the size of this page.
            result.RowCount = service.ListaSelAllCount(@where);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but it calls SelAllComplete; only the service decides how the
            // two result lists differ.
            IList<Interpretacion_Calorias> lst = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, lst, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Filter and sort text reach the service unchanged; with null or empty values, the
            // outcome depends only on the service.
            IList<Interpretacion_Calorias> lst = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, lst, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Interpretacion_Calorias varInterpretacion_Calorias)
        {
            // Only a valid model reaches the insert; any other model falls through to the 400 path
            // below, which still writes an audit entry.
            if (ModelState.IsValid)
            {
                //Insert
                string id = "-1";
                try
                {
                    // The key returned by Insert is turned into a string for the response and
                    // parsed back with Convert.ToInt32 as the audit key.
                    id = Convert.ToString(service.Insert(varInterpretacion_Calorias));
                    //Auditoria
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , Convert.ToInt32(id)
                        , BitacoraHelper.TypeSql.INSERT
                        , "sp_InsInterpretacion_Calorias"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                        , true
                          );
                    // The audit insert sits inside the same try block, so a ServiceException it
                    // throws is also caught below and logged as a failed insert.
                    serviceBitacora.Insert(varBitacora_SQL);
                    //Fin de auditoria
                }
                catch (ServiceException ex)
                {
                    //Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                            Request
                            , object_id
                            , 0
                            , BitacoraHelper.TypeSql.INSERT
                            , "sp_InsInterpretacion_Calorias"
                            , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                            , false
                            , ex.Message
                            );
                    // No key exists after a failed insert, so the entry records 0 as the key and
                    // the exception message as the error text.
                    serviceBitacora.Insert(varBitacora_SQL);
                    //fin de bitacora

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // Success returns the new key as a JSON string, for example "42" rather than the
                // number 42.
                return Request.CreateResponse(HttpStatusCode.OK, id, this.Configuration.Formatters.JsonFormatter);
            }
            // Flattens every model state entry's errors into one list, using each error's message
            // or, when that message is empty, the message of the exception attached to it.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            //bitacora
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL1 = BitacoraHelper.GetBitacora(
             Request
             , object_id
             , 0
             , BitacoraHelper.TypeSql.INSERT
             , "sp_InsInterpretacion_Calorias"
             , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
             , false
             , string.Join(",", errors.ToArray())
             );
            // An invalid model is still logged as a failed insert with key 0 and the errors joined
            // by commas, for example "a,b" for two messages.
            serviceBitacora.Insert(varBitacora_SQL1);
            //fin Bitacora
            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Interpretacion_Calorias varInterpretacion_Calorias)
        {
            // Two checks: the model must be valid and the route id must equal the body's Folio;
            // for example, id 5 with Folio 6 takes the 400 path below.
            if (ModelState.IsValid && id == varInterpretacion_Calorias.Folio)
            {
                string status = "-1";
                try
                {
                    // The value Update returns is converted to a string and sent as the response
                    // body on success.
                    status = Convert.ToString(service.Update(varInterpretacion_Calorias));
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , id
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdInterpretacion_Calorias"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                        , true
                        );
                    // The success entry uses the route id as its key; the check above ensures it
                    // equals the body's Folio.
                    serviceBitacora.Insert(varBitacora_SQL);
                }
                catch (ServiceException ex)
                {
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , id
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdInterpretacion_Calorias"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                        , false
                        , ex.Message
                        );
                    // Logged as a failed update with the exception message, then answered with
                    // status 500 and the same message.
                    serviceBitacora.Insert(varBitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, status, this.Configuration.Formatters.JsonFormatter);
            }
            // When the model is valid but the ids differ, no model errors exist, so this list is
            // empty and the response is 400 with an empty array.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL1 = BitacoraHelper.GetBitacora(
                       Request
                       , object_id
                       , id
                       , BitacoraHelper.TypeSql.UPDATE
                       , "sp_UpdInterpretacion_Calorias"
                       , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                       , false
                       , string.Join(",", errors.ToArray())
                       );
            // The audit text is the comma-joined list, which is empty in the id-mismatch case.
            serviceBitacora.Insert(varBitacora_SQL1);

            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model to validate, so it has no 400 path; it returns either the
            // service result or a 500.
            string status = "-1";
            try
            {
                // The value Delete returns is converted to a string and sent as the response body
                // on success.
                status = Convert.ToString(service.Delete(id));
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                    Request
                    , object_id
                    , id
                    , BitacoraHelper.TypeSql.DELETE
                    , "sp_DelInterpretacion_Calorias"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id)
                    , true
                    );
                serviceBitacora.Insert(varBitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // The failure entry keeps the requested id as its key, unlike failed inserts,
                // which record 0.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                    Request
                    , object_id
                    , id
                    , BitacoraHelper.TypeSql.DELETE
                    , "sp_DelInterpretacion_Calorias"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id)
                    , false
                    , ex.Message
                    );
                serviceBitacora.Insert(varBitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, status, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Interpretacion_Calorias varInterpretacion_Calorias_Datos_Generales)
        {
            string status = "-1";
            try
            {
                // It calls Update_Datos_Generales, but its audit entries use the same procedure
                // label as Put, so the two updates look the same in the log.
                status = Convert.ToString(service.Update_Datos_Generales(varInterpretacion_Calorias_Datos_Generales));
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , varInterpretacion_Calorias_Datos_Generales.Folio
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdInterpretacion_Calorias"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias_Datos_Generales)
                        , true
                        );
                serviceBitacora.Insert(varBitacora_SQL);
            }
            catch (ServiceException ex)
            {
                // The failure path mirrors the one in Put: an audit entry with the exception
                // message, then a 500 response.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , varInterpretacion_Calorias_Datos_Generales.Folio
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdInterpretacion_Calorias"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias_Datos_Generales)
                        , false
                        , ex.Message
                        );
                serviceBitacora.Insert(varBitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, status, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter text from the id and requests one row starting at index 1; for id 15
            // the filter is Interpretacion_Calorias.Folio='15'. First throws
            // InvalidOperationException when no row matches.
            Interpretacion_Calorias obj = service.ListaSelAll(1, 1, "Interpretacion_Calorias.Folio='" + id.ToString() + "'", "").Interpretacion_Caloriass.First();
            // Only Folio and Descripcion are copied into a new object, so every other property is
            // sent with its default value.
            Interpretacion_Calorias varInterpretacion_Calorias_Datos_Generales = new Interpretacion_Calorias();
            varInterpretacion_Calorias_Datos_Generales.Folio = obj.Folio;
            varInterpretacion_Calorias_Datos_Generales.Descripcion =obj.Descripcion;
            return this.Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_Calorias_Datos_Generales, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_CaloriasGenerateID()
        {
            // Inserts an empty new object only to obtain a key; the response is that key.
            Interpretacion_Calorias varInterpretacion_Calorias =  new Interpretacion_Calorias();
            string id = "-1";
            try
            {
                // This is the same service call as Post; only the procedure label stored in the
                // audit entry differs.
                id = Convert.ToString(service.Insert(varInterpretacion_Calorias));
                //Auditoria
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                    Request
                    , object_id
                    , Convert.ToInt32(id)
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_Interpretacion_CaloriasGenerateID"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                    , true
                      );
                serviceBitacora.Insert(varBitacora_SQL);
                //Fin de auditoria
            }
            catch (ServiceException ex)
            {
                //Bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varBitacora_SQL = BitacoraHelper.GetBitacora(
                        Request
                        , object_id
                        , 0
                        , BitacoraHelper.TypeSql.INSERT
                        , "sp_Interpretacion_CaloriasGenerateID"
                        , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_Calorias)
                        , false
                        , ex.Message
                        );
                serviceBitacora.Insert(varBitacora_SQL);
                //fin de bitacora

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            // Returns the generated key as a JSON string, or the 500 above if the insert failed.
            return Request.CreateResponse(HttpStatusCode.OK, id, this.Configuration.Formatters.JsonFormatter);
        }

        #region Metodos con el Tunel

        /// <summary>
        /// Obtiene lista de Interpretacion_Calorias a traves de un tunel
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Lista de Interpretacion_Calorias</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Carries no [Authorize] attribute; the caller's credentials are instead turned into a
            // header for the outgoing request.
            WebClient client = new WebClient();
            WebHeaderCollection authorization = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers = authorization;
            // The URL is baseApi, then ApiControllerUrl, then "/GetAll", so it reaches this
            // controller's GetAll through the remote host.
            string json = client.DownloadString(baseApi + Interpretacion_CaloriasController.ApiControllerUrl + "/GetAll");
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The downloaded JSON is deserialized into a list and serialized again by the JSON
            // formatter for the response.
            List<Interpretacion_Calorias> varList_Interpretacion_Calorias = serializer.Deserialize<List<Interpretacion_Calorias>>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, varList_Interpretacion_Calorias, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Obtiene una Interpretacion_Calorias a traves de un tunel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Interpretacion_Calorias</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            WebHeaderCollection authorization = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers = authorization;
            // The id goes into the query string, and the remote Get endpoint binds it by that
            // name.
            string json = client.DownloadString(baseApi + Interpretacion_CaloriasController.ApiControllerUrl + "/Get?id=" + id.ToString());
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Interpretacion_Calorias varInterpretacion_Calorias = serializer.Deserialize<Interpretacion_Calorias>(json);
            return this.Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_Calorias, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            // Setting UTF-8 decodes non-ASCII characters in the downloaded text correctly; the
            // other tunnel downloads leave the client's default encoding.
            client.Encoding = Encoding.UTF8;
            WebHeaderCollection authorization = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers = authorization;
            // Where and Order are appended only when not empty, and each is escaped with
            // Uri.EscapeDataString; for example, "Folio = 3" becomes Folio%20%3D%203.
            string json = client.DownloadString(baseApi + Interpretacion_CaloriasController.ApiControllerUrl +
                    "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
            );
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            // The downloaded JSON is passed on unchanged as text/plain instead of being parsed, so
            // the page list and RowCount arrive exactly as the remote sent them.
            response.Content = new StringContent(json, Encoding.UTF8, "text/plain");
            return response;
        }


        /// <summary>
        /// Inserta un Interpretacion_Calorias a traves de un tunel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Regrasa el Id autogenerado en la base de datos</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Interpretacion_Calorias emp, string user, string password)
        {
            WebClient client = new WebClient();
            // The header collection is replaced first and Content-Type is added after it;
            // assigning the collection after setting Content-Type would drop that header.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            // UploadString returns the remote response body as text, and that text is wrapped
            // again as a JSON string value.
            string response = client.UploadString(new Uri(baseApi + Interpretacion_CaloriasController.ApiControllerUrl + "/Post"), "POST", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Actualiza un Interpretacion_Calorias a traves de un tunel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Regresa 1 si guardo el registro</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Interpretacion_Calorias emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            // The remote key is taken from emp.Folio, so the remote Put check passes only when the
            // body and URL carry the same Folio.
            string response = client.UploadString(new Uri(baseApi + Interpretacion_CaloriasController.ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Elimina un Interpretacion_Calorias a traves de un tunel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Regresa el numero de registros eliminados (1)</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Sends a DELETE with an empty body; the id travels only in the query string.
            string response = client.UploadString(new Uri(baseApi + Interpretacion_CaloriasController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
