/*
 * Exposes listing, paging, lookup, insert, update and delete endpoints for
 * Detalle_Antecedentes_Familiares records over ASP.NET Web API. Data work goes to an injected
 * service, and each write also records an audit entry through a second service. Each write
 * endpoint builds the entry with BitacoraHelper, either after the service call succeeds or after
 * it throws a ServiceException, and inserts it before answering. The "tunnel" endpoints lack the
 * Authorize attribute: they call the routes under ApiControllerUrl at the configured base URL over
 * HTTP, using a header built from the caller's user and password, and relay the reply.
 * ApiControllerUrl is static and is set by every constructor call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Configuration;
using Zalrimex.Core.Classes.Detalle_Antecedentes_Familiares;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Antecedentes_Familiares;
using System.Web.Script.Serialization;
using Formatting = System.Xml.Formatting;
using System.Security.Principal;
using System.Web.Http.Controllers;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Net.Http.Headers;
using Consumer = oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
	public class Detalle_Antecedentes_FamiliaresController : BaseApiController 
	{
		private IDetalle_Antecedentes_FamiliaresService service;
		private ISpartan_Bitacora_SQLService serviceBitacora;
		public string baseApi;
        
        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes, whatever
        /// the operation.
        /// </summary>
        static int object_id = 44341;

		/// <summary>
		/// Shared by all instances and only assigned in the constructor, so it stays null until the
		/// first controller is built.
		/// </summary>
		public static string ApiControllerUrl {get; set;}
		
		public Detalle_Antecedentes_FamiliaresController(IDetalle_Antecedentes_FamiliaresService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
			// AppSettings returns null for a missing key, so without DBBaseURL this line throws
			// and the controller cannot be constructed.
			this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Tunnel URLs are baseApi followed directly by this path with no separator added, so
            // baseApi needs its own trailing slash.
            ApiControllerUrl = "api/Detalle_Antecedentes_Familiares";
		
		}

		[Authorize]
		public HttpResponseMessage Get(int id)
		{
			// Whatever GetByKey returns, including for an id with no record, is serialized with
			// status 200.
			var item = this.service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		public HttpResponseMessage GetAll()
		{
            var lst = this.service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

		[Authorize]
		[HttpGet]
		public HttpResponseMessage ListaSelAll (int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// The service fills only the requested page here; the total row count is set
			// separately below.
			var lst = this.service.ListaSelAll (startRowIndex, maximumRows, where, order);
			// Overwrites RowCount with the count for the same filter, so the client gets the total
			// matching rows alongside one page.
			lst.RowCount = this.service.ListaSelAllCount (where);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var lst = this.service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var list = this.service.SelAll(where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

		[Authorize]
		public HttpResponseMessage Post (Detalle_Antecedentes_Familiares varDetalle_Antecedentes_Familiares)
		{
			if (ModelState.IsValid)
			{
				// The "-1" never reaches the response: a ServiceException returns early, and any
				// other exception propagates.
				string strResult = "-1";
				try
				{
					// The new key is Insert's return value; it is parsed back to an int for the
					// audit entry, so it must be convertible to Int32.
					strResult = Convert.ToString(service.Insert(varDetalle_Antecedentes_Familiares));
					var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), true);
					this.serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
					// On failure the audit entry uses record id 0 and carries the exception
					// message.
					var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), false, ex.Message);
					this.serviceBitacora.Insert(bitacora);

					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
				return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Each model error contributes its message, or the exception message when the
				// message is empty. The messages are joined with commas for the audit entry and
				// returned as a list with status 400.
				var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), false, string.Join(",", errorList.ToArray()));
				this.serviceBitacora.Insert(bitacora);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}

		}

		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put (int id, Detalle_Antecedentes_Familiares varDetalle_Antecedentes_Familiares)
		{
			// A valid body whose Folio differs from the route id also takes the else branch,
			// giving a 400 with a possibly empty error list.
			if (ModelState.IsValid && id == varDetalle_Antecedentes_Familiares.Folio ) {
				string strResult = "-1";
				try
				{
					strResult = Convert.ToString(service.Update(varDetalle_Antecedentes_Familiares));
					var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), true);
					this.serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException ex)
				{
					// Unlike Post, failures are logged under the route id rather than 0.
					var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), false, ex.Message);
					this.serviceBitacora.Insert(bitacora);

					return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
				}
                return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares), false, string.Join(",", errorList.ToArray()));
				this.serviceBitacora.Insert(bitacora);

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}

		}

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string strResult = "-1";
			try
			{
				strResult = Convert.ToString(service.Delete(id));
				// The id alone, serialized as a JSON number, is the audit payload.
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(id), true);
				this.serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				this.serviceBitacora.Insert(bitacora);

				return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Performs no model-state check and takes no route id. The body's Folio keys the audit
		/// entry, which names the same stored procedure as Put.
		/// </summary>
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put_Datos_Generales (Detalle_Antecedentes_Familiares varDetalle_Antecedentes_Familiares_Datos_Generales)
		{
			string strResult = "-1";
			try
			{
				strResult = Convert.ToString (service.Update_Datos_Generales(varDetalle_Antecedentes_Familiares_Datos_Generales));
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varDetalle_Antecedentes_Familiares_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares_Datos_Generales), true);
				this.serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varDetalle_Antecedentes_Familiares_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Antecedentes_Familiares", new JavaScriptSerializer().Serialize(varDetalle_Antecedentes_Familiares_Datos_Generales), false, ex.Message);
				this.serviceBitacora.Insert(bitacora);

				return Request.CreateResponse (HttpStatusCode.InternalServerError, ex.Message);
			}
            return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);

		}

		[Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
        
            // Asks for one row filtered on Folio. The filter is built by concatenation, but id is
            // an int, so only digits end up inside the quotes.
            Detalle_Antecedentes_Familiares[] _Detalle_Antecedentes_Familiaress = this.service.ListaSelAll (1, 1 
				, "Detalle_Antecedentes_Familiares.Folio='" + id.ToString() + "'"
				, "").Detalle_Antecedentes_Familiaress.ToArray();    
            
			// First throws InvalidOperationException when no row matches, so an unknown id does
			// not produce a normal 200 response.
			Detalle_Antecedentes_Familiares tableEntitity = _Detalle_Antecedentes_Familiaress.First();
			// Only the five fields copied below are set on the returned object; every other field
			// keeps its default.
			Detalle_Antecedentes_Familiares detalle = new Detalle_Antecedentes_Familiares();	
			
			detalle.Folio = tableEntitity.Folio;
			detalle.Enfermedad = tableEntitity.Enfermedad;
			detalle.Enfermedad_Padecimientos = tableEntitity.Enfermedad_Padecimientos;
			detalle.Parentesco = tableEntitity.Parentesco;
			detalle.Parentesco_Parentesco = tableEntitity.Parentesco_Parentesco;
			
			return Request.CreateResponse(HttpStatusCode.OK, detalle, Configuration.Formatters.JsonFormatter);
				
		}

		[Authorize]
		[HttpGet]
		public HttpResponseMessage Detalle_Antecedentes_FamiliaresGenerateID()
		{
			// A default-constructed entity is inserted, and the key Insert returns is sent back as
			// a string.
			Detalle_Antecedentes_Familiares tableEntity = new Detalle_Antecedentes_Familiares();
			string strResult = "-1";
			try
			{
				strResult =  Convert.ToString(service.Insert(tableEntity));
				// The audit entry names the GenerateID procedure even though the call goes through
				// the ordinary Insert.
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Antecedentes_FamiliaresGenerateID", new JavaScriptSerializer().Serialize(tableEntity), true);
				this.serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)   
			{
				var bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Antecedentes_FamiliaresGenerateID", new JavaScriptSerializer().Serialize(tableEntity), false, ex.Message);
				this.serviceBitacora.Insert(bitacora);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);	
			}
            return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
		}


        #region "TUNNELS"
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
			// The header collection is replaced wholesale by the one TokenManager builds from the
			// supplied credentials.
			var webClient = new System.Net.WebClient { 
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password)
			};

			// WebClient throws WebException on a non-success status, and nothing here catches it,
			// so remote errors propagate.
			string response = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");

			// The remote JSON is deserialized into entities and serialized again by this API's
			// JSON formatter.
			var emps = new JavaScriptSerializer().Deserialize<List<Detalle_Antecedentes_Familiares>>(response);
                      
			return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			var webClient = new System.Net.WebClient { 
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password)
			};

			string response = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString ());

			var emp = new JavaScriptSerializer().Deserialize<Detalle_Antecedentes_Familiares>(response);

			return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
		}

		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			// Only this tunnel sets UTF-8 decoding; the others use WebClient's default encoding.
			var webClient = new System.Net.WebClient { 
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password), 
				Encoding = Encoding.UTF8
			};

			// Where and Order are escaped and omitted when empty. For example, (1, 10, "",
			// "Folio") requests ListaSelAll?startRowIndex=1&maximumRows=10&Order=Folio.
			string response = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?" 
				+ "startRowIndex=" + startRowIndex.ToString () 
				+ "&" + "maximumRows=" + maximumRows.ToString () 
				+ (string.IsNullOrEmpty (Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) 
				+ (string.IsNullOrEmpty (Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)) 
				);
				
			// The remote body is relayed unparsed as text/plain, so the client receives exactly
			// what ListaSelAll returned.
			var lst = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
			return lst;
		}
	
		[HttpPost]
		public HttpResponseMessage PostTunnel(Detalle_Antecedentes_Familiares emp, string user, string password)
		{
			var webClient = new System.Net.WebClient {
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password)
			}; 
			// Set after the header collection is assigned, so the assignment cannot drop it.
			webClient.Headers ["Content-Type"] = "application/json";

			string postdata = new JavaScriptSerializer().Serialize(emp);

			// The remote reply is already JSON text, and it is returned as a JSON string value
			// wrapping that text.
			string response = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST",postdata);

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpPut]
		public HttpResponseMessage PutTunnel(Detalle_Antecedentes_Familiares emp, string user, string password)
		{
			var webClient = new System.Net.WebClient {
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password)
			}; 
			webClient.Headers ["Content-Type"] = "application/json";

			string postdata = new JavaScriptSerializer().Serialize(emp);

			// The query Id is taken from emp.Folio, so the remote Put's check that the id matches
			// Folio is met.
			string response = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString ()), "PUT", postdata);

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			var webClient = new System.Net.WebClient {
				Headers = Consumer.TokenManager.GetAuthenticationHeader (user, password)
			}; 
			webClient.Headers ["Content-Type"] = "application/json";

			// Sends DELETE with an empty body; the id travels only in the query string.
			string response = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString ()), "DELETE", "");

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

        #endregion

	}
}
