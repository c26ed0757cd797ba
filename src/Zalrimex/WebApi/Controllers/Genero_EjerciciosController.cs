/*
 * Serves Genero_Ejercicios records through ASP.NET Web API. Authorized actions read, page, insert,
 * update and delete records through the injected IGenero_EjerciciosService, and each authorized
 * write also records an entry through the Spartan_Bitacora_SQL service, built by BitacoraHelper
 * with the static object_id. Reads return the service result as JSON with status 200. Writes
 * return the service result as a string, or 500 with the ServiceException message, or 400 with
 * model-state messages. The Tunnel actions take a user and password, get an authentication header
 * from TokenManager, call this controller's own routes under the configured DBBaseURL through
 * WebClient, and relay the reply.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Configuration;
using System.Web.Script.Serialization;
using Zalrimex.Services.Genero_Ejercicios;
using Zalrimex.Core.Classes.Genero_Ejercicios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Helpers = oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
	
	///<summary>
	///Controller class for Genero_Ejercicios
	///</summary>
	public class Genero_EjerciciosController : BaseApiController
	{
//--------------------------------------------------------------
//   Declare Services Variables
//--------------------------------------------------------------
private IGenero_EjerciciosService service;
/// <summary>
/// Receives one log entry per authorized write attempt, whether it succeeded or failed.
/// </summary>
private ISpartan_Bitacora_SQLService serviceBitacora;
public string baseApi;

/// <summary>
/// Static, so all instances share it; every constructor call resets it, and the tunnel actions
/// append it to baseApi with no separator, so DBBaseURL must end with a slash.
/// </summary>
public static string ApiControllerUrl { get; set; }

		public Genero_EjerciciosController(IGenero_EjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
		this.service = service;
		this.serviceBitacora = bitacoraService;
		// AppSettings returns null for a missing key, so ToString throws here and the controller
		// cannot be built without DBBaseURL.
		this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
		ApiControllerUrl = "api/Genero_Ejercicios";
        }

 /// <summary>
 /// Passed as the object identifier in every log entry this controller writes.
 /// </summary>
 static  int object_id = 44607;	
 [Authorize]
		// GET /api/Genero_Ejercicios/5
		public HttpResponseMessage Get(int id)
		{
            Genero_Ejercicios varGenero_Ejercicios = this.service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK,varGenero_Ejercicios, Configuration.Formatters.JsonFormatter);
		}


 [Authorize]
		// GET /api/Genero_Ejercicios
		public HttpResponseMessage GetAll()
		{
            IList<Genero_Ejercicios> lstGenero_Ejercicios = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstGenero_Ejercicios, Configuration.Formatters.JsonFormatter);
		}

 [Authorize]
        [HttpGet]
		// GET /api/Genero_Ejercicios
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
             // The page and the total count are fetched with the same where filter, so RowCount
             // reflects the whole filtered set rather than just this page.
             Genero_EjerciciosPagingModel info = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
                // Overwrites whatever RowCount the paging call returned.
                info.RowCount = this.service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, info, Configuration.Formatters.JsonFormatter);
		}
        		// GET /api/Genero_Ejercicios
 [Authorize]
		public HttpResponseMessage GetAllComplete() 
		{
            IList<Genero_Ejercicios> lstGenero_Ejercicios = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstGenero_Ejercicios, Configuration.Formatters.JsonFormatter);
		}
     // GET /api/Genero_Ejercicios
 [Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
            // The where and order strings go to the service unchanged.
            IList<Genero_Ejercicios> lstGenero_Ejercicios = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstGenero_Ejercicios, Configuration.Formatters.JsonFormatter);
		}

 [Authorize]
		// POST /api/Genero_Ejercicios
		public HttpResponseMessage Post(Genero_Ejercicios varGenero_Ejercicios)
		{
			if (ModelState.IsValid)
			{
				string result = "-1";
				try
				{
					// The logged key is parsed back from this string with Convert.ToInt32, so the
					// insert result must be an integer id; a non-numeric result raises
					// FormatException, which the ServiceException handler does not catch.
					result = System.Convert.ToString(this.service.Insert(varGenero_Ejercicios));
					var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), true);
					serviceBitacora.Insert(bitacora);
				}
				catch (ServiceException e)
				{
					// No id was obtained, so the entry is logged under key 0 and only the
					// exception message reaches the client.
					var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), true);
					serviceBitacora.Insert(bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}
				return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			}

			// Gathers every model-state error, falling back to the exception message when
			// ErrorMessage is empty, as it is for binding failures; the list is joined with commas
			// for the log and returned whole as the 400 body.
			List<string> list = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
			var bitacora1 = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), false, string.Join(",", list.ToArray()));
			serviceBitacora.Insert(bitacora1);
		return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, list);
		}

 [Authorize]
 [HttpPut]
		// PUT /api/Genero_Ejercicios/5
		public HttpResponseMessage Put(int id, Genero_Ejercicios varGenero_Ejercicios)
		{
 			// The route id must equal the body's Folio. With id 5 and Folio 6 on an otherwise
 			// valid model, control reaches the 400 branch with an empty error list.
 			if (ModelState.IsValid && id == varGenero_Ejercicios.Folio)
			{
				string result = "-1";
				try
			    {
					result = System.Convert.ToString(this.service.Update(varGenero_Ejercicios));
					var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), true);
					serviceBitacora.Insert(bitacora);
			 	}
				catch (ServiceException e)
				{
					// Unlike the success entry, this one is flagged false and carries the
					// exception message.
					var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), false, e.Message);
					serviceBitacora.Insert(bitacora);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message); 
				}
				return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
			}

			List<string> list = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
			var bitacora1 = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), false, string.Join(",", list.ToArray()));
			serviceBitacora.Insert(bitacora1);
			 return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, list);
		}

		[HttpDelete]
		[Authorize]
		public HttpResponseMessage Delete(int id)
		{
			// Stays "-1" only until the service answers; a ServiceException returns early, so the
			// OK response never carries it.
			string result = "-1";
			try
			{
				result = System.Convert.ToString(this.service.Delete(id));
				// The id alone is serialized as the logged payload, for example 7 becomes the text
				// 7.
				var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelGenero_Ejercicios", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException e)
			{
				var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelGenero_Ejercicios", new JavaScriptSerializer().Serialize(id), false, e.Message);
				serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message); 
			}
			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}
		
		// PUT /api/Genero_Ejercicios/
 [Authorize]
 [HttpPut]
public HttpResponseMessage Put_Datos_Generales(Genero_Ejercicios varGenero_Ejercicios_Datos_Generales)
{
	string result = "-1";
	try {
		// Skips the ModelState and id checks; the logged key comes from the body's Folio, and the
		// entry uses the same procedure name as Put.
		result = System.Convert.ToString(this.service.Update_Datos_Generales(varGenero_Ejercicios_Datos_Generales));
		var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varGenero_Ejercicios_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios_Datos_Generales), true);
		serviceBitacora.Insert(bitacora);
	} catch (ServiceException e) {
		var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varGenero_Ejercicios_Datos_Generales.Folio, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdGenero_Ejercicios", new JavaScriptSerializer().Serialize(varGenero_Ejercicios_Datos_Generales), false, e.Message);
		serviceBitacora.Insert(bitacora);
		return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
	}
	return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
}

 [Authorize]
		// GET /api/Genero_Ejercicios/
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Asks for a one-row page filtered on Folio; id 7 gives the filter
			// Genero_Ejercicios.Folio='7'. First throws InvalidOperationException when no row
			// matches.
			Genero_Ejercicios varGenero_Ejercicios_Datos_Generales = service.ListaSelAll(1, 1, "Genero_Ejercicios.Folio='" + id + "'", "").Genero_Ejercicioss.First();

			// Only Folio and Descripcion are copied, so every other property in the reply keeps
			// its default value.
			Genero_Ejercicios list = new Genero_Ejercicios();
			list.Folio = varGenero_Ejercicios_Datos_Generales.Folio;
			list.Descripcion = varGenero_Ejercicios_Datos_Generales.Descripcion;

			return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
		}

 [Authorize]
 [HttpGet]
		// GET /api/Genero_Ejercicios
		public HttpResponseMessage Genero_EjerciciosGenerateID()
		{
			// An entity with no values set is inserted only to obtain a new key from the service,
			// and that key is the response.
			Genero_Ejercicios varGenero_Ejercicios = new Genero_Ejercicios {//Generate ID
			};

			string result = "-1";
			try
			{
				// As in Post, the result must parse as an integer for the log entry.
				result = System.Convert.ToString(this.service.Insert(varGenero_Ejercicios));
				var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Genero_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), true);
					serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException e)
			{
				var bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Genero_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varGenero_Ejercicios), true);
					serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		//TUNNEL - FRONT
		[HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// Calls GetAll on this same API and parses the JSON into a list before serializing it
			// again with the JSON formatter.
			string apiUrl = baseApi + ApiControllerUrl + "/GetAll";
			var client = new WebClient();
			// Replacing Headers makes the outgoing request carry only the header built from the
			// supplied credentials.
			client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			// A failed remote call surfaces as a WebException, which is not caught here and
			// propagates out of the action.
			String json = client.DownloadString(apiUrl);
			var info = new JavaScriptSerializer().Deserialize<List<Genero_Ejercicios>>(json);
			return Request.CreateResponse(HttpStatusCode.OK, info, Configuration.Formatters.JsonFormatter);
		}

		[HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			// The inner call targets Get with the id in the query string.
			string apiUrl = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
			var client = new WebClient();
			client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			String json = client.DownloadString(apiUrl);
			var info = new JavaScriptSerializer().Deserialize<Genero_Ejercicios>(json);
			return Request.CreateResponse(HttpStatusCode.OK, info, Configuration.Formatters.JsonFormatter);
		}

		[HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			// Where and Order are appended only when non-empty and are escaped with
			// EscapeDataString, so a Where of Folio=3 is sent as Folio%3D3.
			string apiUrl = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
			+ (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
			// Setting Encoding to UTF8 makes DownloadString decode non-ASCII text in the reply
			// correctly.
			var client = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
			String json = client.DownloadString(apiUrl);

			// The inner JSON is passed through unparsed as text/plain instead of being
			// deserialized and re-serialized as in the other tunnels.
			var response = new HttpResponseMessage(HttpStatusCode.OK)
			{
				Content = new StringContent(json, Encoding.UTF8, "text/plain")
			};

			return response;
		}

		[HttpPost]
		public HttpResponseMessage PostTunnel(Genero_Ejercicios emp, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			// Content-Type must be set after Headers is replaced; set before, the assignment would
			// discard it and the inner Post would not receive the body as JSON.
			webClient.Headers["Content-Type"] = "application/json";


			var dataString = new JavaScriptSerializer().Serialize(emp);
			// res is the raw text of the inner reply, and it is returned as a JSON string value,
			// so the client receives that text quoted once more.
			var res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", dataString);
			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
		}

		[HttpPut]
		public HttpResponseMessage PutTunnel(Genero_Ejercicios emp, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";


			var dataString = new JavaScriptSerializer().Serialize(emp);
			// Folio is sent as the Id query value, which satisfies Put's check that the route id
			// equals the body's Folio.
			var res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", dataString);
			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
		}

		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			var webClient = new WebClient();
			webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			webClient.Headers["Content-Type"] = "application/json";
			// UploadString needs a body, so an empty one is sent; the id travels only in the query
			// string.
			var res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
		}
	}
}
