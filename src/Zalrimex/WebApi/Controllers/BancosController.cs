using Zalrimex.Core.Classes.Bancos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Bancos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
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
    /// <summary>
    /// CRUD actions over Bancos, each write logged to Spartan_Bitacora_SQL with success or error,
    /// plus tunnel actions that forward calls to this API over HTTP.
    /// </summary>
    public class BancosController : BaseApiController
    {
        /// Servicio de capa de acceso a datos
        
		IBancosService service;
		ISpartan_Bitacora_SQLService serviceBitacora;
		
		///Obtenemos la Url base la cuál es extraida del Web.confing
		public string baseApi;
		
		/*
			Id del objeto el cuál es obtenido de la tabla de objetos
		*/
		static int object_id = 44428;

		/// <summary>
		/// Controller que sera utilizado para api es publica esto con el fin de que pueda ser invocada a traves de Application de Interfaces GUI
		/// Obtenemos la url de la api para poder acceder
		/// </summary>
		public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Constructor
        /// Se establece acceso a Services de esta clase
        /// </summary>
        /// <param name="service">Service de esta clase</param>
        public BancosController(IBancosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			this.serviceBitacora = bitacoraService;
			
			// If DBBaseURL is missing from appSettings, the indexer yields null and ToString
			// throws, so the controller cannot be built for any request.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			// The tunnel actions build URLs as baseApi + "api/Bancos" + "/Action", so DBBaseURL
			// has to end with a slash. For example, a base ending in "/" gives
			// ".../api/Bancos/GetAll".
			ApiControllerUrl = "api/Bancos";

        }


        /*
			Metdo para habilitar la seguridad y obtener acceso a toda la coleccion de la tabla
		*/
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Obtenemos el resultado de la lista de registros
            Zalrimex.Core.Classes.Bancos.Bancos item = service.GetByKey(id, false);

            /* 	Esecificamos el Request, lo que nos regresara la lista, 
				respuesta OK
				y especificamos que la coleccion 
			*/
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Obtenemos el resultado de la lista de registros
            IList<Zalrimex.Core.Classes.Bancos.Bancos> list = service.SelAll(false);

            /* 	Esecificamos el Request, lo que nos regresara la lista, 
				respuesta OK
				y especificamos que la coleccion 
			*/
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
		
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll (int startRowIndex,
			int maximumRows, string where = "", string order = "")
		{
			// The page holds at most maximumRows items.
			Zalrimex.Core.Classes.Bancos.BancosPagingModel resultado = service.ListaSelAll (startRowIndex, maximumRows, where, order);
			// RowCount is queried separately with the same filter, so it counts every matching
			// row, not just the page.
			resultado.RowCount = service.ListaSelAllCount (where);
			
            /* 	Esecificamos el Request, lo que nos regresara la lista, 
				respuesta OK
				y especificamos que la coleccion 
			*/
			return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Obtenemos el resultado de la lista de registros
            IList<Zalrimex.Core.Classes.Bancos.Bancos> list = service.SelAllComplete(false);

            /* 	Esecificamos el Request, lo que nos regresara la lista, 
				respuesta OK
				y especificamos que la coleccion 
			*/
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Obtenemos el resultado de la lista de registros
            IList<Zalrimex.Core.Classes.Bancos.Bancos> list = service.SelAll(false, where, order);

            /* 	Esecificamos el Request, lo que nos regresara la lista, 
				respuesta OK
				y especificamos que la coleccion 
			*/
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
		
		/*
			Metodo para solicitud Post que realizaremos cuando deseemos agregar un nuevo registro
			y habilitamos la seguridad para este
		 */
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Bancos.Bancos varBancos)
        {
            if (ModelState.IsValid)
            {
				string resultado = "-1";
				
				try {

					// The service result is later passed to Convert.ToInt32 for the log, so it has
					// to be an integral key. Only ServiceException is caught here; other
					// exceptions leave the action.
					resultado = Convert.ToString(service.Insert (varBancos));
					
					Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id, 
					Convert.ToInt32(resultado), 
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, 
					"sp_InsBancos", 
					(new JavaScriptSerializer().Serialize(varBancos)),
					true,
					null
					);
					
					// This log write sits inside the try. A ServiceException thrown here lands in
					// the catch below, which logs a failed insert with id 0 and answers 500, even
					// though the row was already saved.
					serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
					// No key exists after a failed insert, so the failure is logged under id 0.
					Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
						this.Request,
						Controllers.BancosController.object_id,
						0,
						oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, 
						"sp_InsBancos", 
						(new JavaScriptSerializer().Serialize(varBancos)),
						false,
						ex.Message
						);
					
					// The failure log is written outside any try. If it throws, that exception
					// propagates instead of the 500 carrying ex.Message.
					serviceBitacora.Insert(bitacora);
					
					return Request.CreateResponse (
						HttpStatusCode.InternalServerError, ex.Message);
				}
				
                // On success the service result is returned as a string.
                return Request.CreateResponse (
					HttpStatusCode.OK,
					resultado,Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each binding error contributes its ErrorMessage. When that is empty, the
                // attached exception's message is used instead.
                List<string> errores = ModelState.SelectMany (m => m.Value.Errors.Select (err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList ()).ToList ();
				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id,
					0,
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, 
					"sp_InsBancos", 
					(new JavaScriptSerializer().Serialize(varBancos)),
					false,
					string.Join(",", errores.ToArray())
					);
					
				serviceBitacora.Insert(bitacora);
				
				return Request.CreateResponse (HttpStatusCode.BadRequest, errores);
            }
        }

        /*
			Metodo para habilitar la seguridad de la accion de actualizacion
		 */
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Bancos.Bancos varBancos)
        {
           
            // The route id must equal the body's Clave. A valid model with a different id reaches
            // the else branch with no model errors, so the 400 carries an empty list and the log
            // an empty message.
            if (ModelState.IsValid && id == varBancos.Clave)
            {
				string resultado = "-1";

				try {



					// The Update result is returned to the caller as a string, and the log uses
					// the route id.
					resultado = Convert.ToString (service.Update (varBancos));

					Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
						this.Request,
						Controllers.BancosController.object_id,
						id,
						oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, 
						"sp_UpdBancos", 
						(new JavaScriptSerializer().Serialize(varBancos)),
						true,
						null
						);

					serviceBitacora.Insert(bitacora);
				} catch (ServiceException ex) {

					Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
						this.Request,
						Controllers.BancosController.object_id,
						id,
						oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, 
						"sp_UpdBancos", 
						(new JavaScriptSerializer().Serialize(varBancos)),
						false,
						ex.Message
						);

					serviceBitacora.Insert(bitacora);

					return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
				}

                return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errores = ModelState.SelectMany (m => m.Value.Errors.Select (err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList ()).ToList ();
				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id,
					id,
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, 
					"sp_UpdBancos", 
					(new JavaScriptSerializer().Serialize(varBancos)),
					false,
					string.Join(",", errores.ToArray())
					);

				serviceBitacora.Insert(bitacora);

				return Request.CreateResponse (HttpStatusCode.BadRequest, errores);
            }
        }
		
		/*
			Metodo para habilitar la seguridad de la accion de eliminacion
		 */
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
			bool resultado = false;

			try {

				// The success flag in the log is true whenever no ServiceException occurs, even
				// when Delete returns false.
				resultado = service.Delete (id);

				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id,
					id,
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, 
					"sp_DelBancos", 
					(new JavaScriptSerializer().Serialize(id)),
					true,
					null
					);

				serviceBitacora.Insert(bitacora);
			} catch (ServiceException ex) {

				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id,
					id,
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, 
					"sp_DelBancos", 
					(new JavaScriptSerializer().Serialize(id)),
					false,
					ex.Message
					);

				serviceBitacora.Insert(bitacora);

				return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
			}

            return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }
		
		/*
			Metodo para habilitar la seguridad de la accion de actualizacion de datos generales
		 */
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Bancos.Bancos varBancos_Datos_Generales)
        {
			// Unlike Put, this action skips the ModelState check and the route id. The key comes
			// only from the body's Clave, and the log uses the same procedure name as Put.
			string resultado = "-1";

			try {

	
				
				resultado = Convert.ToString (service.Update_Datos_Generales (varBancos_Datos_Generales));
				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id, 
					varBancos_Datos_Generales.Clave, 
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, 
					"sp_UpdBancos", 
					(new JavaScriptSerializer().Serialize(varBancos_Datos_Generales)),
					true,
					null
					);
					
				serviceBitacora.Insert(bitacora);
			} catch (ServiceException ex) {
				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id, 
					varBancos_Datos_Generales.Clave, 
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, 
					"sp_UpdBancos", 
					(new JavaScriptSerializer().Serialize(varBancos_Datos_Generales)),
					false,
					ex.Message
					);
					
				serviceBitacora.Insert(bitacora);
				
				return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
			}
			
            return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }
		
		
		[Authorize]
		public HttpResponseMessage Get_Datos_Generales (int id)
		{
			/*Recuperar la información*/
			Zalrimex.Core.Classes.Bancos.Bancos cadena_get = service.ListaSelAll (1, 1, "Bancos.Clave='" + id + "'", "").Bancoss.First ();
			// Only the four general-data fields are copied into a fresh object, so every other
			// property is sent at its default value.
			Zalrimex.Core.Classes.Bancos.Bancos cadena_retornar = new Zalrimex.Core.Classes.Bancos.Bancos (); 
			
			cadena_retornar.Clave = cadena_get.Clave;
			cadena_retornar.Nombre = cadena_get.Nombre;
			cadena_retornar.Nombre_Completo = cadena_get.Nombre_Completo;
			cadena_retornar.Codigo = cadena_get.Codigo;
					
			/* 	Esecificamos el Request, lo que nos regresara la lista, 
					respuesta OK
					y especificamos que la coleccion 
				*/
			return Request.CreateResponse (HttpStatusCode.OK, cadena_retornar, Configuration.Formatters.JsonFormatter);					
		}
		
		
		/*
			Metodo para habilitar la seguridad de las acciones del mantenimiento
		 */
		[Authorize]
		[HttpGet]
		public HttpResponseMessage BancosGenerateID ()
		{
			// A blank Bancos is inserted, and the key the service returns is sent back as the
			// generated id.
			Zalrimex.Core.Classes.Bancos.Bancos varBancos = new Zalrimex.Core.Classes.Bancos.Bancos();
			string resultado = "-1";

			try {

	
				
				resultado = Convert.ToString (service.Insert (varBancos));

				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id, 
					Convert.ToInt32(resultado), 
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, 
					"sp_BancosGenerateID", 
					(new JavaScriptSerializer().Serialize(varBancos)),
					true,
					null
					);
					
				serviceBitacora.Insert(bitacora);
			} catch (ServiceException ex) {
				
				Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
					this.Request,
					Controllers.BancosController.object_id, 
					0, 
					oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, 
					"sp_BancosGenerateID", 
					(new JavaScriptSerializer().Serialize(varBancos)),
					false,
					ex.Message
					);
					
				serviceBitacora.Insert(bitacora);

				return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
		}
		
		

		/*
			Metdo para habilitar la seguridad y obtener acceso a toda la coleccion de la tabla
		*/
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{

			
			using (var client = new System.Net.WebClient())
			{
				// The tunnel actions call this same API over HTTP with a header built from user
				// and password. Assigning Headers replaces the whole collection.
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
				
				// DownloadString throws WebException on a non-success status. Nothing here catches
				// it.
				string resultado = client.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
				
				// The remote JSON is deserialized into Bancos and serialized again, so fields that
				// Bancos lacks are dropped.
				List<Zalrimex.Core.Classes.Bancos.Bancos> lst = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Bancos.Bancos>>(resultado);

				return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
				
			}
		}
		
		
		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password) {

			using (var client = new System.Net.WebClient())
			{
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

				string resultado = client.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
								
				Zalrimex.Core.Classes.Bancos.Bancos reg = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Bancos.Bancos>(resultado);

				return Request.CreateResponse(HttpStatusCode.OK, reg, Configuration.Formatters.JsonFormatter);
			}
		}

		
        [HttpGet]
		public HttpResponseMessage ListaSelAllTunnel (int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			using (var client = new System.Net.WebClient ()) {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader (user, password);
				// This sets how the response text is decoded. The other tunnel actions keep
				// WebClient's default encoding.
				client.Encoding = Encoding.UTF8;

				/*
					Datos de salida del webservices el resultado es un json
				 */
                string resultado = client.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex 
                                                                                         + "&maximumRows=" + maximumRows
				                                                                       + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
				                                                                       + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
				
                // The remote body is passed through verbatim as text rather than re-serialized, so
                // the caller receives the JSON exactly as produced.
                return new HttpResponseMessage()
				{
					StatusCode = HttpStatusCode.OK,
					Content = new StringContent(resultado, Encoding.UTF8, "text/plain")
				};
			}
		}
		
		/*
			Metodo para agregar un registro al api, regresa el valor del id que corresponde a la informacion la cual fue insertada
			con esta informacion podremos guardar los datos en la tabla y el id al cuál se le asigno el valor 	
		 */
        [HttpPost]
		public HttpResponseMessage PostTunnel (Zalrimex.Core.Classes.Bancos.Bancos emp, string user, string password)
		{
			using (System.Net.WebClient client = new System.Net.WebClient ()) {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader (user, password);
				// Content-Type is set after the header collection has been replaced; setting it
				// earlier would be discarded.
				client.Headers ["Content-Type"] = "application/json";
				
				string json = new JavaScriptSerializer ().Serialize (emp);
				
				/*
					Datos de salida del webservices el resultado es un json
				 */
				string resultado = client.UploadString (new System.Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", json);

				// resultado is the raw remote body. Sending it through JsonFormatter wraps it as a
				// JSON string, so callers receive the remote JSON quoted once more.
				return Request.CreateResponse (HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);

			}
		}
		
		/*
			Metodo para actualizar un registro en el api, regresa el valor del cambio realizado en la operacion de actualizacion
		 */
		[HttpPut]
		public HttpResponseMessage PutTunnel (Zalrimex.Core.Classes.Bancos.Bancos emp, string user, string password)
		{
			using (System.Net.WebClient client = new System.Net.WebClient ()) {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader (user, password);
                client.Headers["Content-Type"] = "application/json";
				
				string json = new JavaScriptSerializer().Serialize(emp);
				
				/*
					Datos de salida del webservices el resultado es un json
				 */
				string resultado = client.UploadString(new System.Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);

                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
				
            }
		}

		/*
			Metodo para eliminar un registro en el api, regresa el resultado de la operacion de eliminacion
		 */
		[HttpDelete]
		public HttpResponseMessage DeleteTunnel (int id, string user, string password)
		{
			using (System.Net.WebClient client = new System.Net.WebClient ()) {
				client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader (user, password);
                client.Headers["Content-Type"] = "application/json";
				
				// DELETE is sent with an empty body, and the id travels only in the query string.
				string resultado = client.UploadString(new System.Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");				

                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
        }
    }
}
