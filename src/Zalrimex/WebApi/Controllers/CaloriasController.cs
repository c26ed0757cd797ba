/*
 * Exposes a web API over Calorias records. The read endpoints pass straight through to
 * ICaloriasService and return its results as JSON. The write endpoints call the service, then
 * record the outcome, success or ServiceException, as a log entry through the bitacora service
 * before answering. Only ServiceException is caught, so any other exception escapes without a log
 * entry. The tunnel methods make an HTTP call from this server to the configured base URL plus
 * "api/Calorias", authenticate with a header built from a caller-supplied user and password, and
 * relay the reply.
 */
using Autofac;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Calorias;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Calorias;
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
    public class CaloriasController : BaseApiController
    {
        #region Members

        /// <summary>
        /// Source of every database read and write in this controller.
        /// </summary>
        private ICaloriasService service;
		/// <summary>
		/// Static object identifier passed as the first argument after the request into every log
		/// entry this controller writes.
		/// </summary>
		private static int object_id = 43965;
        /// <summary>
        /// Receives one log entry per write request, in both the success and failure branches.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from the DBBaseURL app setting; the tunnel methods prepend it directly to
        /// ApiControllerUrl.
        /// </summary>
        public string baseApi;

        #endregion Members

        /// <summary>
        /// Static and shared by all instances; each construction reassigns it to the same value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #region Constructor

        public CaloriasController(ICaloriasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // AppSettings yields null for a missing key, so ToString throws here and the
            // controller cannot be constructed without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Calorias";
        }

        #endregion

        #region Get

		[Authorize]
		public System.Net.Http.HttpResponseMessage Get(int id)
		{
			// Whatever the service returns is sent with status 200; the method has no not-found
			// branch.
			Calorias ent = service.GetByKey(id, false);

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, ent, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public System.Net.Http.HttpResponseMessage GetAll()
		{
			var list = service.SelAll(false);

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		[HttpGet]
		public System.Net.Http.HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// Two service calls with the same filter: one fetches the page, the other counts all
			// matches, so a client can work out the page total (for example, 45 matches with
			// maximumRows 10 gives 5 pages).
			var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites RowCount on the returned page object with the full count for the filter,
            // not the page size.
            list.RowCount = service.ListaSelAllCount(where);

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public System.Net.Http.HttpResponseMessage GetAllComplete()
		{

			var list = service.SelAllComplete(false);

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Overload told apart from the parameterless GetAll by the where and order query
		/// parameters.
		/// </summary>
		[Authorize]
		public System.Net.Http.HttpResponseMessage GetAll(string where, string order)
		{
			var list = service.SelAll(false, where, order);

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}

        #endregion

        #region Post, Put, Delete

        [Authorize]
        public System.Net.Http.HttpResponseMessage Post(Calorias varCalorias)
		{
			if (ModelState.IsValid)
			{
				// Replaced by the new key before the OK response; on ServiceException the method
				// returns early, so "-1" is not sent from this path.
				var result = "-1";
                try
                {
					// The key comes back as a string and is converted to an int again for the log
					// entry; an insert returning 57 logs record id 57 and responds with "57".
					result = Convert.ToString(service.Insert(varCalorias));

                    // The success entry carries the new key, the INSERT type, the procedure name
                    // and the request body serialized as JSON.
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsCalorias", new JavaScriptSerializer().Serialize(varCalorias), true, null);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {

                    // Uses 0 as the record id because no key was produced; the exception message
                    // is also returned to the client with status 500.
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCalorias", new JavaScriptSerializer().Serialize(varCalorias), false, ex.Message);

                    serviceBitacora.Insert(varBitacora);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Collects every model-binding error across all fields, falling back to the
				// exception message when ErrorMessage is empty; two errors give a two-item list,
				// joined with commas for the log.
				var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // Registramos en bitácora el error.
                var varBitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsCalorias", new JavaScriptSerializer().Serialize(varCalorias), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varBitacoraError);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
			}
		}

		[Authorize]
		[HttpPut]
		public System.Net.Http.HttpResponseMessage Put(int id, Calorias varCalorias)
		{
			// Also requires the route id to match the body's Clave; a mismatch alone lands in the
			// 400 branch, whose error list holds only ModelState errors and may then be empty.
			if (ModelState.IsValid && id == varCalorias.Clave)
			{
				var result = "-1";

                try
                {
					// The service's update result is converted to a string and becomes the
					// response body.
					result = Convert.ToString(service.Update(varCalorias));

                    // Logged under the route id, which equals Clave at this point.
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalorias", new JavaScriptSerializer().Serialize(varCalorias), true, null);
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalorias", new JavaScriptSerializer().Serialize(varCalorias), false, ex.Message);
                    serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The failure entry keeps the route id even when it differs from the body's Clave.
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalorias", new JavaScriptSerializer().Serialize(varCalorias), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }
		}

		[Authorize]
		[HttpDelete]
		public System.Net.Http.HttpResponseMessage Delete(int id)
		{
			var result = "-1";

			try
			{
				// The delete result is returned as a string, as in Post and Put.
				result = Convert.ToString(service.Delete(id));

				// The log payload is the serialized id, since no entity body exists for a delete.
				var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCalorias", new JavaScriptSerializer().Serialize(id), true, null);
				serviceBitacora.Insert(varBitacora);
			}
			catch (ServiceException ex)
			{
				var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelCalorias", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(varBitacora);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        [HttpPut]
        public System.Net.Http.HttpResponseMessage Put_Datos_Generales(Calorias varCalorias_Datos_Generales)
        {
			// No ModelState check and no route id here: the key for logging comes only from the
			// body's Clave, and the entry reuses the procedure name of the full update.
			string result = "-1";
            try
            {
				result = Convert.ToString(service.Update_Datos_Generales(varCalorias_Datos_Generales));
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varCalorias_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalorias", new JavaScriptSerializer().Serialize(varCalorias_Datos_Generales), true, null);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varCalorias_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdCalorias", new JavaScriptSerializer().Serialize(varCalorias_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        public System.Net.Http.HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with one row and a where clause built from the id, for
            // example "Calorias.Clave='7'"; First throws InvalidOperationException when nothing
            // matches.
            Calorias ent = service.ListaSelAll(1, 1, "Calorias.Clave='" + id + "'", "").Caloriass.First();
            // Copies only Clave and Cantidad, so every other field in the response keeps its
            // default value.
            Calorias entOut = new Calorias()
            {
                Clave = ent.Clave, Cantidad = ent.Cantidad
            };
            return Request.CreateResponse(HttpStatusCode.OK, entOut, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public System.Net.Http.HttpResponseMessage CaloriasGenerateID()
        {
            // An empty entity is inserted only to obtain a new key, which is returned to the
            // caller.
            var ent = new Calorias();

            var result = "-1";

			try
			{
                result = Convert.ToString(this.service.Insert(ent));

                // Logged under its own procedure name so key generation can be told apart from a
                // normal Post in the log.
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_CaloriasGenerateID", new JavaScriptSerializer().Serialize(ent), true, null);
                serviceBitacora.Insert(varBitacora);
            }
			catch (ServiceException ex)
			{
                var varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_CaloriasGenerateID", new JavaScriptSerializer().Serialize(ent), false, ex.Message);

                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }       






        #region Tunnel Methods

        /// <summary>
        /// Carries no [Authorize] attribute; the inner call authenticates with a header built from
        /// the user and password query values.
        /// </summary>
        [System.Web.Http.HttpGet]
        public System.Net.Http.HttpResponseMessage GetAllTunnel(string user, string password)
        {

            var webClient = new System.Net.WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };

            // Plain string concatenation with no separator, so DBBaseURL must end with "/"; a
            // non-success reply makes DownloadString throw WebException, which propagates.
            string jsonResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            // The inner JSON is deserialized into entities and then serialized again by this API's
            // JSON formatter.
            List<Zalrimex.Core.Classes.Calorias.Calorias> varCalorias = jsonSerializer.Deserialize<List<Zalrimex.Core.Classes.Calorias.Calorias>>(jsonResult);
            var msg = Request.CreateResponse(System.Net.HttpStatusCode.OK, varCalorias, Configuration.Formatters.JsonFormatter);
            return msg;
        }

        [System.Web.Http.HttpGet]
        public System.Net.Http.HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new System.Net.WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            string jsonResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            Zalrimex.Core.Classes.Calorias.Calorias varCalorias = jsonSerializer.Deserialize<Zalrimex.Core.Classes.Calorias.Calorias>(jsonResult);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varCalorias, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public System.Net.Http.HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var webClient = new System.Net.WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };
            // Where and Order are escaped and appended only when non-empty, so the inner endpoint
            // falls back to its "" defaults; Where "Clave=3" becomes "&Where=Clave%3D3".
            string jsonResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The inner JSON is passed back unparsed as text/plain rather than through the JSON
            // formatter.
            return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new System.Net.Http.StringContent(jsonResult, Encoding.UTF8, "text/plain")
            };
        }

        [System.Web.Http.HttpPost]
        public System.Net.Http.HttpResponseMessage PostTunnel(Calorias emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the inner Post can bind it to a Calorias object.
            webClient.Headers["Content-Type"] = "application/json";
            var data = new JavaScriptSerializer().Serialize(emp);
            // The inner response body is a JSON string; it is serialized again as a string before
            // being returned.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public System.Net.Http.HttpResponseMessage PutTunnel(Calorias emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var data = new JavaScriptSerializer().Serialize(emp);
            // The id in the URL is taken from emp.Clave, so it matches the body and passes Put's
            // id check.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public System.Net.Http.HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion




        #endregion
    }
}
