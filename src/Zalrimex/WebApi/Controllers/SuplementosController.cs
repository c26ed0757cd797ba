/*
 * Exposes HTTP actions for Suplementos records. Read actions hand their arguments to
 * ISuplementosService and return the result as JSON with status 200. Post, Put, Delete,
 * Put_Datos_Generales and SuplementosGenerateID call the service and then write a bitacora entry
 * through ISpartan_Bitacora_SQLService on success and on a ServiceException; the first three also
 * write one when validation fails. The Tunnel actions have no [Authorize] attribute. They take a
 * user and password, build authentication headers with TokenManager, and call the routes under
 * ApiControllerUrl at the address read from DBBaseURL, then relay the reply.
 */
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Suplementos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Suplementos;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;


namespace Zalrimex.WebApi.Controllers
{

    public class SuplementosController : BaseApiController
    {
        /// <summary>
        /// Supplies every read and write; each action calls it directly, with no caching in this
        /// class.
        /// </summary>
        private ISuplementosService service;
        /// <summary>
        /// Receives one entry for each write attempt that reaches a logging branch, whether it
        /// succeeds or fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Used as the prefix of every tunnel URL. It is joined to ApiControllerUrl with no
        /// separator, so the configured value needs a trailing slash for the path to come out
        /// right.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so the value is shared by all instances and rewritten by each constructor call.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the second argument to every GetBitacora call, so all entries from this
        /// controller share it.
        /// </summary>
        private static int object_id = 44320; // Id de BD del objeto

        // Constructores
        public SuplementosController(ISuplementosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // AppSettings gives null for a missing key, and calling ToString on that throws, so
            // the controller cannot be built without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();//leemos el valor de la dirección del WebApi de configuración
            ApiControllerUrl = "api/Suplementos";//Dirección de la vista
        }

        /// <summary>
        /// The status is 200 for any value GetByKey returns; there is no separate not-found branch.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            //Consultamos el Suplemento
            Suplementos result = service.GetByKey(id, false);
            //Creamos y retornamos la respuesta
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Parameterless overload; the filtered overload further down is chosen when where and
        /// order are supplied.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            //Consultamos la lista de Suplementos
            IList<Suplementos> result = service.SelAll(false);
            //Creamos y retornamos la respuesta
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page using the caller's filter and order strings as given.
            SuplementosPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a second query that gets only the filter, so it does not depend
            // on startRowIndex or maximumRows. With 57 matching rows and maximumRows 10, the page
            // holds at most 10 items.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Same shape as GetAll, but the data comes from SelAllComplete.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            //Consultamos la lista de Suplementos
            IList<Suplementos> result = service.SelAllComplete(false);
            //Creamos y retornamos la respuesta
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Passes the caller's filter and order strings straight through, with the same false flag
        /// as the other reads.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            //Consultamos la lista de Suplementos
            IList<Suplementos> result = service.SelAll(false, where, order);
            //Creamos y retornamos la respuesta
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Each ModelState error is read from its ErrorMessage, or from its Exception message when
        /// that text is empty. The request can end in 400 (invalid model), 500 (ServiceException)
        /// or 200 with the new key as a string.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Suplementos varSuplementos)
        {
            //Verificamos si el modelo es valido
            if (!ModelState.IsValid)
            {
                //Sacamos los errores y lo convertimos a una lista y lo retornamos
                var errors = ModelState
                    .SelectMany(m => m.Value.Errors
                        .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message))
                        .ToList();

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), false, String.Join(",", errors.ToArray()));
                // Logged with id 0 because no record exists yet; all error texts are joined with
                // commas into the message.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }//Fin if

            // Overwritten by the insert before any 200 response is built, because the catch block
            // returns early.
            string result = "-1";
            //Grabamos
            try
            {
                // The value from Insert is kept as a string for the response body and parsed back
                // with Convert.ToInt32 for the log entry.
                result = Convert.ToString(service.Insert(varSuplementos));

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), true, null);
                // The entry is written only after the insert returns, so it carries the new key.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException error)
            {
                // Bitacora 
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), false, error.Message);
                // Only ServiceException is caught. The entry records id 0 and the exception
                // message, and that same message becomes the 500 body.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            //Retornamos la respuesta si todo sale bien
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rejects the request when the model is invalid or the route id differs from the body's
        /// Clave. Example: id 5 with Clave 7 on a valid model gives 400 with an empty error list,
        /// and the log message is an empty string.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Suplementos varSuplementos)
        {
            //Verificamos si el modelo es valido
            if (!(ModelState.IsValid && id == varSuplementos.Clave))
            {
                //Sacamos los errores y lo convertimos a una lista y lo retornamos
                var errors = ModelState
                    .SelectMany(m => m.Value.Errors
                        .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message))
                        .ToList();

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), false, String.Join(",", errors.ToArray()));
                // Logged under the route id even though the body may carry a different Clave.
                serviceBitacora.Insert(varBitacora);
                
                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }//Fin if

            // Replaced by the update result on the success path; the catch block returns before it
            // is read.
            string result = "-1";

            try
            {
                // The service's return value goes back to the caller as a string.
                result = Convert.ToString(service.Update(varSuplementos));

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), true, null);
                // On this path id equals Clave, so the entry's id matches the updated record.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException error)
            {
                // Bitacora 
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos), false, error.Message);
                // Only ServiceException is caught; its message goes to both the log and the 500
                // body.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            //Retornamos la respuesta si todo sale bien
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The only bound value is id, so ModelState holds just the errors from binding id.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            //Verificamos si el modelo es valido
            if (!ModelState.IsValid)
            {
                //Sacamos los errores y lo convertimos a una lista y lo retornamos
                var errors = ModelState
                    .SelectMany(m => m.Value.Errors
                        .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message))
                        .ToList();

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSuplementos", (new JavaScriptSerializer()).Serialize(id), false, String.Join(",", errors.ToArray()));
                // The payload is the serialized id, so id 12 is stored as the text 12.
                serviceBitacora.Insert(varBitacora);
                
                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }//Fin if

            // Replaced by the delete result before any 200 response.
            string result = "-1";

            try
            {
                // The service's return value goes back as a string.
                result = Convert.ToString(service.Delete(id));

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSuplementos", (new JavaScriptSerializer()).Serialize(id), true, null);
                // Written after the delete returns, with the same id and payload as the failure
                // entries.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException error)
            {
                // Bitacora 
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSuplementos", (new JavaScriptSerializer()).Serialize(id), false, error.Message);
                // Failure entry with the exception message, which is also returned with status
                // 500.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            //Retornamos la respuesta si todo sale bien
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }//Fin Put


        /// <summary>
        /// Has no model-state or id check; the record is identified only by the body's Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Suplementos varSuplementos_Datos_Generales)
        {

            string result = "-1";

            try
            {
                // Calls the partial update for the general-data section.
                result = Convert.ToString(service.Update_Datos_Generales(varSuplementos_Datos_Generales));

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varSuplementos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos_Datos_Generales), true, null);
                // Logged under the same procedure name as Put, so the two actions' entries differ
                // only in payload.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException error)
            {
                // Bitacora 
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varSuplementos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSuplementos", (new JavaScriptSerializer()).Serialize(varSuplementos_Datos_Generales), false, error.Message);
                // Failure entry keyed by the body's Clave, with the message also sent as the 500
                // body.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            //Retornamos la respuesta si todo sale bien
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }//Fin Put_Datos_Generales

        /// <summary>
        /// Builds a filter on Clave and asks ListaSelAll for one row. Example: id 8 becomes
        /// Suplementos.Clave='8'. LINQ First throws InvalidOperationException when no row matches.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //Consultamos el Suplemento.
            var result = service.ListaSelAll(1, 1, "Suplementos.Clave='" + id.ToString() + "'", "").Suplementoss.First();

            // A new object is built so only the two copied properties carry data; every other
            // property keeps its default.
            Suplementos varSuplementos = new Suplementos();
            varSuplementos.Clave = result.Clave;
            varSuplementos.Descripcion = result.Descripcion;
            //Creamos y retornamos la respuesta
            return Request.CreateResponse(HttpStatusCode.OK, varSuplementos,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserts a Suplementos with every property at its default so the service assigns a new
        /// key, and returns that key.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage SuplementosGenerateID()
        {
            // Left empty on purpose; the insert is used only to obtain the generated key.
            Suplementos varSuplementos = new Suplementos();
            string result = "-1";
            //Grabamos
            try
            {
                // Same service call as Post, but model validation is skipped because there is no
                // request body.
                result = Convert.ToString(service.Insert(varSuplementos));

                // Bitacora
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_SuplementosGenerateID", (new JavaScriptSerializer()).Serialize(varSuplementos), true, null);
                // Logged under sp_SuplementosGenerateID, not sp_InsSuplementos, which tells these
                // entries apart from Post's.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException error)
            {
                // Bitacora 
                var varBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_SuplementosGenerateID", (new JavaScriptSerializer()).Serialize(varSuplementos), false, error.Message);
                // Failure entry with id 0, because no key was generated.
                serviceBitacora.Insert(varBitacora);

                //Retornamos el error
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }

            //Retornamos la respuesta si todo sale bien
            return Request.CreateResponse(HttpStatusCode.OK, result,
                Configuration.Formatters.JsonFormatter);
        }//Fin SuplementosGenerateID

        #region Tunnel_WebApi

        /// <summary>
        /// Relays GetAll from the address under baseApi and ApiControllerUrl, using the caller's
        /// credentials.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each tunnel call builds its own WebClient, so nothing is shared between requests.
            WebClient wc = new WebClient();
            // Replaces the whole header collection with the one from TokenManager rather than
            // adding to it.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se agrega el token a los headers
            // DownloadString throws WebException on an error status, so failures of the inner call
            // surface as exceptions, not as relayed status codes.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON is turned into objects here and serialized again by the JSON formatter in
            // the response.
            var entityList = new JavaScriptSerializer().Deserialize<List<Suplementos>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, entityList, Configuration.Formatters.JsonFormatter);
        }//Fin GetAllTunnel

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se agrega el token a los headers
            // The id goes in the query string of the inner Get.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            // The inner response is read as a single object.
            var entityItem = new JavaScriptSerializer().Deserialize<Suplementos>(result);

            return Request.CreateResponse(HttpStatusCode.OK, entityItem, Configuration.Formatters.JsonFormatter);
        }//Fin GetTunnel

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            // Credentials turn into headers the same way as in the other tunnel actions.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se le agrega el token a los headers
            // UTF-8 decoding keeps non-ASCII characters in the downloaded body intact.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are escaped and added only when non-empty. Example: startRowIndex 1,
            // maximumRows 10, empty Where and Order Clave give
            // ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            // The body is passed on as raw text/plain without being deserialized, unlike the other
            // tunnel reads.
            httpResponseMessage.Content = new StringContent(result, Encoding.UTF8, "text/plain");
            return httpResponseMessage;
        }

        /// <summary>
        /// Sends the entity as JSON to the inner Post action.
        /// </summary>
        [HttpPost]

        public HttpResponseMessage PostTunnel(Suplementos emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se agrega el token a los headers;
            // Set after the header collection is replaced, because the replacement would wipe an
            // earlier value.
            wc.Headers["Content-Type"] = "application/json";

            var postData = new JavaScriptSerializer().Serialize(emp);//serializamos el objeto
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", postData);

            // result is already the inner JSON text, so the formatter wraps it again as a JSON
            // string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }//Fin PostTunnel

        /// <summary>
        /// Sends the entity as JSON to the inner Put action.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Suplementos emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se agrega el token a los headers
            wc.Headers["Content-Type"] = "application/json";

            var postData = new JavaScriptSerializer().Serialize(emp);//serializamos el objeto
            // The route id is taken from emp.Clave, so the inner Put's check that id equals Clave
            // passes.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", postData);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }//Fin PutTunnel

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);//se agrega el token a los headers
            wc.Headers["Content-Type"] = "application/json";

            // Sends an empty body with the DELETE verb; the id travels only in the query string.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }//Fin DeleteTunnel
        #endregion


    }//Fin clase
}//Fin namespace
