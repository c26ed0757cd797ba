/*
 * Serves HTTP endpoints for reading and changing Marca records, passing each call to IMarcaService
 * and returning the result as JSON. Each write endpoint also adds a log entry through
 * ISpartan_Bitacora_SQLService, built by BitacoraHelper.GetBitacora, after the service call. It
 * does this both when the call succeeds and when it throws ServiceException. A ServiceException
 * becomes a 500 response carrying the exception message. The Tunnel endpoints take a user and
 * password, get authentication headers from TokenManager, and repeat the same call over HTTP
 * against baseApi plus ApiControllerUrl, then relay the reply.
 */
using Zalrimex.Core.Classes.Marca;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Marca;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using System.Configuration;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services are supplied through the constructor, and every endpoint depends on them.
    /// </summary>
    public class MarcaController : BaseApiController
    {
        IMarcaService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier argument to every GetBitacora call in this class, so all
        /// log entries written here share it.
        /// </summary>
        static int object_id = 43971;
		/// <summary>
		/// Static, so all instances share it; each constructor call assigns it again. The Tunnel
		/// methods append it to baseApi to reach this same controller's routes.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
		public string baseApi;
        public MarcaController(IMarcaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
			// The DBBaseURL setting must exist, because a missing key gives null and ToString then
			// throws, which stops the controller from being constructed. No separator is added
			// before ApiControllerUrl, so the setting needs its trailing slash.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Marca";
		}
		
		
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever the service returns, null included, is serialised with status 200.
            Marca oMarca = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, oMarca, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Marca> lstMarca = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstMarca, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page is fetched first, and the total is then counted with the same filter but
            // without paging. So RowCount can be larger than the rows in the page: for example, 10
            // rows returned with a RowCount of 35.
            MarcaPagingModel modelPaging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            modelPaging.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, modelPaging, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Marca> lstMarca = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstMarca, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as GetAll() but passes the caller's where and order text through to the
            // service.
            IList<Marca> lstMarca = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lstMarca, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Marca varMarca)
        {

            // When model binding or validation fails, the request never reaches the service and
            // goes to the else branch.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // Only ServiceException is caught below, so any other exception from Insert or
                    // from the Convert calls reaches the framework without a log entry.
                    result = Convert.ToString(service.Insert(varMarca));

					// The key returned by Insert is converted back to an int so the log entry
					// records the new record's id.
					var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMarca", new JavaScriptSerializer().Serialize(varMarca), true);
					serviceBitacora.Insert(BitacoraInsInsert);
				}
				catch (ServiceException ex)
				{
                    /*Bitacora*/
					var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMarca", new JavaScriptSerializer().Serialize(varMarca), true);
					// No key exists after a failed insert, so the entry is logged with record id
					// 0.
					serviceBitacora.Insert(BitacoraInsInsert);

					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

                // On success the body is the new key as a JSON string, for example "15".
                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Return the validation errors in the response.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                /*Bitacora*/
				var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMarca", new JavaScriptSerializer().Serialize(varMarca), false, String.Join(",", errors.ToArray()));
				// The validation messages are joined with commas into the log entry; for example,
				// errors A and B are stored as "A,B".
				serviceBitacora.Insert(BitacoraInsInsert);


				// The client receives the separate messages as a JSON array with status 400.
				return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Marca varMarca)
        {
            // The route id must equal the body's Clave. If they differ while the model is valid,
            // the else branch still answers 400, but with an empty error list.
            if (ModelState.IsValid && id.Equals(varMarca.Clave))
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varMarca));

					// The route id, which matches Clave at this point, is used as the logged
					// record id.
					var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMarca", new JavaScriptSerializer().Serialize(varMarca), true);
					serviceBitacora.Insert(BitacoraInsInsert);
				}
				catch (ServiceException ex)
				{
                    var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMarca", new JavaScriptSerializer().Serialize(varMarca), false, ex.Message);
                    serviceBitacora.Insert(BitacoraInsInsert);
					
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}

                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Return the validation errors in the response.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				// The update is logged as failed, together with the joined validation messages.
				var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMarca", new JavaScriptSerializer().Serialize(varMarca), false, String.Join(",", errors.ToArray()));
				serviceBitacora.Insert(BitacoraInsInsert);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // The id alone is the log payload, serialised as a bare JSON number.
                result = Convert.ToString(service.Delete(id));

                var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMarca", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(BitacoraInsInsert);
            }
            catch (ServiceException ex)
            {
                var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMarca", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(BitacoraInsInsert);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Marca varMarca_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, this path performs no ModelState or route id check. The record is
                // identified only by the body's Clave, which is also the logged id.
                result = Convert.ToString(service.Update_Datos_Generales(varMarca_Datos_Generales));

				var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, varMarca_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMarca", new JavaScriptSerializer().Serialize(varMarca_Datos_Generales), true);
				serviceBitacora.Insert(BitacoraInsInsert);

			}
            catch (ServiceException ex)
            {
                var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, varMarca_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMarca", new JavaScriptSerializer().Serialize(varMarca_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(BitacoraInsInsert);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with a one-row page and a filter built from the id; for
            // example, id 7 gives the filter Marca.Clave='7'. First throws
            // InvalidOperationException when no row matches, and that exception is not caught.
            Marca oMarca = service.ListaSelAll(1, 1, "Marca.Clave='" + id.ToString() + "'", "").Marcas.First();
            // Only Clave and Descripcion are copied, so every other property of the response keeps
            // its default value.
            Marca oMarca_Datos_Generales = new Marca();
            oMarca_Datos_Generales.Clave = oMarca.Clave;
            oMarca_Datos_Generales.Descripcion = oMarca.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, oMarca_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage MarcaGenerateID()
        {
            Marca oMarca = new Marca();
            string result = "-1";
            try
            {
                // Inserts a Marca with default values so that the service issues a new key, which
                // is returned to the caller.
                result = Convert.ToString(service.Insert(oMarca));

				var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MarcaGenerateID", new JavaScriptSerializer().Serialize(oMarca), true);
				serviceBitacora.Insert(BitacoraInsInsert);
			}
			catch (ServiceException ex)
			{
                var BitacoraInsInsert = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MarcaGenerateID", new JavaScriptSerializer().Serialize(oMarca), true);
                serviceBitacora.Insert(BitacoraInsInsert);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

            return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }



		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// The caller's credentials are turned into headers for the remote call; this
			// controller performs no authorization of its own.
			WebClient wClient = new WebClient();
			wClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// A non-success reply makes DownloadString throw WebException, which this method does
			// not catch.
			string s = wClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			// The reply is parsed into Marca objects and serialised again with the Web API JSON
			// formatter.
			List<Marca> res = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Marca>>(s);

			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
		}
		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			WebClient wClient = new WebClient();
			wClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Calls the remote Get endpoint with the same id as a query argument.
			string s = wClient.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
			Marca res = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Marca>(s);

			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
		}
		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			WebClient wClient = new WebClient();
			wClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// Sets how the reply bytes are decoded; without it, non-ASCII text in the paged data
			// could be decoded wrongly.
			wClient.Encoding = Encoding.UTF8;

			// The paging values are always sent, while Where and Order are added only when
			// non-empty and are escaped first; for example, "A = 1" becomes A%20%3D%201.
			string s = wClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll"
				+ "?startRowIndex=" + startRowIndex.ToString()
				+ "&maximumRows=" + maximumRows.ToString()
				+ (String.IsNullOrEmpty(Where) ? "" : "&Where=" +  Uri.EscapeDataString(Where))
				+ (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
				
				
				// The remote reply is passed on unparsed as plain text, so callers receive exactly
				// the paging JSON that the remote ListaSelAll produced.
				return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(s, Encoding.UTF8, "text/plain") };
		}

		[HttpPost]
		public HttpResponseMessage PostTunnel(Marca emp, string user, string password)
		{
			WebClient obWebClient = new WebClient();
			obWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// The remote Post binds its Marca from a JSON body, so the content type has to say so.
			obWebClient.Headers["Content-Type"] = "application/json";
			string jsonVariable = new JavaScriptSerializer().Serialize(emp);
			// The remote reply, the new key or an error body, is wrapped as a JSON string rather
			// than parsed.
			string response = obWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonVariable);

			return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpPut]
		public HttpResponseMessage PutTunnel(Marca emp, string user, string password)
		{
			WebClient obWebClient = new WebClient();
			obWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			obWebClient.Headers["Content-Type"] = "application/json";
			string jsonVariable = new JavaScriptSerializer().Serialize(emp);
			// The Id query value is taken from emp.Clave, so the remote Put's check that the route
			// id equals Clave passes.
			string response = obWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Clave.ToString()), "PUT", jsonVariable);

			return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			WebClient obWebClient = new WebClient();
			obWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
			obWebClient.Headers["Content-Type"] = "application/json";

			// DELETE is sent with an empty body, and the id travels only in the query string.
			string response = obWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", "");
			return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}
    }
}
