/*
 * Serves authorized HTTP endpoints that read, page, insert, update and delete Dashboard_Status
 * records through the injected status service. Every write endpoint then writes an audit row
 * through serviceBitacora, whether the write succeeded, the service threw a ServiceException, or
 * model validation failed. Each audit row is built by BitacoraHelper from the request, the fixed
 * object_id, the record key, the operation type, a procedure name and the JSON of the payload. The
 * Tunnel region forwards calls to this same controller at a remote address made of baseApi plus
 * ApiControllerUrl, using an authentication header built from a caller-supplied user and password.
 * The constructor sets both address parts, so the tunnel methods rely on it having run.
 */
using oAuth.WebApi;
using oAuth.WebApi.Helpers;

using System;
using System.Net.Http;
using System.Web.Http;

using xmlns = Zalrimex.Services.Dashboard_Status;
using System.Net;
using Zalrimex.Services.Dashboard_Status;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Script.Serialization;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.IdentityModel.Tokens;
using System.Configuration;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Dashboard_Status;
namespace Zalrimex.WebApi.Controllers
{
    public class Dashboard_StatusController : BaseApiController
    {
		/// <summary>
		/// Every non-tunnel endpoint gets its data from this service and does no lookup of its own.
		/// </summary>
		private xmlns.IDashboard_StatusService service;
        /// <summary>
        /// Gets one audit row per write attempt, for success, for a ServiceException and for a
        /// model validation failure alike.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// If the DBBaseURL key is missing, the indexer returns null and the ToString call makes
		/// the constructor throw.
		/// </summary>
		public string baseApi;
		/// <summary>
		/// Static, so all instances share it, and each construction writes the same value again. It
		/// is joined straight after baseApi, so baseApi must end with a separator to form addresses
		/// such as "&lt;base&gt;/api/Dashboard_Status/GetAll".
		/// </summary>
		public static string ApiControllerUrl { get; set; }
		/// <summary>
		/// Passed unchanged as the first identifying number of every audit record this controller
		/// writes.
		/// </summary>
		static int object_id = 40175;
		/// <summary>
        /// Constructor para el Controller del API, recibe la clase del service para poder utilizarlo.
        /// </summary>
        /// <param name="service">Es la clase del Service de la clase Dashboard_Status</param>
        public Dashboard_StatusController(xmlns.IDashboard_StatusService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Dashboard_Status";
		}



		[System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage Get(short id)
		{
			// Returns 200 with whatever the service yields, because no not-found check is made
			// here.
			var emp = service.GetByKey(id, false);
			return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage GetAll()
		{
			var lst = service.SelAll(false);
			return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
		}
		[System.Web.Http.AuthorizeAttribute()]
		[System.Web.Http.HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex,int maximumRows, string where = "" , string order = "")
		{
			// Gets one page from the service and then overwrites RowCount with a separate count
			// that uses the same filter, so a client can work out the number of pages. For
			// example, maximumRows=10 with 35 matching rows returns at most 10 items with RowCount
			// 35. The order argument has no effect on the count.
			var lst = service.ListaSelAll(startRowIndex,maximumRows, where, order);
            lst.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
		}
		[System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage GetAllComplete()
		{
			var lst = service.SelAllComplete(false);
			return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
		}
		/// <summary>
		/// Shares the name of the parameterless GetAll, so Web API routing picks this overload when
		/// where and order are present in the query.
		/// </summary>
		[System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage GetAll(string where, string order)
		{
			var lst = service.SelAll(false, where, order);
			return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
		}

	    [System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage Post(Dashboard_Status varDashboard_Status)
		{
			Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL;
			// Invalid models skip the service call and go to the error branch, which also writes
			// an audit row.
			if (this.ModelState.IsValid)
			{

				// Only the service's returned key replaces this placeholder, because the catch
				// returns before strResult could be sent.
				var strResult = "-1";
				try
				{
					// The service result goes to a string and then back to an int for the audit
					// key. Only ServiceException is caught below, so any other exception, such as
					// a non-numeric key at Convert.ToInt32, escapes without an audit row.
					strResult = Convert.ToString(service.Insert(varDashboard_Status));
                    varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_InsDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);

				}
				catch (ServiceException sex)
				{
                    // No key came back from the service, so the audit row is keyed with 0.
                    varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), true);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Flattens every model-state error into one list, using ErrorMessage when it is
				// non-empty and the exception text otherwise. For example, a conversion error with
				// an empty message adds its exception's message.
				var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The errors are joined with commas into the audit row, and the false flag marks
                // the attempt as failed.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQLErrors = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), false, string.Join(",", errorList));
				serviceBitacora.Insert(varSpartan_Bitacora_SQLErrors);
				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}
		}

	    [System.Web.Http.AuthorizeAttribute()]
		[System.Web.Http.HttpPut]
		public HttpResponseMessage Put(short id, Dashboard_Status varDashboard_Status)
		{
			Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL;
			// The route id must equal the body's Status_Id. A mismatch takes the 400 branch even
			// when the model is valid. For example, id=3 with Status_Id=4 returns 400 with an
			// empty errorList.
			if (this.ModelState.IsValid && id == varDashboard_Status.Status_Id)
			{
				
				var strResult = "-1";
				try
				{
					strResult = Convert.ToString(service.Update(varDashboard_Status));
					 varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), true);
					serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				}
				catch (ServiceException sex)
				{
					 // Unlike the success path, this row carries the false flag and the service's
					 // message.
					 varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), false, sex.Message);
					serviceBitacora.Insert(varSpartan_Bitacora_SQL);

					return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
				}

				return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
				 var varSpartan_Bitacora_SQLErrors = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status), false, string.Join(",", errorList));
				serviceBitacora.Insert(varSpartan_Bitacora_SQLErrors);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}
		}

	    [System.Web.Http.AuthorizeAttribute()]
		[System.Web.Http.HttpDelete]
		public HttpResponseMessage Delete(short id)
		{
			// No model state is checked here, and the only audited payload is the serialized id.
			Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL;
			var strResult = "-1";
			try
			{
				strResult = Convert.ToString(service.Delete(id));
				 varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDashboard_Status", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);
			}
			catch (ServiceException sex)
			{
				 varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDashboard_Status", new JavaScriptSerializer().Serialize(id), false, sex.Message);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.AuthorizeAttribute()]
		[System.Web.Http.HttpPut]
				public HttpResponseMessage Put_Datos_Generales(Dashboard_Status varDashboard_Status_Datos_Generales)
		{
						// Takes no id argument and does no ModelState check, so the key comes only
						// from the body's Status_Id. The audit uses the same procedure name as
						// Put.
						Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL;
			var strResult = "-1";
			try
			{
				strResult = Convert.ToString(service.Update_Datos_Generales(varDashboard_Status_Datos_Generales));
				varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varDashboard_Status_Datos_Generales.Status_Id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status_Datos_Generales), true);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);

			}
			catch (ServiceException sex)
			{
				varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varDashboard_Status_Datos_Generales.Status_Id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDashboard_Status", new JavaScriptSerializer().Serialize(varDashboard_Status_Datos_Generales), false, sex.Message);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.AuthorizeAttribute()]
		public HttpResponseMessage Get_Datos_Generales(short id)
		{
            // Asks for a one-row page filtered on Status_Id and takes its first item. When no row
            // matches, First throws InvalidOperationException.
            Dashboard_Status Dashboard_Status_Datos_Generales = service.ListaSelAll(1, 1, "Dashboard_Status.Status_Id='" + id + "'", "").Dashboard_Statuss.First();

            // Only Status_Id and Description are copied, so every other field of the reply keeps
            // its default value.
            Dashboard_Status varDashboard_Status = new Dashboard_Status();
            varDashboard_Status.Status_Id = Dashboard_Status_Datos_Generales.Status_Id;
            varDashboard_Status.Description = Dashboard_Status_Datos_Generales.Description;
			return Request.CreateResponse(HttpStatusCode.OK, varDashboard_Status, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.AuthorizeAttribute()]
		[System.Web.Http.HttpGet]
		public HttpResponseMessage Dashboard_StatusGenerateID()
		{
			Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL varSpartan_Bitacora_SQL;
			// Inserts an empty entity only to get a fresh key from the service and returns that
			// key as the body. The audit rows carry their own procedure name.
			var varDashboard_Status = new Dashboard_Status();
			var strResult = "-1";
			try
			{
				strResult = Convert.ToString(service.Insert(varDashboard_Status));
				varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_Dashboard_StatusGenerateID", new JavaScriptSerializer().Serialize(varDashboard_Status), true);
				serviceBitacora.Insert(varSpartan_Bitacora_SQL);
			}
			catch (ServiceException sex)
			{
				// No key was obtained, so the audit row is keyed with 0, matching Post's failure
				// path.
				varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Dashboard_StatusGenerateID", new JavaScriptSerializer().Serialize(varDashboard_Status), true);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
		}

		#region Tunnel

		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
            // Unlike the endpoints above, the tunnel methods have no Authorize attribute. They
            // authenticate to the remote API with a header built from the user and password they
            // are given. A WebException from the remote call is not caught and propagates.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
			string json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			// The remote JSON is turned into objects and then serialized again by this API's JSON
			// formatter.
			var root = new JavaScriptSerializer().Deserialize<List<Dashboard_Status>>(json);
			return Request.CreateResponse(HttpStatusCode.OK, root, Configuration.Formatters.JsonFormatter);

		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetTunnel(short id, string user, string password)
		{
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
			string json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
			var root = new JavaScriptSerializer().Deserialize<Dashboard_Status>(json);
			return Request.CreateResponse(HttpStatusCode.OK, root, Configuration.Formatters.JsonFormatter);

		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF8, and the others keep WebClient's default encoding.
            client.Encoding = System.Text.Encoding.UTF8;
			// Where and Order are appended only when non-empty and are percent-escaped first. For
			// example, Where "Status_Id = 5" becomes "&Where=Status_Id%20%3D%205".
			string json = client.DownloadString(
				baseApi + ApiControllerUrl + "/ListaSelAll?" + "startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
				(string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
				(string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
				);
			// The remote JSON is passed through as text/plain without being parsed again.
			return new HttpResponseMessage(HttpStatusCode.OK)
			{
                Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain")
			};
		}

		[System.Web.Http.HttpPost]
		public HttpResponseMessage PostTunnel(Dashboard_Status emp, string user, string password)
		{
			var method = "POST";
			var serviceURL = baseApi + ApiControllerUrl;
			System.Net.WebClient Client = new System.Net.WebClient();
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			Client.Headers["Content-Type"] = "application/json";
			string json = new JavaScriptSerializer().Serialize(emp);
			// Sends the serialized entity to the remote Post action. The reply body comes back as
			// a single JSON string value, not as parsed content.
			string result = Client.UploadString(new Uri(serviceURL + "/Post"), method, json);
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpPut]
		public HttpResponseMessage PutTunnel(Dashboard_Status emp, string user, string password)
		{
			var method = "PUT";
			var serviceURL = baseApi + ApiControllerUrl;
			System.Net.WebClient Client = new System.Net.WebClient();
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			Client.Headers["Content-Type"] = "application/json";
			string json = new JavaScriptSerializer().Serialize(emp);
			// The Id in the query comes from the same entity as the body, so the remote Put's
			// check that the id matches Status_Id holds.
			string result = Client.UploadString(new Uri(serviceURL + "/Put?Id=" + emp.Status_Id), method, json);
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpDelete]
		public HttpResponseMessage DeleteTunnel(short id, string user, string password)
		{
			var method = "DELETE";
			var serviceURL = baseApi + ApiControllerUrl;
			System.Net.WebClient Client = new System.Net.WebClient();
			Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			Client.Headers["Content-Type"] = "application/json";
			// Sends a DELETE with an empty body. The Content-Type header set above still goes out
			// with it.
			string result = Client.UploadString(new Uri(serviceURL + "/Delete?id=" + id), method, "");
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		#endregion
    }
}
