/*
 * Serves one record type over HTTP through an injected service, and writes an audit entry through
 * a second service for every insert, update or delete, whether it succeeds or fails. Read actions
 * send the service result as JSON with status 200. Write actions send the service result as text,
 * or 500 with the message when a ServiceException is caught, or 400 with the model errors. The
 * Tunnel actions call this same controller again through the configured base URL, using headers
 * that TokenManager builds from the caller's user and password, and pass the remote reply back.
 */
using System;
using Zalrimex.Core.Classes.Nivel_de_Intensidad;
using Zalrimex.Services.Nivel_de_Intensidad;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Configuration;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using System.Net;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Net.Http;
using System.Linq;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using System.Collections.Generic;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Each instance holds its own two services, but ApiControllerUrl is static and is set again by
	/// every constructor call.
	/// </summary>
	public class Nivel_de_IntensidadController : BaseApiController
	{
		INivel_de_IntensidadService service;
		ISpartan_Bitacora_SQLService serviceBitacora;
		public string baseApi;
		public static string ApiControllerUrl {get;set;}

		/// <summary>
		/// Passed as the object identifier to every audit entry built in this controller.
		/// </summary>
		private static int object_id=44574;

		public Nivel_de_IntensidadController(INivel_de_IntensidadService service,ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
			// The indexer gives null for a missing key, so ToString throws and the controller
			// cannot be built; the value must end with a separator, because ApiControllerUrl is
			// appended with nothing between them.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Nivel_de_Intensidad";
		}


        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result goes out with status 200 whatever the service returns; the false flag is
            // passed through unchanged.
            Nivel_de_Intensidad nivel_de_intensidad = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidad, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // This parameterless overload and the (where, order) overload below are told apart by
            // which query parameters the request supplies.
            var nivel_de_intensidad = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidad, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches the page and the total count as two separate calls with the same where
            // filter, and writes the count into RowCount so the client can work out the number of
            // pages.
            Nivel_de_IntensidadPagingModel nivel_de_intensidadPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            nivel_de_intensidadPagingModel.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidadPagingModel, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var nivel_de_intensidad = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidad, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var nivel_de_intensidad = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidad, Configuration.Formatters.JsonFormatter);
        }


		[Authorize]
        public HttpResponseMessage Post(Nivel_de_Intensidad varNivel_de_Intensidad)
        {
			if (ModelState.IsValid)
            {                
				// Keeps "-1" unless the insert returns, and is sent back only on success.
				string keyRecord = "-1";

				try
                {
					// The key returned by the service is turned into text for the response and
					// back into an int for the audit, so it must be numeric; a FormatException
					// there is not a ServiceException and is not caught here.
					keyRecord = Convert.ToString(service.Insert(varNivel_de_Intensidad));
					var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(keyRecord), BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), true);
				    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, keyRecord, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    // No record key exists after a failed insert, so the audit entry uses 0.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), false, ex.Message);
				    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }				
			}
			else
            {
				// Binding errors can carry an exception with no text, so in that case the
				// exception message is used; two errors "a" and "b" are logged as "a,b" and
				// returned as a two-item list.
				var errorStrings = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), false, String.Join(",", errorStrings.ToArray()));
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorStrings);			
			}
        }


        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Nivel_de_Intensidad varNivel_de_Intensidad)
        {
            // The route id must equal Folio in the body; with a valid model and id 5 against Folio
            // 6, the else branch returns 400 with an empty list and logs an empty message.
            if (ModelState.IsValid && id == varNivel_de_Intensidad.Folio)
            {
                string keyRecord = "-1";

                try
                {
					// The audit entry below is keyed by the route id, not by the value the update
					// returns.
					keyRecord = Convert.ToString(service.Update(varNivel_de_Intensidad));
					var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), true);
				    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, keyRecord, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), false, ex.Message);
				    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }				
            }
            else
            {
				var errorStrings = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad), false, String.Join(",", errorStrings.ToArray()));
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorStrings);	
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string keyRecord = "-1";

            try
            {
                keyRecord = Convert.ToString(service.Delete(id));
                // Only the serialized id is recorded as the audit payload, because no body is
                // received.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_Intensidad", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, keyRecord, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_Intensidad", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }				
        }


        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Nivel_de_Intensidad varNivel_de_Intensidad_Datos_Generales)
        {
            // Unlike Put, this skips the model state check and takes no route id, so the audit key
            // comes from Folio in the body.
            string keyRecord = "-1";

            try
            {
                keyRecord = Convert.ToString(service.Update_Datos_Generales(varNivel_de_Intensidad_Datos_Generales));
				// The audit entry names the same procedure as Put, although a different service
				// method runs.
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varNivel_de_Intensidad_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad_Datos_Generales), true);
				    serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, keyRecord, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
			    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varNivel_de_Intensidad_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Intensidad", new JavaScriptSerializer().Serialize(varNivel_de_Intensidad_Datos_Generales), false, ex.Message);
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }				
        }


        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for one row at index 1, filtered on Folio; if no row matches, First throws
            // InvalidOperationException, so a missing id does not produce a 200.
            var nivel_de_intensidadPagingModel = this.service.ListaSelAll(1, 1, "Nivel_de_Intensidad.Folio='" + id.ToString() + "'", "");
            Nivel_de_Intensidad nivel_de_intensidad = nivel_de_intensidadPagingModel.Nivel_de_Intensidads.First();
            // Only Folio and Intensidad are copied, so the other fields of the response keep their
            // defaults.
            Nivel_de_Intensidad nivel_de_intensidadDatosGenerales = new Nivel_de_Intensidad();
            nivel_de_intensidadDatosGenerales.Folio = nivel_de_intensidad.Folio;
			nivel_de_intensidadDatosGenerales.Intensidad = nivel_de_intensidad.Intensidad;
			return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidadDatosGenerales, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage Nivel_de_IntensidadGenerateID()
        {
			// Inserts an empty record just to get a new key, so each call to this GET adds a row
			// and an audit entry.
			Nivel_de_Intensidad nivel_de_intensidad = new Nivel_de_Intensidad();
            string keyRecord = "-1";

            try
            {
                keyRecord = Convert.ToString(service.Insert(nivel_de_intensidad));
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(keyRecord), BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_IntensidadGenerateID", new JavaScriptSerializer().Serialize(nivel_de_intensidad), true);
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, keyRecord, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_IntensidadGenerateID", new JavaScriptSerializer().Serialize(nivel_de_intensidad), false, ex.Message);
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
		}


        /// <summary>
        /// None of the Tunnel actions carry [Authorize]; they authenticate onward with the supplied
        /// credentials, and DownloadString or UploadString throws WebException on a non-success
        /// status, which is not caught here.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var response = request.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The reply is deserialized into the record type and serialized again by the JSON
            // formatter, so only properties known to that type reach the client.
            List<Nivel_de_Intensidad> lstNivel_de_Intensidad = new 
                JavaScriptSerializer().Deserialize<List<Nivel_de_Intensidad>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, lstNivel_de_Intensidad, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var response = request.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Nivel_de_Intensidad nivel_de_intensidad = new JavaScriptSerializer().Deserialize<Nivel_de_Intensidad>(response);
            return Request.CreateResponse(HttpStatusCode.OK, nivel_de_intensidad, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8; the others keep WebClient's default encoding.
            request.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and left out when empty; for example, rows 1 and 10 with
            // no filter request "/ListaSelAll?startRowIndex=1&maximumRows=10".
            var response = request.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                                                          "&maximumRows=" + maximumRows.ToString() +
                                                          (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                                          (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage responseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote JSON text is passed through unparsed, labelled text/plain, so the
            // RowCount set by the remote call arrives unchanged.
            responseMessage.Content = new StringContent(response, Encoding.UTF8, "text/plain");
            return responseMessage;
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Nivel_de_Intensidad emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced above, since that assignment swaps out the whole
            // collection.
            request.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var serializedObj = serializer.Serialize(emp);
            var response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedObj);
	        // The remote reply is already JSON text, such as "12" in quotes, and is wrapped again
	        // as a JSON string, so clients must decode it twice.
	        return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Nivel_de_Intensidad emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var serializedObj = serializer.Serialize(emp);
            // The route id is taken from the body's Folio, so the remote Put's check that id
            // equals Folio can pass.
            var response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", serializedObj);
	        return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            // WebClient is made to send a DELETE by passing that verb with an empty body.
            var response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
	        return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
	}
}
