/*
 * Exposes the Estatus_Facturas records over HTTP: read, paged list, insert, update and delete
 * actions delegate to IEstatus_FacturasService and return JSON. Every write action also builds an
 * audit record with BitacoraHelper.GetBitacora and stores it through ISpartan_Bitacora_SQLService,
 * for both success and failure. The Tunnel actions re-issue a request with WebClient to the
 * address formed from the DBBaseURL setting plus ApiControllerUrl, sending an authentication
 * header built from the caller's user and password. They then relay the response. Both URL parts
 * are set in the constructor, so any instance can build the tunnel addresses.
 */
using Zalrimex.Core.Classes.Estatus_Facturas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_Facturas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_FacturasController : BaseApiController
    {
        /*
		 Observaciones: Servicio Rest de la tabla Estatus_Facturas.			
		*/
        private static int object_id = 44448;
        /// <summary>
        /// Data service for the Estatus_Facturas table; all read and write actions go through it.
        /// </summary>
        private IEstatus_FacturasService service;
        /// <summary>
        /// Audit service; each write action inserts one audit record after the data call, or in its
        /// failure branch.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by every controller instance and by all requests; it is
        /// reassigned on each construction.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Estatus_FacturasController(IEstatus_FacturasService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Read once per instance; a missing DBBaseURL key makes ToString throw a
            // NullReferenceException, so the controller cannot be built. The value is joined
            // directly to ApiControllerUrl, so it must end with a slash for the tunnel URLs to be
            // well formed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            // Relative route with no leading slash; the tunnel actions append action names such as
            // "/GetAll" to it.
            ApiControllerUrl = "api/Estatus_Facturas";
        }

        #region Implements
        /// <summary>
        /// Method for for the select unique
        /// </summary>
        /// <param name="id">Id filter</param>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Este es el dato que retornaremos
            Estatus_Facturas varEstatus_Facturas = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Facturas, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Este es el dato que retornaremos
            IList<Estatus_Facturas> Estatus_Facturasdataset = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Estatus_Facturasdataset, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // Obtenemos una lista del servicio
            Estatus_FacturasPagingModel varEstatus_FacturasList = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            // The count uses the same filter but no paging, so RowCount is the total number of
            // matching rows. With 95 matches, startRowIndex 1 and maximumRows 10, the page holds
            // at most 10 items while RowCount is 95.
            varEstatus_FacturasList.RowCount = service.ListaSelAllCount(@where);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_FacturasList, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Este es el dato que retornaremos
            IList<Estatus_Facturas> Estatus_Facturasdataset = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Estatus_Facturasdataset, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // Este es el dato que retornaremos
            IList<Estatus_Facturas> Estatus_Facturasdataset = this.service.SelAll(false, where, order);
            // Only a null result gives 404; an empty list is still returned as 200 with an empty
            // JSON array.
            if (Estatus_Facturasdataset != null)
            {
                return this.Request.CreateResponse(HttpStatusCode.OK, Estatus_Facturasdataset, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                return this.Request.CreateResponse(HttpStatusCode.NotFound);
            }
        }

        [Authorize]
        public HttpResponseMessage Post(Estatus_Facturas varEstatus_Facturas)
        {
            // When binding fails, the else branch logs the rejected body and returns 400 without
            // calling the service.
            if (this.ModelState.IsValid)
            {
                string iClave = "-1";
                try
                {
                    // Insert returns the new key; it is kept as a string for the response body and
                    // parsed back to int for the audit record.
                    iClave = Convert.ToString(service.Insert(varEstatus_Facturas));
                    // The success audit write sits inside the try block, so a ServiceException
                    // raised while storing it is handled by the catch. That catch logs a failed
                    // insert and returns 500.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(iClave), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // The key is unknown on failure, so 0 is logged as the record id. The
                    // exception message is sent to the client but is not passed to GetBitacora
                    // here.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), false);
                    serviceBitacora.Insert(bitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, iClave, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into a list of messages. An entry with an empty
                // ErrorMessage falls back to its Exception's message.
                var errors = ModelState.Where(m => m.Value.Errors.Any()).SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Estatus_Facturas varEstatus_Facturas)
        {
            // The route id must equal the Clave in the body. A valid model whose Clave differs,
            // for example id 5 with Clave 7, takes the else branch and returns 400 with an empty
            // error list, because ModelState holds no errors.
            if (this.ModelState.IsValid && id == varEstatus_Facturas.Clave)
            {
                string iClave = "-1";
                try
                {
                    // The response body is whatever Update returns, converted to a string. The
                    // audit record uses the route id rather than this value.
                    iClave = Convert.ToString(service.Update(varEstatus_Facturas));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), false, e.Message);
                    serviceBitacora.Insert(bitacora);
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, iClave, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post; the joined messages are also stored in the
                // failed audit record.
                var errors = ModelState.Where(m => m.Value.Errors.Any()).SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string iClave = "-1";
            try
            {
                // No existence check is made here; whatever Delete returns becomes the response
                // body. Only a ServiceException is turned into a 500 response.
                iClave = Convert.ToString(service.Delete(id));
                // The id alone is serialized as the audit payload, so the record holds a bare JSON
                // number, not an entity.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Facturas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Facturas", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, iClave, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Facturas varEstatus_Facturas_Datos_Generales)
        {
            string iClave = "-1";
            try
            {
                // Unlike Put, there is no ModelState or id check. The row to update and the
                // audited id both come from Clave in the body.
                iClave = Convert.ToString(service.Update_Datos_Generales(varEstatus_Facturas_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Facturas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Facturas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Facturas", new JavaScriptSerializer().Serialize(varEstatus_Facturas_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, iClave, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests the first page of size 1 filtered on the given key. If no row matches,
            // First() throws an InvalidOperationException and the request fails instead of
            // returning 404.
            Estatus_Facturas objModel = service.ListaSelAll(1, 1, @"Estatus_Facturas.Clave='" + id + @"'").Estatus_Facturass.First();
            Estatus_Facturas varEstatus_Facturas = new Estatus_Facturas();
            // Only Clave and Descripcion are copied into a fresh object, so every other property
            // in the response keeps its default value.
            varEstatus_Facturas.Clave = objModel.Clave;
            varEstatus_Facturas.Descripcion = objModel.Descripcion;

            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Facturas, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage Estatus_FacturasGenerateID()
        {
            Estatus_Facturas varEstatus_Facturas = new Estatus_Facturas();
            string iClave = "-1";
            try
            {
                // Inserts a default-constructed entity so the service issues a new key, which is
                // returned to the caller as a string.
                iClave = Convert.ToString(service.Insert(varEstatus_Facturas));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(iClave), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_FacturasGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Facturas), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_FacturasGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Facturas), true);
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, iClave, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunnel
        // Tunel a la web api 
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The header comes from TokenManager using the caller's credentials, so the forwarded
            // call is authorized as that user. A failed download throws WebException out of the
            // action.
            WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            // The JSON is deserialized into typed objects and serialized again by the JSON
            // formatter before it is returned.
            string serializeModel = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Estatus_Facturas> objModel = new JavaScriptSerializer().Deserialize<List<Estatus_Facturas>>(serializeModel);

            return this.Request.CreateResponse(HttpStatusCode.OK, objModel, this.Configuration.Formatters.JsonFormatter);

        }

        // Tunel a la web api                 
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };

            // The id is appended unescaped; it is an int, so the query string is always well
            // formed.
            string serializeModel = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Estatus_Facturas objModel = new JavaScriptSerializer().Deserialize<Estatus_Facturas>(serializeModel);

            return this.Request.CreateResponse(HttpStatusCode.OK, objModel, this.Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel
        (
            int startRowIndex,
            int maximumRows,
            string Where,
            string Order,
            string user,
            string password
        )
        {

            WebClient client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            // Where and Order are added only when non-empty and are percent-escaped with
            // Uri.EscapeDataString, so spaces and quotes in a filter survive the query string.
            // Encoding is set to UTF8 so accented text decodes correctly.
            string strAccesoSerializadoJSON = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote JSON is passed through as plain text without deserialization. The client
            // receives the paging model exactly as the remote ListaSelAll produced it.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(strAccesoSerializadoJSON, Encoding.UTF8, "text/plain") };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Facturas emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced, because the assignment on the line above swaps the
            // whole header collection and would drop an earlier value.
            client.Headers["Content-Type"] = "application/json";

            string serializeModel = new JavaScriptSerializer().Serialize(emp);

            // UploadString returns the remote body, which for Post is the new key as JSON. The
            // JSON formatter serializes that text again, so the client receives it as a JSON
            // string value.
            string serialized = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializeModel);

            return this.Request.CreateResponse(HttpStatusCode.OK, serialized, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Facturas emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            string serializeModel = new JavaScriptSerializer().Serialize(emp);

            // The id in the query is taken from emp.Clave, so the remote Put's check that the id
            // equals Clave passes for any body sent through here.
            string serialized = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializeModel);

            return this.Request.CreateResponse(HttpStatusCode.OK, serialized, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString is used with the DELETE verb and an empty body because the id travels
            // in the query string; the remote response text is relayed as a JSON string.
            string serialized = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", string.Empty);
            return this.Request.CreateResponse(HttpStatusCode.OK, serialized, this.Configuration.Formatters.JsonFormatter);

        }

        #endregion
    }
}
