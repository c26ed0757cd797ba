/*
 * Exposes HTTP endpoints that read, page, insert, update and delete MS_Dificultad_Ejercicios
 * records by passing each request to the injected IMS_Dificultad_EjerciciosService. The write
 * endpoints all follow the same order. They call the service, build an entry with
 * BitacoraHelper.GetBitacora and hand it to serviceBitacora.Insert. The entry carries object_id,
 * the affected Folio, the operation kind, a procedure name, the JSON-serialized payload, a success
 * flag and any error text. A ServiceException becomes a 500 response with its message, and invalid
 * model state becomes a 400 with the collected messages. The tunnel methods skip the service
 * entirely: they forward the call over WebClient to the URL built from DBBaseURL and
 * ApiControllerUrl, with headers obtained from TokenManager for the given user and password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using Zalrimex.Core.Classes.MS_Dificultad_Ejercicios;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.MS_Dificultad_Ejercicios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Web API Controller interface class for the MS_Dificultad_Ejercicios component.
    /// </summary>
    public class MS_Dificultad_EjerciciosController : BaseApiController
    {
        #region IMS_Dificultad_EjerciciosService Service Injection and Constructor

        /// <summary>
        /// The service layer interface that will be initalized by
        /// the injection.
        /// </summary>
        IMS_Dificultad_EjerciciosService service;
        /// <summary>
        /// Receives one entry per write attempt, whether it succeeded, failed in the service, or
        /// failed validation.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL; it is joined to ApiControllerUrl with no separator, so
        /// DBBaseURL must end with a slash for the paths to form.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances; each constructor call rewrites it with the
        /// same value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        // New constructor now used with component injection for unit testings
        public MS_Dificultad_EjerciciosController(IMS_Dificultad_EjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL key makes the indexer return null, and ToString then throws, so
            // the controller cannot be constructed without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MS_Dificultad_Ejercicios";
        }
        /// <summary>
        /// Passed unchanged as the second argument of every GetBitacora call in this controller.
        /// </summary>
        static int object_id = 44611;
        #endregion

        #region Web API Controller Interface Implementation
        
        /// <summary>
        /// Gets an specific MS_Dificultad_Ejercicios.
        /// </summary>
        /// <returns>The MS_Dificultad_Ejercicios component with the given identity.</returns>
        /// <param name="id">The Id parameter will be interpreted
        /// to represent the Id of the MS_Dificultad_Ejercicios component to retrieve.</param>
        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // The result is sent with status 200 whatever GetByKey yields; this method has no
            // not-found branch.
            MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios = this.service.GetByKey(id, false);

            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_Ejercicios, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets all the MS_Dificultad_Ejercicios components available.
        /// </summary>
        /// <returns>List of MS_Dificultad_Ejercicios</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            IList<MS_Dificultad_Ejercicios> varMS_Dificultad_Ejercicioss = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_Ejercicioss, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets all the MS_Dificultad_Ejercicioss with a filter and an order component available.
        /// </summary>
        /// <returns>List of MS_Dificultad_Ejercicios</returns>
        [AuthorizeAttribute, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows with the given filter and order; the where and order
            // strings are passed through as received.
            MS_Dificultad_EjerciciosPagingModel varMS_Dificultad_EjerciciosPagingModel = service.ListaSelAll(startRowIndex,maximumRows,where,order);

            // A separate count query with the same filter fills RowCount, so the client gets the
            // total of matching rows and not just the page size; order does not affect the count.
            varMS_Dificultad_EjerciciosPagingModel.RowCount = service.ListaSelAllCount(where);

            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_EjerciciosPagingModel, this.Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Gets all the MS_Dificultad_Ejercicioss and all nested datas element included.
        /// </summary>
        /// <returns>List of MS_Dificultad_Ejercicios</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but uses SelAllComplete, which the summary describes as
            // including nested data.
            IList<MS_Dificultad_Ejercicios> varMS_Dificultad_Ejercicioss = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_Ejercicioss, this.Configuration.Formatters.JsonFormatter);
        }

        // GET api/MS_Dificultad_Ejercicios
        /// <summary>
        /// Gets all the MS_Dificultad_Ejercicioss with a filter and an order component available.
        /// </summary>
        /// <returns>List of MS_Dificultad_Ejercicios</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards the filter and order text directly to SelAll.
            IList<MS_Dificultad_Ejercicios> varMS_Dificultad_Ejercicioss = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_Ejercicioss, this.Configuration.Formatters.JsonFormatter);
        }


        // POST api/MS_Dificultad_Ejercicios
        /// <summary>
        /// Inserts a new MS_Dificultad_Ejercicios.
        /// </summary>
        /// <returns>The new identity of the inserted MS_Dificultad_Ejercicios.</returns>
        /// <param name="varMS_Dificultad_Ejercicios">The new varMS_Dificultad_Ejercicios to add.</param>
        [AuthorizeAttribute]
        public HttpResponseMessage Post(MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios)
        {

            if (ModelState.IsValid)//validacion de campos requeridos
            {
                string ReturnFolio = "-1";
                try
                {
                    // The service result is kept as text so it can be returned as-is; the next
                    // line converts it back to an int for the entry, so a non-numeric result would
                    // throw a FormatException, which the ServiceException catch does not handle.
                    ReturnFolio = Convert.ToString(service.Insert(varMS_Dificultad_Ejercicios));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ReturnFolio), BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                    // No folio exists after a failed insert, so 0 is recorded as the record id.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),false,se.Message);
                    serviceBitacora.Insert(bitacora); 
                    // The exception message becomes the response body with status 500, and no
                    // other response follows.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, ReturnFolio, this.Configuration.Formatters.JsonFormatter);
            }

            // Flattens every model-state error into one message list, using ErrorMessage when it
            // is non-empty and otherwise the attached exception's message; a binding failure with
            // no message text therefore reports the exception text.
            List<string> errors = ModelState.SelectMany(v => v.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            // All messages are joined with commas into the single error text of the failure entry.
            var bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(bitacora2); 

            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        // PUT api/MS_Dificultad_Ejercicios/5
        /// <summary>
        /// Updates an especific MS_Dificultad_Ejercicios.
        /// </summary>
        /// <returns>The result of the update of the MS_Dificultad_Ejercicios component.</returns>
        /// <param name="id">The Id parameter will be interpreted
        /// to represent the Id of the MS_Dificultad_Ejercicios component</param>
        [AuthorizeAttribute, HttpPut]
        public HttpResponseMessage Put(int id, MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios)
        {
            // The route id must equal the body's Folio; a mismatch with otherwise valid data
            // reaches the else branch with an empty error list, giving a 400 with no messages.
            if (ModelState.IsValid && id == varMS_Dificultad_Ejercicios.Folio)//validacion de llave unica
            {
                string Update = "-1";
                try
                {
                    // Whatever Update returns is stringified and sent back in the 200 response.
                    Update = Convert.ToString(service.Update(varMS_Dificultad_Ejercicios));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),true);
                    serviceBitacora.Insert(bitacora);
                   

                }
                catch (ServiceException se)
                {
                    // Unlike Post, the failure entry records the route id, because the key is
                    // known before the call.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),false,se.Message);
                    serviceBitacora.Insert(bitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, Update, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post: ErrorMessage if non-empty, otherwise the
                // exception message.
                List<string> errors = ModelState.SelectMany(v => v.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios), false, string.Join(",",errors.ToArray()));
                serviceBitacora.Insert(bitacora2); 
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Delete runs no model validation; only the integer id is checked by routing.
        /// </summary>
        [AuthorizeAttribute, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string Update = "-1";
            try
            {
                Update = Convert.ToString(service.Delete(id));
                // The payload recorded is the serialized id alone; for example, id 5 serializes to
                // 5.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(id),true);
                serviceBitacora.Insert(bitacora);


            }
            catch (ServiceException se)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.DELETE, "sp_DelMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(id),false,se.Message);
                serviceBitacora.Insert(bitacora);
                // A ServiceException from Delete returns 500 with its message after the failure
                // entry is written.
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, Update, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// PUT Datos_Generales method for CRUD operation.
        /// </summary>
        /// <returns>ActionResult</returns>
        /// <param name="varMS_Dificultad_Ejercicios_Datos_Generales">varMS_Dificultad_Ejercicios as model</param>
        [AuthorizeAttribute, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios_Datos_Generales)
        {


            // This method checks neither ModelState nor a route id; Folio is read from the body,
            // both for the entry and for identifying the row.
            string Update = "-1";
                try
                {
                    // Calls the segment-specific Update_Datos_Generales, but the entries below use
                    // the same procedure name as the full Put.
                    Update = Convert.ToString(service.Update_Datos_Generales(varMS_Dificultad_Ejercicios_Datos_Generales));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Dificultad_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios_Datos_Generales),true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMS_Dificultad_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMS_Dificultad_Ejercicios", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios_Datos_Generales),false,se.Message);
                    serviceBitacora.Insert(bitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, Update, this.Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Get method for Datos_Generales segment
        /// </summary>
        /// <returns>MS_Dificultad_Ejercicios</returns>
        /// <param name="id">MS_Dificultad_EjerciciosID</param>
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a single row filtered by Folio; for id 12 the filter text is
            // MS_Dificultad_Ejercicios.Folio='12'. If no row matches, First throws
            // InvalidOperationException, which nothing here catches.
            MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios = service.ListaSelAll(1, 1, "MS_Dificultad_Ejercicios.Folio='" + id + "'", "").MS_Dificultad_Ejercicioss.First();
                // Copies only the Folio and the two Nivel_de_Dificultad properties into a fresh
                // object, so every other property in the response keeps its default value.
                MS_Dificultad_Ejercicios varMS_Dificultad_EjerciciosIndex = new MS_Dificultad_Ejercicios() 
                {
                    Folio = varMS_Dificultad_Ejercicios.Folio,
                    Nivel_de_Dificultad = varMS_Dificultad_Ejercicios.Nivel_de_Dificultad,                Nivel_de_Dificultad_Nivel_de_dificultad = varMS_Dificultad_Ejercicios.Nivel_de_Dificultad_Nivel_de_dificultad,                };

            return this.Request.CreateResponse(HttpStatusCode.OK, varMS_Dificultad_EjerciciosIndex, this.Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Inserts an empty MS_Dificultad_Ejercicios to generate a new identity.
        /// </summary>
        /// <returns>The new identity of the MS_Dificultad_Ejercicios</returns>
        [AuthorizeAttribute, HttpGet]
        public HttpResponseMessage MS_Dificultad_EjerciciosGenerateID()
        {
            // An empty instance is inserted only to obtain a new folio; the method is an HttpGet
            // even though it writes.
            MS_Dificultad_Ejercicios varMS_Dificultad_Ejercicios = new MS_Dificultad_Ejercicios();
            string ReturnFolio = "-1";
            try
            {
                ReturnFolio = Convert.ToString(service.Insert(varMS_Dificultad_Ejercicios));
                // The returned folio is converted to int for the entry, so the same numeric
                // requirement as in Post applies.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ReturnFolio), BitacoraHelper.TypeSql.INSERT, "sp_MS_Dificultad_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),true);
                serviceBitacora.Insert(bitacora); 
            }
            catch (ServiceException se)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MS_Dificultad_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varMS_Dificultad_Ejercicios),false,se.Message);
                serviceBitacora.Insert(bitacora); 
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, ReturnFolio, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Oauth tunnels methods

        /// <summary>
        /// The tunnel methods carry no AuthorizeAttribute; authentication happens on the forwarded
        /// call through the headers built from the user and password passed in.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {
            // With DBBaseURL ending in a slash, this yields the base followed by
            // api/MS_Dificultad_Ejercicios/GetAll.
            string URI = baseApi + ApiControllerUrl + "/GetAll";
            var client = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection with the one TokenManager returns.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password); 
            // DownloadString throws WebException on a failed request, and it propagates because
            // nothing here catches it.
            string result = client.DownloadString(URI);

            JavaScriptSerializer myJavaScriptSerializer = new JavaScriptSerializer();
            List<MS_Dificultad_Ejercicios> myMS_Dificultad_Ejercicioss = new List<MS_Dificultad_Ejercicios>();
            // The remote JSON is parsed into objects and then serialized again by the JSON
            // formatter for this response.
            myMS_Dificultad_Ejercicioss = myJavaScriptSerializer.Deserialize<List<MS_Dificultad_Ejercicios>>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, myMS_Dificultad_Ejercicioss, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id is appended as a query value to the remote Get endpoint.
            string URI = baseApi + ApiControllerUrl + "/Get?id=" + id;
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string result = client.DownloadString(URI);

            JavaScriptSerializer myJavaScriptSerializer = new JavaScriptSerializer();
            // The remote body is parsed as a single MS_Dificultad_Ejercicios before being
            // returned.
            MS_Dificultad_Ejercicios myMS_Dificultad_Ejercicios = myJavaScriptSerializer.Deserialize<MS_Dificultad_Ejercicios>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, myMS_Dificultad_Ejercicios, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString, so a filter such as Folio=3 travels as Folio%3D3; the integer
            // paging values need no escaping.
            string URI = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            // Setting UTF8 here makes the response text decode as UTF-8, whereas the other tunnels
            // use WebClient's default encoding.
            var client = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            string result = client.DownloadString(URI);

            // The remote text is relayed verbatim as text/plain without parsing, so the page and
            // its RowCount reach the caller exactly as the remote endpoint produced them.
            HttpResponseMessage msg = new HttpResponseMessage(HttpStatusCode.OK);
            msg.Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain");
            return msg;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MS_Dificultad_Ejercicios emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Must come after the Headers assignment above; setting it earlier would be lost when
            // the collection is replaced.
            client.Headers["Content-Type"] = "application/json";
            string Data = new JavaScriptSerializer().Serialize(emp);
             // UploadString sends the serialized body and returns the response text.
             string Result = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Data);
            

            // The remote reply text is itself serialized as a JSON string, so a reply that was
            // already a JSON string arrives double-encoded with escaped quotes.
            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MS_Dificultad_Ejercicios emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string Data = new JavaScriptSerializer().Serialize(emp);
            // Putting emp.Folio in the query makes the route id equal the body's Folio, which the
            // remote Put requires before it updates.
            string Result = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", Data);

            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            string Result = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            // As with the other upload tunnels, the remote reply text is wrapped as a JSON string
            // in a 200 response.
            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
