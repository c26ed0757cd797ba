/*
 * Exposes authorized HTTP endpoints over the Estatus_Actividades_Evento records held by the
 * injected service. They cover reads by key, plain, filtered and paged lists, insert, full and
 * partial update, delete and new-key generation. Each write action that calls the service records
 * a log entry through the log service, built by BitacoraHelper.GetBitacora from the request, the
 * affected key and the payload serialized with JavaScriptSerializer. The entry is written whether
 * the call succeeds, fails validation or throws a ServiceException, which becomes a 500 response
 * carrying the exception message. The tunnel actions take a user and password, get authentication
 * headers from TokenManager and replay the matching call over HTTP against the configured base URL
 * plus ApiControllerUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Estatus_Actividades_Evento;
using Zalrimex.Services.Estatus_Actividades_Evento;
using oAuth.WebAPI.Consumer;
using System.Net.Http.Headers;
using System.Net;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Controllers;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
	public class Estatus_Actividades_EventoController : BaseApiController
    {
		/// <summary>
		/// Data service that every non-tunnel action reads from or writes to; it is supplied by the
		/// constructor.
		/// </summary>
		private IEstatus_Actividades_EventoService service;
		/// <summary>
		/// Log service that receives one entry per write attempt made by Post, Put, Delete,
		/// Put_Datos_Generales and Estatus_Actividades_EventoGenerateID.
		/// </summary>
		private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Object identifier passed unchanged as the second argument of every
		/// BitacoraHelper.GetBitacora call in this class.
		/// </summary>
		private static int object_id = 44432; 
		/// <summary>
		/// Root URL that the tunnel actions prefix to ApiControllerUrl; it is filled from
		/// configuration in the constructor.
		/// </summary>
		public string baseApi;
		/// <summary>
		/// Static, so every controller instance shares it; each construction writes the same
		/// relative path again before any tunnel action reads it.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
		
		public Estatus_Actividades_EventoController(IEstatus_Actividades_EventoService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
			// Reads the DBBaseURL app setting; if the key is absent the indexer yields null and
			// ToString throws, so the controller cannot be built without it.
			this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Estatus_Actividades_Evento";
		}
	    [System.Web.Http.Authorize]
		public HttpResponseMessage Get(int id)
		{
            var varEstatus_Actividades_Evento = service.GetByKey(id, false);
		    return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
		}
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
		{
			var varEstatus_Actividades_Evento = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
		}
		[System.Web.Http.Authorize]
        [HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// Fetches one page of rows; the where and order strings are handed to the service as
			// given.
			var varBanco = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// The total comes from a separate count that uses the same filter but no paging, so
			// clients can compute the number of pages. For example, 95 matches read with
			// maximumRows 10 gives RowCount 95 and 10 items.
			varBanco.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varBanco, Configuration.Formatters.JsonFormatter);
		} 
		[System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
		{
			var varEstatus_Actividades_Evento = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
		}
		
		[System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
		{
			// Same as GetAll() but passes the caller's filter and sort strings on to the service.
			var varEstatus_Actividades_Evento = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
		}
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Estatus_Actividades_Evento varEstatus_Actividades_Evento)
		{
            // Bad input skips the insert entirely but is still logged, with key 0 and the joined
            // validation messages.
            if (ModelState.IsValid)
            {
				string ret = "-1";
				try
				{
				   // The service's insert result is kept as a string; it is converted back with
				   // Convert.ToInt32 for the log key on the next line, so that result must be
				   // numeric text.
				   ret = Convert.ToString(service.Insert(varEstatus_Actividades_Evento));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), true);
                    serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
                    // No key was produced, so the failed insert is logged against key 0 before
                    // returning 500 with the exception text.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), true);
                    serviceBitacora.Insert(bitacora); 
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list, using ErrorMessage when it is
                // non-empty and otherwise the message of the attached exception.
                var ListErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), false, string.Join(",", ListErrors.ToArray()));
                serviceBitacora.Insert(bitacora); 
                return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrors);
            }
		}
        [System.Web.Http.Authorize]
        [HttpPut]
		public HttpResponseMessage Put(int id, Estatus_Actividades_Evento varEstatus_Actividades_Evento)
		{	
			// The route id must equal the body's Folio. With id 5 and Folio 7 the request falls
			// into the else branch and returns 400, and that list is empty when the model itself
			// has no errors.
			if (ModelState.IsValid && id == varEstatus_Actividades_Evento.Folio)
            {
				string ret = "-1";
				try
				{            
					// The service's update result goes back to the client as a string; the route
					// id, not the result, is used as the log key.
					ret = Convert.ToString(service.Update(varEstatus_Actividades_Evento));  
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), true);
                    serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
			else
			{
				// The joined messages are stored in the log entry and the list itself is returned
				// as the 400 body.
				var ListErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), false, string.Join(",", ListErrors.ToArray()));
                serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrors);
			}
		}

        [System.Web.Http.Authorize]
        [HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string ret = "-1";
			try
			{            
				// The deletion result is returned as a string; only the id is serialized into the
				// log payload, since no entity is loaded.
				ret = Convert.ToString(service.Delete(id));  
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
		}		
        [System.Web.Http.Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Actividades_Evento varEstatus_Actividades_Evento_Datos_Generales)
        {	
			
				string ret = "-1";
				try
				{            
					ret = Convert.ToString(service.Update_Datos_Generales(varEstatus_Actividades_Evento_Datos_Generales));  
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Actividades_Evento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento_Datos_Generales), true);
                    serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Actividades_Evento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Actividades_Evento", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }	
        [System.Web.Http.Authorize]	
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a page starting at row 1 with size 1, filtered on Folio equal to id, and
            // takes its first row. When no row matches, First throws InvalidOperationException.
            var varEstatus_Actividades_Evento = service.ListaSelAll(1, 1, "Estatus_Actividades_Evento.Folio='" + id  + "'","").Estatus_Actividades_Eventos.First();
            // Copies only Folio and Descripcion into a new object, so the response carries those
            // two values and every other property keeps its default.
            Estatus_Actividades_Evento sobEstatus_Actividades_Evento = new Estatus_Actividades_Evento();
            sobEstatus_Actividades_Evento.Folio = varEstatus_Actividades_Evento.Folio;
            sobEstatus_Actividades_Evento.Descripcion = varEstatus_Actividades_Evento.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, sobEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
        }
        /**********************************************************
        <summary>
        Function: HttpResponseMessage Estatus_Actividades_EventoGenerateID()

        Purpose:        Generate a new Folio for a new object

        Inputs:         none
       

        Outputs:        new Folio
        </summary>
        **********************************************************/
        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_Actividades_EventoGenerateID()
        {
            // Inserting an empty entity is how a new Folio is obtained: the service's insert
            // result is returned as the generated key.
            Estatus_Actividades_Evento varEstatus_Actividades_Evento = new Estatus_Actividades_Evento();
            string ret = "-1";
            try
            {
                ret = Convert.ToString(service.Insert(varEstatus_Actividades_Evento));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Actividades_EventoGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed generation is logged against key 0 before the 500 response.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Actividades_EventoGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Actividades_Evento), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);

        } 
        /// <summary>
        /// Tunnel actions carry no Authorize attribute; instead they authenticate to the target API
        /// with headers that TokenManager builds from the supplied user and password.
        /// </summary>
        [HttpGet]
		public HttpResponseMessage GetAllTunnel(string user , string password)
        {
            string uri = baseApi + ApiControllerUrl + "/GetAll";
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Synchronous GET against the GetAll action; the JSON text is deserialized into
            // entities and then serialized again by the JSON formatter.
            string res = webClient.DownloadString(uri);
            List<Estatus_Actividades_Evento> varEstatus_Actividades_Evento = new JavaScriptSerializer().Deserialize<List<Estatus_Actividades_Evento>>(res);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);    
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id is appended to the query string so the target's Get(int id) action receives
            // it.
            string uri = baseApi + ApiControllerUrl + "/Get?id=" + id;
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string res = webClient.DownloadString(uri);
            Estatus_Actividades_Evento varEstatus_Actividades_Evento = new JavaScriptSerializer().Deserialize<Estatus_Actividades_Evento>(res);
            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Actividades_Evento, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Builds the query string, leaving out Where and Order when null or empty and escaping
            // them otherwise. For example, 1, 10, no filter and Order "Folio" give
            // "?startRowIndex=1&maximumRows=10&Order=Folio".
            string uri = "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so the downloaded text decodes non-ASCII characters correctly.
            webClient.Encoding = System.Text.Encoding.UTF8;
            uri = baseApi + ApiControllerUrl + "/ListaSelAll" + uri;
            var res = webClient.DownloadString(uri);
            // The target's response is passed through as raw text/plain without deserializing, so
            // the paged structure and RowCount reach the caller exactly as the target produced
            // them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(res, System.Text.Encoding.UTF8, "text/plain") };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Actividades_Evento emp, string user, string password)
        {
            string uri = baseApi + ApiControllerUrl + "/Post";
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // The entity is sent as a JSON body, matching the Content-Type header set on the line
            // above.
            var s = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the target's response body as text; that text is then
            // serialized by the JSON formatter as a single JSON string value.
            var response = webClient.UploadString(new Uri(uri), "POST", s);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Actividades_Evento emp, string user, string password)
        {
            // Puts the body's Folio in the query string so that the target Put action's id equals
            // varEstatus_Actividades_Evento.Folio and passes its check.
            string uri = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;            
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var s = new JavaScriptSerializer().Serialize(emp);
            var response = webClient.UploadString(new Uri(uri), "PUT", s);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {            
            string uri = baseApi + ApiControllerUrl + "/Delete?id=" + id;
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; the id travels only in the query string built
            // above.
            var response = webClient.UploadString(new Uri(uri), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }  
    }
}
