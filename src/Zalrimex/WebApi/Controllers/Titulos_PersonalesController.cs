/*
 * Exposes Titulos_Personales records over Web API: authorized actions read through
 * ITitulos_PersonalesService and write through it. Each write also stores a Spartan_Bitacora_SQL
 * entry, built by BitacoraHelper.GetBitacora, through the second service, whether the write
 * succeeds, fails in the service or fails model validation. Write actions answer with the service
 * result as a string, with 500 and the exception message on ServiceException, or with 400 and the
 * validation messages. The tunneling actions have no Authorize attribute. They take a user and
 * password, get headers from TokenManager, repeat the call over HTTP against the address built
 * from the DBBaseURL setting and ApiControllerUrl, and pass the reply back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Titulos_Personales;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Titulos_Personales;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
	public class Titulos_PersonalesController : BaseApiController
	{
		#region Campos
		/// <summary>
		/// Fixed object identifier passed into every log entry this controller writes.
		/// </summary>
		private static int object_id = 44449;
		private ITitulos_PersonalesService service;
		/// <summary>
		/// Base address for the tunnel calls. URLs are built by plain concatenation with
		/// ApiControllerUrl, so this value has to end with a slash.
		/// </summary>
		public string baseApi;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so all instances share it. The constructor reassigns the same value each time a
        /// controller is created.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion

        #region Constructores
        public Titulos_PersonalesController(ITitulos_PersonalesService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is missing, AppSettings yields null and ToString throws, so
            // construction fails.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Titulos_Personales";
        }
		#endregion

		#region Metodos

		[Authorize]
		public HttpResponseMessage Get(int id)
		{
			// Obtiene el objeto a mostrar
			var resultado = this.service.GetByKey(id, false);

			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage GetAll()
		{
			// Obtiene el listado a mostrar
			var resultado = this.service.SelAll(false);

			// Regresa mensaje de respuesta con lista
			return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Paged listing. The page rows and the total count come from two separate service calls
		/// that use the same where filter.
		/// </summary>
		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
		{
			// Obtiene el listado a mostrar
			Titulos_PersonalesPagingModel resultado = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// The total ignores startRowIndex and maximumRows, so a client can work out the number
			// of pages from a single response.
			resultado.RowCount = this.service.ListaSelAllCount(where);

			// Regresa mensaje de respuesta con lista
			return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Obtiene el listado a mostrar
            var resultado = this.service.SelAllComplete(false);
            // Regresa mensaje de respuesta con lista
            return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
        }

		[Authorize]
        public HttpResponseMessage GetAll(string where, string order)
		{
            // Obtiene el listado a mostrar
            var resultado = this.service.SelAll(false, where, order);
            // Regresa mensaje de respuesta con lista
            return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Inserts a record and returns the new key as a string after logging the attempt.
		/// </summary>
		[Authorize]
		public HttpResponseMessage Post(Titulos_Personales varTitulos_Personales)
		{ 
			if (ModelState.IsValid)
			{
				// Placeholder only: it is overwritten on success and never returned on failure.
				var result = "-1";

				try
				{
					result = Convert.ToString(service.Insert(varTitulos_Personales));
					// The result is parsed back to int for the log, so the insert must return a
					// numeric key. A non-numeric value would raise FormatException, which the
					// catch below does not handle because it only takes ServiceException.
					Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), true);
					serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
					// No key exists after a failed insert, so the entry records 0 as the record
					// key.
					Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), true);
					serviceBitacora.Insert(bitacora);

					return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				// Regresar respuesta
				return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Each model error contributes its ErrorMessage, or the message of its Exception
				// when the text is empty. The same list is joined with commas for the log and
				// returned as the 400 body.
				var erroresModelo = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message ).ToList()).ToList();
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), false, string.Join(",", erroresModelo.ToArray()));
				serviceBitacora.Insert(bitacora);
				return this.Request.CreateResponse(HttpStatusCode.BadRequest, erroresModelo);
			}

		}

		[Authorize]
		[System.Web.Http.HttpPut]
		public HttpResponseMessage Put(int id, Titulos_Personales varTitulos_Personales)
		{ 
			// The route id must equal the body's Clave. If the model is valid but the ids differ,
			// the else branch runs with no model errors, so the response is a 400 with an empty
			// list and an empty error text in the log.
			if (ModelState.IsValid && id == varTitulos_Personales.Clave)
			{
				var result = "-1";

				try
				{
					result = Convert.ToString(service.Update(varTitulos_Personales));
					Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), true);
					serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
					Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), false, ex.Message);
					serviceBitacora.Insert(bitacora);

					return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

				// Regresar respuesta
				return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
			}
			else
			{
				var erroresModelo = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales), false, string.Join(",", erroresModelo.ToArray()));
				serviceBitacora.Insert(bitacora);
				return this.Request.CreateResponse(HttpStatusCode.BadRequest, erroresModelo);
			}

		}

		[Authorize]
		[System.Web.Http.HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			// Placeholder that is replaced by the service result on success.
			var result = "-1";

			try
			{
				result = Convert.ToString(service.Delete(id));
				// Only the id is serialized into the log entry, because no body is received.
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTitulos_Personales", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTitulos_Personales", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(bitacora);

				return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			// Regresar respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Partial update through Update_Datos_Generales. It skips the ModelState check and is
		/// logged under the same procedure name as Put.
		/// </summary>
		[Authorize]
		[System.Web.Http.HttpPut]
		public HttpResponseMessage Put_Datos_Generales(Titulos_Personales varTitulos_Personales_Datos_Generales)
		{
			var result = "-1";

			try
			{
				result = Convert.ToString(service.Update_Datos_Generales(varTitulos_Personales_Datos_Generales));
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTitulos_Personales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales_Datos_Generales), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				// The failure entry uses the body's Clave as the key, because this action has no
				// route id.
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTitulos_Personales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTitulos_Personales", new JavaScriptSerializer().Serialize(varTitulos_Personales_Datos_Generales), false, ex.Message);
				serviceBitacora.Insert(bitacora);

				return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			// Regresar respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Returns a new object that carries only Clave and Descripcion of the stored record.
		/// </summary>
		[Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Requests a one-row page filtered on Clave. The filter is built from an int, so it
			// holds digits only. First throws when no record matches, so an unknown id fails
			// instead of returning an empty object.
			Titulos_Personales dr = this.service.ListaSelAll(1, 1, "Titulos_Personales.Clave='" + id.ToString() + "'", "").Titulos_Personaless.First();

			Titulos_Personales dg = new Titulos_Personales();
			dg.Clave = dr.Clave;
			dg.Descripcion = dr.Descripcion;

			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, dg, this.Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Produces a key by inserting a blank Titulos_Personales and returning the key the service
		/// assigns.
		/// </summary>
		[Authorize]
		[HttpGet]
		public HttpResponseMessage Titulos_PersonalesGenerateID()
		{
			Titulos_Personales varTitulos_Personales = new Titulos_Personales();

			var result = "-1";

			try
			{
				result = Convert.ToString(service.Insert(varTitulos_Personales));
				// As in Post, the returned key is parsed to int for the log entry.
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Titulos_PersonalesGenerateID", new JavaScriptSerializer().Serialize(varTitulos_Personales), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Titulos_PersonalesGenerateID", new JavaScriptSerializer().Serialize(varTitulos_Personales), true);
				serviceBitacora.Insert(bitacora);

				return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			// Regresar respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}
		#endregion

		#region TUNNELING
		/// <summary>
		/// Relays GetAll from the configured base address using the caller's credentials, and
		/// deserializes the reply so it can be re-emitted with this controller's JSON formatter.
		/// </summary>
		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetAllTunnel(String user, String password)
		{
			WebClient wc = new WebClient();
			// The headers TokenManager produces from user and password replace all other headers
			// on this client.
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// DownloadString throws WebException when the remote call fails, and nothing here
			// catches it.
			var resultado = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			System.Web.Script.Serialization.JavaScriptSerializer oJS = new System.Web.Script.Serialization.JavaScriptSerializer();
			List<Titulos_Personales> json = oJS.Deserialize<List<Titulos_Personales>>(resultado);
			// Regresa mensaje de respuesta con lista
			return this.Request.CreateResponse(HttpStatusCode.OK, json, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetTunnel(Int32 id, String user, String password)
		{
			WebClient wc = new WebClient();
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The id is added to the query string. The reply is expected to be a single serialized
			// Titulos_Personales.
			var resultado = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
			System.Web.Script.Serialization.JavaScriptSerializer oJS = new System.Web.Script.Serialization.JavaScriptSerializer();
			Titulos_Personales json = oJS.Deserialize<Titulos_Personales>(resultado);
			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, json, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, String user, String password)
		{
			WebClient wc = new WebClient();
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// UTF-8 decoding is set before the download so non-ASCII text in the listing is read
			// correctly.
			wc.Encoding = System.Text.Encoding.UTF8;
			// Where and Order are escaped with Uri.EscapeDataString and left out entirely when
			// null or empty, so the remote defaults apply.
			var resultado = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));
			HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
			// The remote body is passed on as text/plain without deserializing, unlike the other
			// tunnel actions.
			response.Content = new StringContent(resultado, System.Text.Encoding.UTF8, "text/plain");
			return response;
		}

		[System.Web.Http.HttpPost]
		public HttpResponseMessage PostTunnel(Titulos_Personales emp, String user, String password)
		{
			WebClient wc = new WebClient();
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Content-Type is set after the headers are replaced, otherwise the assignment would
			// be lost.
			wc.Headers["Content-Type"] = "application/json";
			var oJS = new System.Web.Script.Serialization.JavaScriptSerializer();
			string data = oJS.Serialize(emp);
			// UploadString returns the remote response body. Wrapping it with CreateResponse
			// serializes it as a JSON string, so the caller receives the remote reply quoted.
			var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpPut]
		public HttpResponseMessage PutTunnel(Titulos_Personales emp, String user, String password)
		{
			WebClient wc = new WebClient();
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			wc.Headers["Content-Type"] = "application/json";
			var oJS = new System.Web.Script.Serialization.JavaScriptSerializer();
			string data = oJS.Serialize(emp);
			// The body's Clave is sent as the Id, which satisfies the remote Put's requirement
			// that the route id match the body.
			var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpDelete]
		public HttpResponseMessage DeleteTunnel(Int32 id, String user, String password)
		{
			WebClient wc = new WebClient();
			wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
			wc.Headers["Content-Type"] = "application/json";
			// DELETE is sent through UploadString with an empty body, and the id travels only in
			// the query string.
			var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
			// Regresa mensaje de respuesta
			return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}
		#endregion
	}
}
