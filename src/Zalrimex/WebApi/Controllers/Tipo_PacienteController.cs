/*
 * Tipo_PacienteController serves authorized HTTP endpoints that read Tipo_Paciente records through
 * ITipo_PacienteService and pass inserts, updates and deletes to it. After each write attempt,
 * successful or not, it builds a Spartan_Bitacora_SQL entry with BitacoraHelper.GetBitacora and
 * saves it through ISpartan_Bitacora_SQLService. A ServiceException becomes a 500 carrying the
 * exception message, and invalid model state becomes a 400 carrying the collected error messages.
 * The tunnel methods have no Authorize attribute. They take a user and password, get request
 * headers from TokenManager, and repeat the call over HTTP against baseApi plus ApiControllerUrl,
 * so they rely on the constructor having set both.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;

using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

using Autofac;

using Autofac.Integration.WebApi;

using Zalrimex.Core.Classes.Tipo_Paciente;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_Paciente;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_PacienteController : BaseApiController
    {
        #region Variables

        private ITipo_PacienteService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the object identifier in every Spartan_Bitacora_SQL entry built
        /// here; being static, all controller instances share it.
        /// </summary>
        private static int object_id = 44281;
        /// <summary>
        /// Root address that the tunnel methods prefix to ApiControllerUrl; it is filled per
        /// instance from configuration.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and shared, yet reassigned the same value by every constructor call; the tunnel
        /// methods read it through the class name.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Ctor
        /// <summary>
        /// Both services are supplied by the dependency container; the read endpoints use only the
        /// first, and every write path uses both.
        /// </summary>
        public Tipo_PacienteController(ITipo_PacienteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;   
            
            // If the DBBaseURL key is absent, ToString is called on null and construction throws,
            // so no endpoint of this controller can run without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_Paciente";
        }
        #endregion

        #region Metodos públicos

        [Authorize()]
        public HttpResponseMessage Get(int id)
        {
            // No not-found handling happens here: the 200 response carries whatever GetByKey
            // returns for the id.
            Tipo_Paciente item = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
                
        [Authorize()]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_Paciente> result = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize()]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two separate service calls given the same where
            // text.
            Tipo_PacientePagingModel pagedResult = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // RowCount is overwritten with the count of all rows matching the filter, not the page
            // size; with 23 matching rows and maximumRows 10, the page holds at most 10 items
            // while RowCount reports 23.
            pagedResult.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, pagedResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_Paciente> result = service.SelAllComplete();

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// This overload differs from the parameterless GetAll only by the where and order query
        /// parameters, which Web API uses to choose between them.
        /// </summary>
        [Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Tipo_Paciente> result = service.SelAll(where, order);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage Post(Tipo_Paciente varTipo_Paciente)
        {
            // Model binding errors and validation attribute failures on Tipo_Paciente land in
            // ModelState; only a valid model reaches the service.
            if (this.ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // Insert's return value is kept as text for the response body, and the next
                    // line converts it back to an int key for the entry, so a non-numeric value
                    // would throw there after the row was already inserted.
                    result = Convert.ToString(service.Insert(varTipo_Paciente));
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), true, null);
                    serviceBitacora.Insert(oBitacora);

                } catch (ServiceException ex)
                {
                    // No key exists when the insert fails, so the failure entry uses 0 and carries
                    // false plus the exception message.
                    Spartan_Bitacora_SQL oBitacoraFail = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), false, ex.Message);
                    serviceBitacora.Insert(oBitacoraFail);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every property's errors into one list; an error with an empty
                // ErrorMessage falls back to the message of its Exception.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();

                // The stored entry joins the messages with commas, while the 400 response sends
                // them as a JSON array.
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT , "sp_InsTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oBitacora);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize()]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Tipo_Paciente.Tipo_Paciente varTipo_Paciente)
        {
            // A valid body still goes to the 400 branch when the route id differs from its Clave;
            // for id 5 and Clave 7, ModelState holds no errors, so the response is an empty list
            // and the entry's message is an empty string.
            if (this.ModelState.IsValid && id == varTipo_Paciente.Clave)
            {
                string result = "-1";
                try
                {
                    // The entry below uses the route id as its key, which the check above has made
                    // equal to Clave.
                    result = Convert.ToString(service.Update(varTipo_Paciente));
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), true, null);
                    serviceBitacora.Insert(oBitacora);
                } catch (ServiceException ex)
                {
                    // Unlike the insert path, a failed update still knows its key and records the
                    // route id.
                    Spartan_Bitacora_SQL oBitacoraFail = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), false, ex.Message);
                    serviceBitacora.Insert(oBitacoraFail);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
                
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oBitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }
        }

        [Authorize()]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // The entry payload is the serialized id alone, so deleting 12 stores the text 12
                // rather than a record.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Paciente", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(oBitacora);
            } catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL oBitacoraFail = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_Paciente", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(oBitacoraFail);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Tipo_Paciente.Tipo_Paciente varTipo_Paciente_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, there is no ModelState check and no route id; the key for both
                // entries comes only from the body's Clave, and the entries share the
                // sp_UpdTipo_Paciente name with Put.
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_Paciente_Datos_Generales));
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_Paciente_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente_Datos_Generales), true, null);
                serviceBitacora.Insert(oBitacora);
            } catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL oBitacoraFail = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_Paciente_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_Paciente", new JavaScriptSerializer().Serialize(varTipo_Paciente_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(oBitacoraFail);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize()]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a one-row page filtered on Clave, so for id 7 the filter is
            // Tipo_Paciente.Clave='7'; when nothing matches, First throws
            // InvalidOperationException and no 200 is sent.
            Tipo_Paciente item = service.ListaSelAll(1, 1, "Tipo_Paciente.Clave='" + id.ToString() + "'", "").Tipo_Pacientes.First();
            // Only Clave, Descripcion and Clave_Rol are copied into a fresh object, so every other
            // property goes out with its default value.
            Tipo_Paciente varTipo_Paciente_Datos_Generales = new Tipo_Paciente();
            varTipo_Paciente_Datos_Generales.Clave = item.Clave;
            varTipo_Paciente_Datos_Generales.Descripcion = item.Descripcion;
            varTipo_Paciente_Datos_Generales.Clave_Rol = item.Clave_Rol;

            return Request.CreateResponse(HttpStatusCode.OK, varTipo_Paciente_Datos_Generales, Configuration.Formatters.JsonFormatter);


        }

        [Authorize()]
        [HttpGet]
        public HttpResponseMessage Tipo_PacienteGenerateID()
        {
            // An empty Tipo_Paciente is inserted only to obtain a new key, which becomes the
            // response body.
            Tipo_Paciente varTipo_Paciente = new Tipo_Paciente();

            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varTipo_Paciente));
                // The key returned by Insert is converted back to an int for the entry, just as in
                // Post.
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT , "sp_Tipo_PacienteGenerateID", new JavaScriptSerializer().Serialize(varTipo_Paciente), true, null);
                serviceBitacora.Insert(oBitacora);

            }
            catch (ServiceException ex)
            {
                // A failed key creation is recorded with key 0, as in Post.
                Spartan_Bitacora_SQL oBitacoraFail = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_PacienteGenerateID", new JavaScriptSerializer().Serialize(varTipo_Paciente), false, ex.Message);
                serviceBitacora.Insert(oBitacoraFail);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunneling Methods

        /// <summary>
        /// Handles getting all Records
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            //Declares the web service client
            var webClient = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            //Get the Web API response
            string content = webClient.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/GetAll");

            // The downloaded JSON is deserialized and then serialized again by the JSON formatter;
            // any non-success status from the target surfaces as a WebException from
            // DownloadString before this point.
            var js = new JavaScriptSerializer();
            List<Tipo_Paciente> oRecord = js.Deserialize<List<Tipo_Paciente>>(content);

            return Request.CreateResponse(HttpStatusCode.OK, oRecord, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Handles getting a Record
        /// </summary>
        /// <param name="id">Key</param>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //Declares the web service client
            var webClient = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            //Get the response
            string content = webClient.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/Get?id=" + id.ToString());

            // Same round trip as GetAllTunnel, but for a single record fetched by the id in the
            // query string.
            var js = new JavaScriptSerializer();
            Tipo_Paciente oRecord = js.Deserialize<Tipo_Paciente>(content);

            return Request.CreateResponse(HttpStatusCode.OK, oRecord, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///Handles requests to return paged data.
        /// </summary>
        /// <param name="startRowIndex">Index of the first item in the collection
        ///         to return if paging is being used</param>
        /// <param name="maximumRows">Maximum # of rows to return in select if paging</param>
        /// <param name="Where">The where clause</param>
        /// <param name="Order">The order by clause</param>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            //Declares the web service client
            var webClient = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            //Get the response
            string content = webClient.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Unlike the other tunnel reads, the body from the target is passed through untouched
            // as UTF-8 text/plain, so the paging model and RowCount reach the caller exactly as
            // the target produced them.
            HttpResponseMessage result = new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(content, Encoding.UTF8, "text/plain")
            };

            return result;
        }

        /// <summary>
        /// Handles inserting a Record.
        /// </summary>
        /// <param name="emp">The Record to insert</param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_Paciente emp, string user, string password)
        {
            //Declares the web service client
            var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            
            // Without this header the target Post action would not bind the uploaded text as a
            // JSON Tipo_Paciente.
            webClient.Headers["Content-Type"] = "application/json";

            var js = new JavaScriptSerializer();
            // JavaScriptSerializer produces the JSON body that the target controller deserializes
            // into its own Tipo_Paciente.
            string postData = js.Serialize(emp);

            //post the JSON to the service and return the inserted id if successful
            string result = webClient.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/Post"), "POST", postData);

            // The target's response body, such as a quoted new key, is returned as a string and
            // encoded as JSON a second time.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Handles updating a record.
        /// </summary>
        /// <param name="emp">The record to update</param>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_Paciente emp, string user, string password)
        {
            //Declares the web service client
            var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            
            // The same JSON header as in PostTunnel, so the target Put binds the body.
            webClient.Headers["Content-Type"] = "application/json";

            var js = new JavaScriptSerializer();
            // The URL below takes its Id from emp.Clave, so the route id always matches the body
            // and the target Put's equality check passes for a valid model.
            string putData = js.Serialize(emp);

            //send the JSON to the service and return its result
            string result = webClient.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", putData);

            // As in PostTunnel, the raw response text is wrapped as a JSON string rather than
            // parsed.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Handles deleting a Record
        /// </summary>
        /// <param name="id">The Record to delete</param>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            //Declares the web service client
            var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            
            // The header is sent although the DELETE body below is empty; the id travels only in
            // the query string.
            webClient.Headers["Content-Type"] = "application/json";

            //send the delete request to the service and return its result
            string result = webClient.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Tipo_PacienteController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            // The target Delete's result text is returned as a JSON string; failures from the
            // target surface as a WebException thrown by UploadString.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

    }
}
