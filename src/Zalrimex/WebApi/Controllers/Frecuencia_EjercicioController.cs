/*
 * Exposes HTTP endpoints to read, page, insert, update and delete Frecuencia_Ejercicio records,
 * handing every data operation to the injected IFrecuencia_EjercicioService. Each write action
 * builds a Spartan_Bitacora_SQL entry through BitacoraHelper and stores it with the second
 * injected service. The entry is written both on success and when a ServiceException is caught,
 * and every entry is tagged with the shared static object_id. The tunnel actions carry no
 * [Authorize]: they turn a user and password into headers via TokenManager, then repeat the call
 * over HTTP against this controller's own route under the configured DBBaseURL.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Frecuencia_Ejercicio;
using Zalrimex.Services.Frecuencia_Ejercicio;
using System.Collections.Generic;
using oAuth.WebApi.Helpers;
using System.Linq;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using System.Net.Http.Headers;
using System.Text;
using System.Security.Authentication;

namespace Zalrimex.WebApi.Controllers
{

    public class Frecuencia_EjercicioController : BaseApiController
    {
        private IFrecuencia_EjercicioService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Prefix for every tunnel URL, read once per controller instance. Tunnel paths are
		/// appended directly, so the setting must end with a slash.
		/// </summary>
		public string baseApi;
		#region Controller Events Definition
		/// <summary>
		/// Static, so every instance shares the value. The constructor rewrites it with the same
		/// constant each time a controller is built.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
		#endregion

		#region Constructor
		public Frecuencia_EjercicioController(IFrecuencia_EjercicioService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			this.serviceBitacora = bitacoraService;
			// The DBBaseURL app setting must exist: a missing key makes the indexer return null,
			// and ToString then throws, so the controller cannot be constructed.
			baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Frecuencia_Ejercicio";
		}
        #endregion

		#region Service Action Results
		[Authorize]
		public HttpResponseMessage Get(int id)
        {
            Frecuencia_Ejercicio result = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Frecuencia_Ejercicio> list = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }

		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			Frecuencia_EjercicioPagingModel Frecuencia_Ejercicios = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// The row count comes from a second query using the same filter but no paging or
			// ordering, so the client can derive the page count. For example, 45 matching rows
			// with maximumRows 10 gives 5 pages.
			Frecuencia_Ejercicios.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, Frecuencia_Ejercicios, Configuration.Formatters.JsonFormatter);

		}

		[Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Frecuencia_Ejercicio> list = service.SelAllComplete();

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The caller's where and order strings are passed to the service unchanged.
            IList<Frecuencia_Ejercicio> list = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }

        /// <summary>
        /// Shared by every log entry this controller writes, so all of its entries carry the same
        /// identifier.
        /// </summary>
        static int object_id = 44312;
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio varFrecuencia_Ejercicio)
        {
            if (ModelState.IsValid)
            {
				// The placeholder never reaches a success response: the OK path runs only after
				// Insert has replaced it, and the failure path returns early.
				string Id = "-1";
                try { 
                Id = System.Convert.ToString(service.Insert(varFrecuencia_Ejercicio));
					// The log key is the inserted key converted back from its string form, so
					// Insert must return an integer-convertible value.
					Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id),
						BitacoraHelper.TypeSql.INSERT, "sp_InsFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						true, null);
					serviceBitacora.Insert(Bitacora);
				}
                catch (ServiceException sex) {
					// No key was produced, so the failure entry uses 0 and carries the exception
					// message with the success flag set to false.
					Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
						BitacoraHelper.TypeSql.INSERT, "sp_InsFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						false, sex.Message);
					serviceBitacora.Insert(Bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Each model error gives one message, falling back to the exception text when
                // ErrorMessage is empty, as happens with a value that failed type conversion.
                var errors = ModelState
                .Where(m => m.Value.Errors.Count > 0)
                .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

				// The messages are joined with commas for the log; errors "A" and "B" become
				// "A,B".
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
						BitacoraHelper.TypeSql.INSERT, "sp_InsFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						false, string.Join(",", errors.ToArray()));
				serviceBitacora.Insert(Bitacora);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio varFrecuencia_Ejercicio)
        {
            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // the else branch finds no model errors, so the response is 400 with an empty list and
            // the log message is "".
            if (ModelState.IsValid && id == varFrecuencia_Ejercicio.Clave)
            {
                string Id = "-1";
                try {
                Id = System.Convert.ToString(service.Update(varFrecuencia_Ejercicio)); 
					// The route id is used as the log key; in this branch it equals Clave.
					Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
						BitacoraHelper.TypeSql.UPDATE, "sp_UpdFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						true, null);
					serviceBitacora.Insert(Bitacora);
				}
                catch (ServiceException sex) {
					Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
						BitacoraHelper.TypeSql.UPDATE, "sp_UpdFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						false, sex.Message);
					serviceBitacora.Insert(Bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);

            }
            else 
            {
                var errors = ModelState
                .Where(m => m.Value.Errors.Count > 0)
                .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

				// The route id is logged even when it disagrees with the body.
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
						BitacoraHelper.TypeSql.UPDATE, "sp_UpdFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio),
						false, string.Join(",", errors.ToArray()));
				serviceBitacora.Insert(Bitacora);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string Id = "-1";
			try {
			Id = System.Convert.ToString(service.Delete(id)); 
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
					BitacoraHelper.TypeSql.DELETE, "sp_DelFrecuencia_Ejercicio",
					new JavaScriptSerializer().Serialize(id),
					true, null);
				serviceBitacora.Insert(Bitacora);
			}
			catch (ServiceException sex) {
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id,
					BitacoraHelper.TypeSql.DELETE, "sp_DelFrecuencia_Ejercicio",
					new JavaScriptSerializer().Serialize(id),
					false, sex.Message);
				serviceBitacora.Insert(Bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
		}

		#region Frecuencia_Ejercicio.Datos_Generales
		/// <summary>
		/// Unlike Put, there is no ModelState check and no route id. The body's Clave is both the
		/// record to update and the log key, and the log names the same procedure as the full
		/// update.
		/// </summary>
		[Authorize]
		[HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio varFrecuencia_Ejercicio_Datos_Generales)
        {
            string Id = "-1";
            try
            {
                    Id = System.Convert.ToString(service.Update_Datos_Generales(varFrecuencia_Ejercicio_Datos_Generales));
					Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varFrecuencia_Ejercicio_Datos_Generales.Clave,
						BitacoraHelper.TypeSql.UPDATE, "sp_UpdFrecuencia_Ejercicio",
						new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio_Datos_Generales),
						true, null);
					serviceBitacora.Insert(Bitacora);
				}
            catch (ServiceException sex)
            {
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varFrecuencia_Ejercicio_Datos_Generales.Clave,
					BitacoraHelper.TypeSql.UPDATE, "sp_UpdFrecuencia_Ejercicio",
					new JavaScriptSerializer().Serialize(varFrecuencia_Ejercicio_Datos_Generales),
					false, sex.Message);
				serviceBitacora.Insert(Bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads a one-row page filtered on the key, so id 5 becomes the filter
            // Frecuencia_Ejercicio.Clave='5'. First throws InvalidOperationException when no row
            // matches.
            Frecuencia_Ejercicio result = service.ListaSelAll(1, 1, "Frecuencia_Ejercicio.Clave='" + id.ToString() + "'", "").Frecuencia_Ejercicios.First();
            // Only Clave and Descripcion are copied into a fresh object, so every other field in
            // the response keeps its default value.
            Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio oFrecuencia_Ejercicio = new Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio();
            oFrecuencia_Ejercicio.Clave = result.Clave;
			oFrecuencia_Ejercicio.Descripcion = result.Descripcion;

			return Request.CreateResponse(HttpStatusCode.OK, oFrecuencia_Ejercicio, Configuration.Formatters.JsonFormatter);
        }	
		#endregion
		
		#endregion

		#region Controller Defined Actions
		[Authorize]
		[HttpGet]
        public HttpResponseMessage Frecuencia_EjercicioGenerateID() {
            // Inserting an empty record is how a new key is obtained. That key is returned as a
            // string and logged under the GenerateID procedure name.
            Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio oFrecuencia_Ejercicio = new Zalrimex.Core.Classes.Frecuencia_Ejercicio.Frecuencia_Ejercicio();
           
            string Id = "-1";
            try
            {
                Id = System.Convert.ToString(service.Insert(oFrecuencia_Ejercicio));
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id),
					BitacoraHelper.TypeSql.INSERT, "sp_Frecuencia_EjercicioGenerateID",
					new JavaScriptSerializer().Serialize(oFrecuencia_Ejercicio),
					true, null);
				serviceBitacora.Insert(Bitacora);
			}
            catch (ServiceException sex)
            {
				Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0,
					BitacoraHelper.TypeSql.INSERT, "sp_Frecuencia_EjercicioGenerateID",
					new JavaScriptSerializer().Serialize(oFrecuencia_Ejercicio),
					false, sex.Message);
				serviceBitacora.Insert(Bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }
		#endregion

		#region Controller Tunneling Service
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// The call to GetAll runs as the given user through the authenticated route.
			// DownloadString throws WebException on a non-success status, and no catch is present,
			// so that exception propagates.
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			string datos = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			JavaScriptSerializer serializer = new JavaScriptSerializer();
			// The downstream JSON is deserialized and serialized again, so the caller receives the
			// JSON formatter's output rather than the raw text.
			List<Frecuencia_Ejercicio> list = serializer.Deserialize<List<Frecuencia_Ejercicio>>(datos);
			return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}
		 
		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The id goes into the query string, where the downstream Get action binds it.
			string datos = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
			JavaScriptSerializer serializer = new JavaScriptSerializer();
			Frecuencia_Ejercicio emp = serializer.Deserialize<Frecuencia_Ejercicio>(datos);

			return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
		}

		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// UTF-8 decoding keeps non-ASCII characters in the downstream text intact.
			client.Encoding = Encoding.UTF8;
			// Where and Order are added only when non-empty and are escaped, so "Clave=3" is sent
			// as "&Where=Clave%3D3". Paging values are always sent.
			string datos = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
				(String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
				(String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
			
			// The downstream body is returned verbatim as text/plain without being deserialized,
			// so RowCount and the page arrive exactly as produced.
			return new HttpResponseMessage(HttpStatusCode.OK)
			{
				Content = new StringContent(datos, Encoding.UTF8, "text/plain")
			};

		}
		[HttpPost]
		public HttpResponseMessage PostTunnel(Frecuencia_Ejercicio emp, string user, string password)
		{
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The downstream Post binds its body parameter from JSON, so the serialized record
			// needs this content type.
			client.Headers["Content-Type"] = "application/json";
			var serializer = new JavaScriptSerializer();
			var json = serializer.Serialize(emp);
			// The downstream reply is already JSON, for example the quoted new id. Returning it as
			// a string value makes the formatter encode it a second time.
			var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpPut]
		public HttpResponseMessage PutTunnel(Frecuencia_Ejercicio emp, string user, string password)
		{
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			client.Headers["Content-Type"] = "application/json";
			var serializer = new JavaScriptSerializer();
			var json = serializer.Serialize(emp);
			// Passing Clave as Id makes the route id match the body, which satisfies the equality
			// check in Put.
			var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			var client = new WebClient();
			client.Headers = TokenManager.GetAuthenticationHeader(user, password);
			client.Headers["Content-Type"] = "application/json";
			// DELETE is sent with an empty body; only the id in the query string selects the
			// record.
			var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}
		#endregion
	}
}
