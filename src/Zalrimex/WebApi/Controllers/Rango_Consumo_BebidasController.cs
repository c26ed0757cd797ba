    /*
     * Exposes HTTP endpoints for reading, paging, creating, updating and deleting
     * Rango_Consumo_Bebidas records, each handled by a call to the injected service. Every write
     * endpoint (Post, Put, Delete, Put_Datos_Generales, Rango_Consumo_BebidasGenerateID) writes an
     * entry through the second injected service, both on success and when the service throws a
     * ServiceException. Select endpoints return the service result directly as JSON. The "tunnel"
     * endpoints take a user and password, obtain authentication headers, and call this same
     * controller's routes over HTTP at the configured base URL, passing the remote answer back to
     * the caller.
     */
    #region Using Directives
    using System;
    using System.Data;
    using System.Linq;
    using System.Web.Http;
    using System.Data.SqlClient;
    using System.Net;
    using System.Net.Http;
    using Zalrimex.Core.Classes.Rango_Consumo_Bebidas;
    using Zalrimex.Services.Rango_Consumo_Bebidas;
    using System.Net.Http.Formatting;
    using System.Web.Script.Serialization;
    using System.Collections.Generic;
    using Zalrimex.Services;
    using System.Text;
    using System.DirectoryServices.AccountManagement;
    using System.Xml.Serialization;
    using oAuth.WebAPI.Consumer;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    #endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Web API controller whose base class is BaseApiController; every non-tunnel action carries
    /// [Authorize], while the tunnel actions carry none and authenticate only their outgoing
    /// request.
    /// </summary>
    public class Rango_Consumo_BebidasController : BaseApiController
    {
        #region Private objects
        /// <summary>
        /// Data service used by all select and write actions; injected through the constructor.
        /// </summary>
        private IRango_Consumo_BebidasService service;
        /// <summary>
        /// Service that stores the log entries built by BitacoraHelper after each write attempt.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address of the API, read from the DBBaseURL app setting; the tunnel actions prepend
        /// it to ApiControllerUrl.
        /// </summary>
        public string baseApi;
        #endregion

        /// <summary>
        /// Static, so it is shared by all instances; every constructor call sets it again to the
        /// same route prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44319;

        public Rango_Consumo_BebidasController(IRango_Consumo_BebidasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so calling ToString makes construction
            // throw when DBBaseURL is not configured.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Rango_Consumo_Bebidas";
        }


        #region Select
        /// <summary>
        /// Returns the record with key id as JSON, whatever GetByKey yields for that key.
        /// </summary>
        [Authorize]
        public System.Net.Http.HttpResponseMessage Get(int id)
        {
            // Every select call in this controller passes false as the flag argument.
            var objRango_Consumo_Bebidas =  service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, objRango_Consumo_Bebidas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Parameterless overload; Web API picks it over GetAll(where, order) when no where or
        /// order query values are sent.
        /// </summary>
        [Authorize]
        public System.Net.Http.HttpResponseMessage GetAll()
        {
            IList<Rango_Consumo_Bebidas> lstRango_Consumo_Bebidas = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstRango_Consumo_Bebidas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Returns one page of rows plus the total count; Get_Datos_Generales calls the same
        /// service method with 1 and 1 to take a single row.
        /// </summary>
        [Authorize]
        [HttpGet]
        public System.Net.Http.HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Rango_Consumo_BebidasPagingModel lstRango_Consumo_Bebidas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count call uses only the filter, not the paging or ordering, so RowCount reports
            // all matching rows rather than the size of this page.
            lstRango_Consumo_Bebidas.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lstRango_Consumo_Bebidas, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public System.Net.Http.HttpResponseMessage GetAllComplete()
        {
            IList<Rango_Consumo_Bebidas> lstRango_Consumo_Bebidas = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstRango_Consumo_Bebidas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Filtered and ordered list; where and order are handed to the service unchanged.
        /// </summary>
        [Authorize]
        public System.Net.Http.HttpResponseMessage GetAll(string where, string order)
        {
            IList<Rango_Consumo_Bebidas> lstRango_Consumo_Bebidas = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstRango_Consumo_Bebidas, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        /// <summary>
        /// Validates the body, inserts it, logs the attempt and returns the service's insert result
        /// as a JSON string.
        /// </summary>
        [Authorize]
        public System.Net.Http.HttpResponseMessage Post(Rango_Consumo_Bebidas varRango_Consumo_Bebidas)
        {

            if (ModelState.IsValid)
            {
                // Remains "-1" only if Insert throws, and in that case the catch returns before it
                // is sent.
                string returnResponse = "-1";
                try
                {
                    // The result is turned into text and back into an int for the log entry, so
                    // Insert must yield a value that Convert.ToInt32 can parse.
                    returnResponse = Convert.ToString(service.Insert(varRango_Consumo_Bebidas));
                    
                    //Bitácora
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(returnResponse), BitacoraHelper.TypeSql.INSERT, "sp_InsRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), true, null);
                    // The log write sits inside the try, so a ServiceException thrown while
                    // logging is also handled by the catch below.
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists after a failed insert, so the log entry records 0 as the
                    // record id.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    // The exception message is returned as the body of a 500 response.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, returnResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens all model-state errors into one list, taking each error's message, or
                // its exception's message when the message is empty.
                var errorsValidation = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitácora
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), false, string.Join(",", errorsValidation.ToArray()));
                // Invalid input is logged as a failed insert, with the errors joined by commas as
                // the detail text.
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                // The client receives the list of validation messages with status 400.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorsValidation);
            }
        }
        /// <summary>
        /// Updates the record only when the model is valid and the route id equals the body's
        /// Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public System.Net.Http.HttpResponseMessage Put(int id, Rango_Consumo_Bebidas varRango_Consumo_Bebidas)
        {
            // When the model is valid but the ids differ, for example id 5 with Clave 7, the else
            // branch runs with an empty error list, so the client gets 400 with [] and the log
            // detail is an empty string.
            if (ModelState.IsValid && id == varRango_Consumo_Bebidas.Clave)
            {
                var returnResponse = "-1";
                try
                {
                    // The update result is returned as text in the JSON response.
                    returnResponse = Convert.ToString(service.Update(varRango_Consumo_Bebidas));
                    //Bitácora
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Unlike the insert path, a failed update is logged with the failure flag
                    // false and the exception message.
                    var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), false, ex.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, returnResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same flattening of model-state errors as in Post.
                var errorsValidation = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitácora
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), false, string.Join(",", errorsValidation.ToArray()));
                // Logged under the route id even though the request was rejected.
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                
                // The client receives the list of validation messages with status 400.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorsValidation);
            }
        }

        /// <summary>
        /// Deletes by key and logs the id itself, serialized to JSON, as the payload.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public System.Net.Http.HttpResponseMessage Delete(int id)
        {
            var returnResponse = "-1";
            try
            {
                // The delete result is returned as text in the JSON response.
                returnResponse = Convert.ToString(service.Delete(id));
                //Bitácora
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                // A failed delete is logged with the failure flag false and the exception message.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                // The exception message is returned as the body of a 500 response.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnResponse, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Updates the general-data fields with no model-state check and no route id; the body's
        /// Clave identifies the record in the log.
        /// </summary>
        [Authorize]
        [HttpPut]
        public System.Net.Http.HttpResponseMessage Put_Datos_Generales(Rango_Consumo_Bebidas varRango_Consumo_Bebidas_Datos_Generales)
        {
            var returnResponse = "-1";
            try
            {
                // The update result is returned as text in the JSON response.
                returnResponse = Convert.ToString(service.Update_Datos_Generales(varRango_Consumo_Bebidas_Datos_Generales));
                
                //Bitácora
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, varRango_Consumo_Bebidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas_Datos_Generales), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                // Logged under the same stored-procedure name as Put, so both update paths appear
                // alike in the log.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, varRango_Consumo_Bebidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_Consumo_Bebidas", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                // The exception message is returned as the body of a 500 response.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnResponse, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Reads one record and returns a new object that carries only its Clave, Es_agua,
        /// Cantidad, Unidad_de_Medida and Descripcion fields.
        /// </summary>
        [Authorize]
        public System.Net.Http.HttpResponseMessage Get_Datos_Generales(int id)
        {
            
            // For id 12 the filter text becomes Rango_Consumo_Bebidas.Clave='12'; First throws
            // InvalidOperationException when the page has no rows.
            var basico = service.ListaSelAll(1, 1, "Rango_Consumo_Bebidas.Clave='" + id + "'", "").Rango_Consumo_Bebidass.First();
            // Copying into a fresh object means every field not assigned below keeps its default
            // value in the response.
            var objRango_Consumo_BebidasDatosGenerales = new Rango_Consumo_Bebidas();
            objRango_Consumo_BebidasDatosGenerales.Clave = basico.Clave;
			objRango_Consumo_BebidasDatosGenerales.Es_agua = basico.Es_agua;
			objRango_Consumo_BebidasDatosGenerales.Cantidad = basico.Cantidad;
			objRango_Consumo_BebidasDatosGenerales.Unidad_de_Medida = basico.Unidad_de_Medida;
			objRango_Consumo_BebidasDatosGenerales.Descripcion = basico.Descripcion;
			
            return Request.CreateResponse(HttpStatusCode.OK, objRango_Consumo_BebidasDatosGenerales, Configuration.Formatters.JsonFormatter);
        }
        /*************************************************ESPECIALES******************************************/

        [Authorize]
        [HttpGet]
        public System.Net.Http.HttpResponseMessage Rango_Consumo_BebidasGenerateID()
        {
            // Inserts an entity with only default values so that the service produces a new key,
            // which is returned to the caller.
            var varRango_Consumo_Bebidas = new Rango_Consumo_Bebidas();

            var returnResponse = "-1";
            try
            {
                // As in Post, the insert result must parse as an int because it is converted back
                // for the log entry.
                returnResponse = Convert.ToString(service.Insert(varRango_Consumo_Bebidas));
                //Bitácora
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(returnResponse), BitacoraHelper.TypeSql.INSERT, "sp_Rango_Consumo_BebidasGenerateID", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                // Logged with record id 0 because no key was produced.
                var varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Rango_Consumo_BebidasGenerateID", new JavaScriptSerializer().Serialize(varRango_Consumo_Bebidas), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                // The exception message is returned as the body of a 500 response.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnResponse, Configuration.Formatters.JsonFormatter);
        }
        /****************************************TÚNEL**************************************************/
        [HttpGet]
        public System.Net.Http.HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each tunnel call builds its own WebClient; a non-success HTTP status from the remote
            // call raises a WebException, which these actions do not catch.
            var webClient = new WebClient();
            // Authentication headers come from TokenManager using the caller-supplied credentials.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // No separator is inserted, so baseApi must end exactly where the
            // api/Rango_Consumo_Bebidas route should begin.
            var resultPetition = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into entities and serialized again for this
            // response.
            var listPetition = new JavaScriptSerializer().Deserialize<List<Rango_Consumo_Bebidas>>(resultPetition);

            return Request.CreateResponse(HttpStatusCode.OK, listPetition, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public System.Net.Http.HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Targets the remote Get action with the id as a query value.
            var resultPetition = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            // The remote JSON is deserialized into one entity and serialized again for this
            // response.
            var varRango_Consumo_Bebids = new JavaScriptSerializer().Deserialize<Rango_Consumo_Bebidas>(resultPetition);

            return Request.CreateResponse(HttpStatusCode.OK, varRango_Consumo_Bebids, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public System.Net.Http.HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only here, so the paged text is decoded as UTF-8 before it is relayed.
            webClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and left out when empty; with 1, 10, no filter and order
            // Clave the path ends in ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave.
            string resultPetition = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is relayed unparsed as text/plain, unlike the other tunnel actions,
            // which return JSON.
            response.Content = new StringContent(resultPetition, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }
        /// <summary>
        /// Forwards the entity as JSON to the remote Post action and returns its raw response text
        /// wrapped as a JSON string.
        /// </summary>
        [HttpPost]
        public System.Net.Http.HttpResponseMessage PostTunnel(Rango_Consumo_Bebidas emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, since assigning Headers would discard
            // it.
            webClient.Headers["Content-Type"] = "application/json";
            // The entity is serialized to JSON as the request body.
            string postData = new JavaScriptSerializer().Serialize(emp);
            var valorPost = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", postData);
            return Request.CreateResponse(HttpStatusCode.OK, valorPost, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public System.Net.Http.HttpResponseMessage PutTunnel(Rango_Consumo_Bebidas emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string postData = new JavaScriptSerializer().Serialize(emp);
            // The entity's Clave is sent as the Id query value, so the remote Put's id check
            // passes only for that same key.
            var valorPut = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", postData);
            return Request.CreateResponse(HttpStatusCode.OK, valorPut, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public System.Net.Http.HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString is used with an empty body so that the DELETE verb can be sent; the key
            // travels only in the query string.
            var valorDelete = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, valorDelete, Configuration.Formatters.JsonFormatter);
        }
        /***************************************TÚNEL END**************************************************/
    }
}
