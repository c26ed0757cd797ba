/*
 * Serves authorized Web API endpoints for Tipo_de_Tarjeta records: each one calls the injected
 * ITipo_de_TarjetaService and returns the result as JSON. Every write endpoint (insert, update,
 * delete, ID generation) also writes an audit entry through the bitacora service. BitacoraHelper
 * builds that entry from this controller's object_id, a stored procedure name, the serialized
 * payload, a success flag and, on failure, the error text. A ServiceException becomes a 500
 * carrying the exception message, and failed model validation becomes a 400 carrying the collected
 * messages. The Tunnel endpoints have no Authorize attribute; they get an authentication header
 * from a supplied user and password, call routes under the DBBaseURL setting plus ApiControllerUrl
 * over HTTP, and relay the reply.
 */
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipo_de_Tarjeta;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_de_Tarjeta;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_de_TarjetaController : BaseApiController
    {
		/// <summary>
		/// Passed as the object identifier to every BitacoraHelper.GetBitacora call here, so all
		/// audit entries from this controller share it.
		/// </summary>
		private static int object_id = 44789;
        private ITipo_de_TarjetaService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
		
		/// <summary>
		/// Static, so it is shared by all instances and set again by each constructor; the Tunnel
		/// methods append it to baseApi to form the remote route.
		/// </summary>
		public static string ApiControllerUrl { get; set; }

        public Tipo_de_TarjetaController(ITipo_de_TarjetaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent the indexer yields null and ToString throws, so the
            // controller cannot be constructed and no endpoint runs.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_de_Tarjeta";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Tipo_de_Tarjeta varTipo_de_Tarjeta = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_de_Tarjeta> lstTipo_de_Tarjeta = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,
            string where = "", string order = "")
        {
            // The page comes from one service call and the total from a second call with the same
            // filter, so RowCount is the number of all matching rows, not the size of this page.
            Tipo_de_TarjetaPagingModel lstTipo_de_Tarjeta = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lstTipo_de_Tarjeta.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lstTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_Tarjeta> lstTipo_de_Tarjeta = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Tipo_de_Tarjeta> lstTipo_de_Tarjeta = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Tarjeta varTipo_de_Tarjeta)
        {

            // On success the new key is returned with 200; a ServiceException gives 500; invalid
            // model state gives 400. An audit entry is written in each of the three cases.
            if (ModelState.IsValid)
            {
                var clave = "-1";
                try
                {
                    // The service's return value is kept as a string for the response and
                    // converted back to int for the audit entry's key.
                    clave = Convert.ToString(service.Insert(varTipo_de_Tarjeta));
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(clave), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), true);
                    // This audit write sits inside the try, so a ServiceException thrown here also
                    // leads to the failure branch, which then writes a second entry.
                    serviceBitacora.Insert(bitacora);
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                }
                catch (ServiceException ex)
                {
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), false, ex.Message);
                    // No key was assigned, so the failed entry records 0 as the record key.
                    serviceBitacora.Insert(bitacora);
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, clave, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Collects one message per model error, using the exception's message when
                // ErrorMessage is empty; two errors give a two-item list, which the audit entry
                // joins with commas.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#

                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Tarjeta varTipo_de_Tarjeta)
        {
            // The route id must equal the body's Clave. With id=5 and Clave=6 the model can be
            // valid, yet the else branch runs and returns 400 with an empty message list.
            if (ModelState.IsValid && id == varTipo_de_Tarjeta.Clave)
            {
                var clave = "-1";

                try
                {
                    // The service result is returned as a string; the route id, not the returned
                    // value, keys the audit entries below.
                    clave = Convert.ToString(service.Update(varTipo_de_Tarjeta));
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), true);
                    serviceBitacora.Insert(bitacora);
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                }
                catch (ServiceException ex)
                {
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    //SPARTAN BITACORA CODE #DO NOT DELETE#
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, clave, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Same message collection as in Post; the failed audit entry records the route id
                // even when it did not match Clave.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var clave = "-1";

            try
            {
                // Deletion takes no body and no ModelState check; only the id is serialized as the
                // audit payload.
                clave = Convert.ToString(service.Delete(id));
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#
            }
            catch (ServiceException ex)
            {
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, clave, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this runs with no ModelState check and no id comparison; the body's Clave
        /// alone identifies the record and keys the audit entries, which use the same procedure
        /// name as the full update.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Tarjeta varTipo_de_Tarjeta_Datos_Generales)
        {
            var clave = "-1";

            try
            {
                // Update_Datos_Generales receives the whole object, and its result becomes the
                // response body.
                clave = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Tarjeta_Datos_Generales));
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_de_Tarjeta_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#
            }
            catch (ServiceException ex)
            {
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varTipo_de_Tarjeta_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Tarjeta", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                //SPARTAN BITACORA CODE #DO NOT DELETE#
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, clave, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads through the paging query with startRowIndex 1, maximumRows 1 and a filter on
            // the key. First throws InvalidOperationException when no row matches, and nothing
            // here catches it.
            Tipo_de_Tarjeta tipo_de_Tarjetas = service.ListaSelAll(1, 1, "Tipo_de_Tarjeta.Clave='" + id.ToString() + "'", "").Tipo_de_Tarjetas.First<Tipo_de_Tarjeta>();
            // A fresh object receives only Clave and Descripcion, so every other property in the
            // response keeps its default value.
            Tipo_de_Tarjeta varTipo_de_Tarjeta = new Tipo_de_Tarjeta();

            varTipo_de_Tarjeta.Clave = tipo_de_Tarjetas.Clave;
                        varTipo_de_Tarjeta.Descripcion = tipo_de_Tarjetas.Descripcion;


            return Request.CreateResponse(HttpStatusCode.OK, varTipo_de_Tarjeta, Configuration.Formatters.JsonFormatter);
                    }
	    
	    [Authorize,HttpGet]
		public HttpResponseMessage Tipo_de_TarjetaGenerateID() {
				Tipo_de_Tarjeta varTipo_de_Tarjeta = new Tipo_de_Tarjeta();

			var varID = "-1";
			try {
				
				varID = Convert.ToString(service.Insert(varTipo_de_Tarjeta));
								//SPARTAN BITACORA CODE #DO NOT DELETE#
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varID), BitacoraHelper.TypeSql.INSERT,  "sp_Tipo_de_TarjetaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), true);
				serviceBitacora.Insert(bitacora);
				//SPARTAN BITACORA CODE #DO NOT DELETE#
			} 
			
			catch (ServiceException ex) { 
				//SPARTAN BITACORA CODE #DO NOT DELETE#
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,  "sp_Tipo_de_TarjetaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Tarjeta), false, ex.Message);
				// With no key assigned, the failed entry records 0 as the record key.
				serviceBitacora.Insert(bitacora);
				//SPARTAN BITACORA CODE #DO NOT DELETE#
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); }
			
			return Request.CreateResponse(HttpStatusCode.OK, varID, Configuration.Formatters.JsonFormatter); }

    
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password) {
            // A new WebClient per call carries the header built by TokenManager from the supplied
            // credentials; a non-success reply from the remote route makes DownloadString throw a
            // WebException that is not caught here.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is parsed into a list and then serialized again by the JSON
            // formatter, not passed through as raw text.
            var jsonObject = new JavaScriptSerializer().Deserialize<List<Tipo_de_Tarjeta>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, jsonObject, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string of the remote Get route, and the reply is parsed
            // as a single object.
            var result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var jsonObject = new JavaScriptSerializer().Deserialize<Tipo_de_Tarjeta>(result);
            return Request.CreateResponse(HttpStatusCode.OK, jsonObject, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows,
            string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            // Only this tunnel sets UTF-8 on the client, so the downloaded text is decoded as
            // UTF-8 before it is relayed.
            wc.Encoding = Encoding.UTF8;
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Where and Order are added only when non-empty, each escaped with
            // Uri.EscapeDataString, so a filter containing spaces, quotes or ampersands reaches
            // the remote route as one parameter value.
            var result = wc.DownloadString(baseApi + ApiControllerUrl +
                "/ListaSelAll?" +
                "startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) +
                (string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order))));

            // The remote reply is returned unchanged as text/plain, so the caller receives the
            // remote JSON text as is.
            HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.OK);
            resp.Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain");

            return resp;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Tarjeta emp, string user, string password) {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Declares the body as JSON so the remote Post can bind the serialized object.
            wc.Headers["Content-Type"] = "application/json";
            var resultJson = new JavaScriptSerializer().Serialize(emp);
            // The reply body is wrapped again as a JSON string, so a remote reply of "12" with
            // quotes reaches the caller as a quoted string that contains those quotes.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", resultJson);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Tarjeta emp, string user, string password) {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var resultJson = new JavaScriptSerializer().Serialize(emp);
            // The query Id comes from emp.Clave, so the remote Put's check that id equals Clave
            // holds for any object sent through here.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", resultJson);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // UploadString is used only to send a DELETE verb, with an empty body; the remote
            // reply text is wrapped as a JSON string like the other upload tunnels.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
