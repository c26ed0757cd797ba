/*
 * Exposes HTTP endpoints to read, page, create, update and delete Tiempo_Padecimiento records.
 * Each action hands the work to an injected service, and each write also sends an audit entry
 * through a second service. Reads return the service result as JSON with status 200. Writes return
 * the service result as a string, a 500 with the message when a ServiceException is caught, or a
 * 400 with the collected validation errors. The Tunnel actions turn a supplied user and password
 * into auth headers and call this controller's own routes through WebClient at the base URL from
 * the DBBaseURL app setting, then relay the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Web.Http;
using Zalrimex.Core.Classes.Tiempo_Padecimiento;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tiempo_Padecimiento;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
namespace Zalrimex.WebApi.Controllers
{
	
    public class Tiempo_PadecimientoController : BaseApiController
    {
		/// <summary>
		/// Shared by every instance and passed as the object id in each audit entry this controller
		/// builds.
		/// </summary>
		static Int32 object_id = 44314; 
		
		
        private ITiempo_PadecimientoService service;

		private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so one value is shared by all instances; every constructor call sets it again.
        /// Tunnel URLs are plain concatenations of baseApi and this path, so baseApi has to end
        /// with a separator.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;

		public Tiempo_PadecimientoController(
                            ITiempo_PadecimientoService service								, ISpartan_Bitacora_SQLService bitacoraService								)
        {
            this.service = service;
			serviceBitacora = bitacoraService;
			// The AppSettings indexer returns null for a missing key, so without DBBaseURL the
			// ToString call throws and the controller cannot be constructed.
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Tiempo_Padecimiento";
        }

        // GET api/Tiempo_Padecimiento/5
        [Authorize]
		public HttpResponseMessage Get(int id)
        {
            // No not-found check is made: whatever GetByKey returns is serialized with status 200.
            var varTiempo_Padecimiento = service.GetByKey(id, false);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                varTiempo_Padecimiento,
                Configuration.Formatters.JsonFormatter);
        }

	    [Authorize]
		public HttpResponseMessage GetAll()
		{
			var record = service.SelAll(false);
			return Request.CreateResponse(
				HttpStatusCode.OK,
				record,
				Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var record = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count call with the same filter, so it reflects all
            // matching rows rather than the size of the returned page.
            record.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                record,
                Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
		public HttpResponseMessage GetAllComplete()
		{
			var record = service.SelAllComplete(false);
			return Request.CreateResponse(
				HttpStatusCode.OK,
				record,
				Configuration.Formatters.JsonFormatter);
		}

	 [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varTiempo_Padecimiento = service.SelAll(false, where, order);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                varTiempo_Padecimiento,
                Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Post(Tiempo_Padecimiento varTiempo_Padecimiento)
        {
            if(ModelState.IsValid)
            {
                // Placeholder that the insert result overwrites before the success response; the
                // catch returns early instead.
                string resultado = "-1";
                try
                {
                    // The audit step below parses this string with Convert.ToInt32, so the service
                    // result is expected to be numeric text. The catch only handles
                    // ServiceException, so any other exception propagates out of the action.
                    resultado = Convert.ToString(service.Insert(varTiempo_Padecimiento));  
					
					//Bitácora Insert
					var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, System.Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_InsTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), true);
					// The audit write sits inside the try, so a ServiceException thrown by it is
					// caught too and produces a second audit attempt followed by a 500.
					serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException serviceException)
                {
					//Bitácora Insert serviceException
					var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), true);
					serviceBitacora.Insert(bitacora);
					// Unlike the success path, no formatter is passed, so the message body goes
					// through normal content negotiation.
					return Request.CreateResponse(
						HttpStatusCode.InternalServerError,
						serviceException.Message);
                }
                return Request.CreateResponse(
                    HttpStatusCode.OK,
                    resultado,
                    Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens errors from every ModelState key into one list. When ErrorMessage is
                // empty, the exception text is used instead. This is typical of binding failures,
                // such as non-numeric text for an int property.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage!=string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();

				//Bitácora Insert ModelState 
				var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), false, string.Join(",", errors.ToArray()));
				// Validation failures are logged with key 0, the false flag and the errors joined
				// by commas. For example, errors "A" and "B" become "A,B".
				serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(
                    HttpStatusCode.BadRequest,
                    errors);
            }
        }
	 [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tiempo_Padecimiento varTiempo_Padecimiento)
        {
            // The route id must equal the body's Clave. With a valid model and id 5 but Clave 6,
            // control reaches the else branch, the error list is empty, and the client gets 400
            // with [] while the audit message is "".
            if (ModelState.IsValid && id == varTiempo_Padecimiento.Clave)
            {
                string resultado = "-1";
                try
                {
                    // Returns the service's update result as text; the audit entry uses the route
                    // id as its key, not a parsed result.
                    resultado = Convert.ToString(service.Update(varTiempo_Padecimiento));
					
					//Bitácora Update
					var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), true);
					serviceBitacora.Insert(bitacora);
					
                }
                catch (ServiceException serviceException)
                {
										
						//Bitácora Update serviceException
						var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), false, serviceException.Message);
						// Failures in this path are logged with the false flag and the exception
						// message.
						serviceBitacora.Insert(bitacora);
						
                    return Request.CreateResponse(
                        HttpStatusCode.InternalServerError,
                        serviceException.Message);
                }
                return Request.CreateResponse(
                    HttpStatusCode.OK,
                    resultado,
                    Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage!=string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();
				
				//Bitácora Update ModelState
				var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento), false, string.Join(",", errors.ToArray()));
				serviceBitacora.Insert(bitacora);
				
                return Request.CreateResponse(
                    HttpStatusCode.BadRequest,
                    errors);
            }
        }

	 [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string resultado = "-1";
            try
            {
                // Delete takes only the key. The audit payload below is the serialized id itself,
                // a bare number rather than a record.
                resultado = Convert.ToString(service.Delete(id));

                //Bitácora Update
                var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTiempo_Padecimiento", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException serviceException)
            {

                    //Bitácora Update serviceException
                    var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTiempo_Padecimiento", new JavaScriptSerializer().Serialize(id), false, serviceException.Message);
                    serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(
                    HttpStatusCode.InternalServerError,
                    serviceException.Message);
            }
            return Request.CreateResponse(
                HttpStatusCode.OK,
                resultado,
                Configuration.Formatters.JsonFormatter);
        }
		
     [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tiempo_Padecimiento varTiempo_Padecimiento_Datos_Generales)
        {
                // No ModelState or id check is done here. The record key for the audit entry comes
                // from the body's Clave, and the entry names the same procedure as the full
                // update.
                string resultado = "-1";
                try
                {
                    resultado = Convert.ToString(service.Update_Datos_Generales(varTiempo_Padecimiento_Datos_Generales));
					
					//Bitácora Update
					var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, varTiempo_Padecimiento_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento_Datos_Generales), true);
					serviceBitacora.Insert(bitacora);
				}
                catch (ServiceException serviceException)
                {
										
						//Bitácora Update serviceException
						var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, varTiempo_Padecimiento_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTiempo_Padecimiento", new JavaScriptSerializer().Serialize(varTiempo_Padecimiento_Datos_Generales), false, serviceException.Message);
						serviceBitacora.Insert(bitacora);
						
                    return Request.CreateResponse(
                        HttpStatusCode.InternalServerError,
                        serviceException.Message);
                }
                return Request.CreateResponse(
                    HttpStatusCode.OK,
                    resultado,
                    Configuration.Formatters.JsonFormatter);
		}
		
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {           
			// Fetches a single row through the paged query, filtered on Clave. First throws
			// InvalidOperationException when no row matches, which surfaces as a server error
			// rather than a 404.
			var record = service.ListaSelAll(1,1,"Tiempo_Padecimiento.Clave='" + id + "'", "").Tiempo_Padecimientos.First();
			// Only Clave and Descripcion are copied into a fresh object, so every other property
			// in the response keeps its default value.
			var result = new Tiempo_Padecimiento();	 
			result.Clave = record.Clave;
			result.Descripcion = record.Descripcion;
			return Request.CreateResponse(
                HttpStatusCode.OK,
                result,
                Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tiempo_PadecimientoGenerateID()
        {

            // Inserts an empty record so that the service hands back a new key, which is returned
            // to the caller. The same Int32 parse as in Post applies to that key.
            Tiempo_Padecimiento record = new Tiempo_Padecimiento();
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(service.Insert(record));

				//Bitácora Insert
				var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, System.Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_Tiempo_PadecimientoGenerateID", new JavaScriptSerializer().Serialize(record), true);
				serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException serviceException)
            {
				//Bitácora Insert serviceException
				var bitacora = BitacoraHelper.GetBitacora(Request, Tiempo_PadecimientoController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tiempo_PadecimientoGenerateID", new JavaScriptSerializer().Serialize(record), true );				
				// On failure the entry is logged with key 0, since no key was produced.
				serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(
					HttpStatusCode.InternalServerError,
					serviceException.Message);
            }
            return Request.CreateResponse(
                HttpStatusCode.OK,
                resultado,
                Configuration.Formatters.JsonFormatter);
        }
		
        /// <summary>
        /// This and the other Tunnel actions carry no [Authorize]. Instead, the user and password
        /// from the query are exchanged for headers that authenticate the downstream call to
        /// GetAll.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the downstream call returns an error status,
            // so that failure escapes this action. The JSON text is then deserialized into a list
            // and serialized again for the reply.
            String stringJSONResult = webclient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            System.Web.Script.Serialization.JavaScriptSerializer js = new JavaScriptSerializer();
            var listData = js.Deserialize<List<Zalrimex.Core.Classes.Tiempo_Padecimiento.Tiempo_Padecimiento>>(stringJSONResult);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                listData,
                Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Targets the Get action through a query-string id. The reply is deserialized into a
            // single record before being returned.
            String stringJSONResult = webclient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            System.Web.Script.Serialization.JavaScriptSerializer js = new JavaScriptSerializer();
            var listData = js.Deserialize<Zalrimex.Core.Classes.Tiempo_Padecimiento.Tiempo_Padecimiento>(stringJSONResult);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                listData,
                Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 is set so that accented text in the downstream reply decodes correctly.
            webclient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped. For example, Where
            // "Clave=5" becomes "&Where=Clave%3D5".
            string response = webclient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream JSON is relayed unchanged as text/plain, not deserialized and
            // re-encoded as in the other tunnels.
            var responseTunnel = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };

            return responseTunnel;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Tiempo_Padecimiento.Tiempo_Padecimiento emp, string user, string password)
        {
            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so that the target Post action binds the serialized record.
            webclient.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            String newUserObject = js.Serialize(emp);
            // The downstream reply is already JSON text. Passing it through the JSON formatter
            // wraps it again as a JSON string, so a reply of "12" arrives as an escaped string.
            String stringJSONResult = webclient.UploadString(
                new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", newUserObject);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                stringJSONResult,
                Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Tiempo_Padecimiento.Tiempo_Padecimiento emp, string user, string password)
        {
            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            String objectJSON = js.Serialize(emp);
            String stringJSONResult = webclient.UploadString(
                new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", objectJSON);
            return Request.CreateResponse(
                HttpStatusCode.OK,
                stringJSONResult,
                Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            System.Net.WebClient webclient = new System.Net.WebClient();
            webclient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            // UploadString is used with an empty body because it lets the DELETE verb be named
            // explicitly.
            string stringJSONResult = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(
                HttpStatusCode.OK,
                stringJSONResult,
                Configuration.Formatters.JsonFormatter);
        }
    }
}
