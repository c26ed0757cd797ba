/*
 * Exposes authenticated HTTP actions that read, page, insert, update and delete
 * Estatus_Ingredientes records through the injected service, and records each write attempt
 * through serviceBitacora. Write actions build the record with BitacoraHelper.GetBitacora: the
 * success path passes true, and the failure path passes false plus the error text. The Tunnel
 * region does not touch the service. Its actions call this same controller's routes on the host in
 * the DBBaseURL setting, using a header built from the supplied user and password, and relay what
 * comes back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebApi.Controllers;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Estatus_Ingredientes;
using Zalrimex.Services.Estatus_Ingredientes;
using System.Text;
using System.Net.Http.Formatting;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;

using System.Net.Mail;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_IngredientesController : BaseApiController
    {      
        /// <summary>
        /// Performs every data operation that does not go through the Tunnel region.
        /// </summary>
        private IEstatus_IngredientesService service;
        /// <summary>
        /// Receives the record built by BitacoraHelper.GetBitacora after each insert, update or
        /// delete attempt, whether it succeeded or not.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every Tunnel URL. Routes are appended with no separator added, so the
        /// configured value must end with one.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every instance shares it; each constructor call sets it again to the same
        /// route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the second argument of every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44791;

        ///Constructor
        //--------------------------------------------------------------
        public Estatus_IngredientesController(IEstatus_IngredientesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            #region Tunnel
            // If the DBBaseURL key is absent, the indexer returns null and ToString throws, so the
            // controller cannot be constructed.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Ingredientes";
            #endregion
        }
    
        //--------------------------------------------------------------
        [AuthorizeAttribute]
        ///GET api/Estatus_Ingredientes/Get/5        
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through to the service unchanged, the same as in SelAll and
            // SelAllComplete.
            var result = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        ///GET api/Estatus_Ingredientes/GetAll        
        public HttpResponseMessage GetAll()
        {
            var result = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows using the caller's filter and sort. An empty where or order
            // is passed on as an empty string.
            var result = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Runs a separate count with the same filter, so RowCount reports the total of
            // matching rows rather than the size of this page.
            result.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [AuthorizeAttribute]
        ///GET api/Estatus_Ingredientes/GetAllComplete        
        public HttpResponseMessage GetAllComplete()
        {
            var result = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        ///GET api/Estatus_Ingredientes/GetAll        
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards the filter and sort strings to the service as
            // given.
            var result = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        ///POST api/Estatus_Ingredientes/Post
        public HttpResponseMessage Post(Estatus_Ingredientes varEstatus_Ingredientes)
        {
            // Model binding and data annotation errors are checked before the service is called,
            // so invalid bodies never reach Insert.
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws; after a successful insert it holds the service
                // result as text.
                string Id = "-1";

                try
                {
                    // The insert result is turned into a string and then parsed back with ToInt32
                    // for the record. A result that is not an integer makes ToInt32 throw, and
                    // that exception is not a ServiceException.
                    Id = Convert.ToString(service.Insert(varEstatus_Ingredientes));
                    //Bitacora
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // The record uses key 0 because no key exists for a failed insert.
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every ModelState error into one message list. It takes ErrorMessage
                // when that is non-empty, otherwise the message of the attached exception.
                var validaciones = (from m in ModelState
                                    from err in m.Value.Errors
                                    select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), false, string.Join(",", validaciones.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, validaciones);
            }
        }

        [AuthorizeAttribute]

        [HttpPut]
        ///PUT api/Estatus_Ingredientes/Put/5        
        public HttpResponseMessage Put(int id, Estatus_Ingredientes varEstatus_Ingredientes)
        {
            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // the else branch runs, the message list is empty, and the caller gets 400 with an
            // empty list.
            if (ModelState.IsValid && id == varEstatus_Ingredientes.Clave)
            {
                string rows_affected = "-1";

                try
                {
                    // Returns the service's Update result as text; "-1" is what is left if it
                    // throws.
                    rows_affected = Convert.ToString(service.Update(varEstatus_Ingredientes));
                    //Bitacora
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    //Bitacora
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rows_affected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var validaciones = (from m in ModelState
                                    from err in m.Value.Errors
                                    select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes), false, string.Join(",", validaciones.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, validaciones);
            }
        }

        [HttpDelete]
        [AuthorizeAttribute]
        public HttpResponseMessage Delete(int id)
        {
            string rows_affected = "-1";

            try
            {
                // Returns the service's Delete result as text, sent back with 200.
                rows_affected = Convert.ToString(service.Delete(id));
                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Ingredientes", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Ingredientes", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rows_affected, Configuration.Formatters.JsonFormatter);
        }
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Ingredientes varEstatus_Ingredientes_Datos_Generales)
        {
            // Unlike Put, this action does no ModelState check and takes no route id; the body's
            // Clave alone identifies the row.
            string rows_affected = "-1";

            try
            {
                // Calls the service's Update_Datos_Generales instead of Update. Its record uses
                // the same procedure name as Put.
                rows_affected = Convert.ToString(service.Update_Datos_Generales(varEstatus_Ingredientes_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varEstatus_Ingredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varEstatus_Ingredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Ingredientes", new JavaScriptSerializer().Serialize(varEstatus_Ingredientes_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rows_affected, Configuration.Formatters.JsonFormatter);
        }       
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches a one-row page filtered on the key and takes the first row. If no row
            // matches, First throws InvalidOperationException, so the response is not a 404.
            var result = this.service.ListaSelAll(1, 1, "Estatus_Ingredientes.Clave='" + id.ToString() + "'", "").Estatus_Ingredientess.First();
            // Copies only Clave and Descripcion into a fresh object, so every other property is
            // returned at its default value.
            Estatus_Ingredientes Estatus_IngredientesView = new Estatus_Ingredientes();
            Estatus_IngredientesView.Clave = result.Clave;
            Estatus_IngredientesView.Descripcion = result.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_IngredientesView, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage Estatus_IngredientesGenerateID()
        {
            // Inserts an entity with all default values so the service can hand back a new key
            // before any real data exists.
            Estatus_Ingredientes Estatus_IngredientesObj = new Estatus_Ingredientes();
            string rows_affected = "-1";
            try
            {
                // The insert result becomes the response body and, parsed with ToInt32, the key
                // used in the record.
                rows_affected = Convert.ToString(service.Insert(Estatus_IngredientesObj));
                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(rows_affected), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_IngredientesGenerateID", new JavaScriptSerializer().Serialize(Estatus_IngredientesObj), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_IngredientesGenerateID", new JavaScriptSerializer().Serialize(Estatus_IngredientesObj), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rows_affected, Configuration.Formatters.JsonFormatter);
        }

        #region Codigo Tunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            #region ConfGral
            // Each Tunnel action creates its own WebClient and does not reuse it across calls.
            WebClient wClient = new WebClient();
            //Headers
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);//<-- Insertar el Header aquí
            #endregion

            // DownloadString throws WebException on a non-success status. Nothing catches it here,
            // so the failure propagates out of this action.
            string response = wClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            //Deserializa(a)
            var result = new JavaScriptSerializer().Deserialize<List<Estatus_Ingredientes>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            #region ConfGral
            WebClient wClient = new WebClient();
            //Headers
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);//<-- Insertar el Header aquí
            #endregion

            // Targets the remote Get route with the id as a query parameter.
            string response = wClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            //Deserializa(a)
            var result = new JavaScriptSerializer().Deserialize<Estatus_Ingredientes>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            #region ConfGral
            WebClient wClient = new WebClient();
            //Header
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Sets UTF-8 so the text read from the remote response is decoded as UTF-8.
            wClient.Encoding = Encoding.UTF8;
            #endregion

            // Adds Where and Order only when they are non-empty, escaped with EscapeDataString.
            // Example: startRowIndex 1, maximumRows 10, empty Where and Order "Clave" produce
            // "/ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave".
            string result = wClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            //Normal
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Ingredientes emp, string user, string password)
        {
            #region ConfGral
            WebClient wClient = new WebClient();
            //Header
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The remote Post action binds its body as JSON, so the content type must be set
            // before UploadString.
            wClient.Headers["Content-Type"] = "application/json";
            #endregion

            // Serializes with JavaScriptSerializer, the same serializer the remote side's
            // responses are read with elsewhere in this region.
            var data = new JavaScriptSerializer().Serialize(emp);
            string result = wClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            //Normal
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Ingredientes emp, string user, string password)
        {
            #region ConfGral
            WebClient wClient = new WebClient();
            //Header
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wClient.Headers["Content-Type"] = "application/json";
            #endregion

            var data = new JavaScriptSerializer().Serialize(emp);
            // The route Id comes from emp.Clave, which satisfies the remote Put's check that the
            // route id equals the body's Clave.
            string result = wClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
            //Normal
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            #region ConfGral
            WebClient wClient = new WebClient();
            //Header
            wClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wClient.Headers["Content-Type"] = "application/json";
            #endregion

            // Sends DELETE with an empty body; the id travels only in the query string.
            string result = wClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            //Normal
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion Codigo Tunnel
    }
}
