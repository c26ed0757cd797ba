/*
 * Exposes Estado records over HTTP, passing each call to IEstadoService and wrapping the result in
 * a JSON response. Insert, update and delete actions also write an audit entry through
 * ISpartan_Bitacora_SQLService, built by BitacoraHelper.GetBitacora; this happens on success, on a
 * ServiceException and on failed model validation. The methods ending in Tunnel have no
 * [Authorize] attribute. They take a user and password, turn them into authentication headers, and
 * call this same controller again at the base URL read from configuration. They then relay what
 * that call returns.
 */
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estado;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Configuration;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers{
public class EstadoController : BaseApiController
{
	private IEstadoService service;
	/// <summary>
	/// Static, so every instance shares it; each constructor call sets it again. The Tunnel methods
	/// append it to baseApi to build their target URLs.
	/// </summary>
	public static string ApiControllerUrl { get; set; }
	private ISpartan_Bitacora_SQLService serviceBitacora;
	public string baseApi;
	/// <summary>
	/// Passed as the object identifier in every audit entry this controller writes.
	/// </summary>
	private static int object_id = 44286;
	public EstadoController(IEstadoService service, ISpartan_Bitacora_SQLService bitacoraService)
	{
		this.service = service;
		this.serviceBitacora = bitacoraService; 
		// AppSettings returns null for a missing key, so without DBBaseURL the ToString call
		// throws and the controller cannot be built. The value must end with a slash, because
		// ApiControllerUrl has no leading one.
		this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
		ApiControllerUrl = "api/Estado";
	}
	[Authorize]
	public HttpResponseMessage Get(int id)
	{
		var lista = service.GetByKey(id, false);
		return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	public HttpResponseMessage GetAll()
	{
		var lista = service.SelAll(false);
		return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
	}
	[ HttpGet]
	[Authorize]
	public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = ""
		)
	{
		// The page comes from one service call and the total from another with the same filter, so
		// a client can work out the page count. For example, with maximumRows 10 and a RowCount of
		// 35, there are 4 pages.
		Zalrimex.Core.Classes.Estado.EstadoPagingModel lista = service.ListaSelAll(startRowIndex
			, maximumRows, where, order);
		lista.RowCount=service.ListaSelAllCount(where);
		return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	public HttpResponseMessage GetAllComplete()
	{
		var lista = service.SelAllComplete(false);
		return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
	}

	[Authorize]
	public HttpResponseMessage GetAll(string where, string order)
	{
		var lista = service.SelAll(false, where, order);
		return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	public HttpResponseMessage Post(Zalrimex.Core.Classes.Estado.Estado varEstado)
	{
		// On success, v holds the key returned by Insert and is converted back to int for the
		// audit entry. If a ServiceException occurs, the entry uses 0 as the record id and the
		// client gets a 500 with the exception text.
		if (ModelState.IsValid)
		{
			string v="-1";
			try{
				v=Convert.ToString(service.Insert(varEstado));
				Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, Convert.ToInt32(v),BitacoraHelper.TypeSql.INSERT,"sp_InsEstado",new JavaScriptSerializer().Serialize(varEstado),true);
				serviceBitacora.Insert(oSpartan_Bitacora_SQL);
			}catch(ServiceException ex){
				Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, 0,BitacoraHelper.TypeSql.INSERT,"sp_InsEstado",new JavaScriptSerializer().Serialize(varEstado),true);
				serviceBitacora.Insert(oSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError,ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK,v, Configuration.Formatters.JsonFormatter);
		}
		
		// Collects one message per model-state error. When an error has an empty ErrorMessage, the
		// message of its Exception is used instead. The messages are joined with commas for the
		// audit entry and returned as a list in the 400 body.
		var errorList = (from m in ModelState.Keys
							from err in ModelState[m].Errors
							let error = err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
							select error).ToList();
		Spartan_Bitacora_SQL hBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstado", new JavaScriptSerializer().Serialize(varEstado), false, String.Join(",", errorList.ToArray()));
		serviceBitacora.Insert(hBitacora);
		return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
	}
	[Authorize]
	[ HttpPut]
	public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Estado.Estado varEstado)
	{
		// The route id must equal the body's Clave. If the model is valid but the ids differ,
		// control falls through to the 400 path. errorList is then empty, so the client gets an
		// empty list and the audit entry has an empty error text.
		if (ModelState.IsValid && (id == varEstado.Clave ))
		{
			string v="-1";
			try{
				v=Convert.ToString(service.Update(varEstado));
				Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado", new JavaScriptSerializer().Serialize(varEstado),true);
				serviceBitacora.Insert(oSpartan_Bitacora_SQL);
			}catch(ServiceException ex){
				Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado", new JavaScriptSerializer().Serialize(varEstado),false,ex.Message);
				serviceBitacora.Insert(oSpartan_Bitacora_SQL);
				return Request.CreateResponse(HttpStatusCode.InternalServerError,ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK,v, Configuration.Formatters.JsonFormatter);
		}
	
		// Same error gathering as in Post, except that the audit entry records the route id
		// instead of 0.
		var errorList = (from m in ModelState.Keys
							from err in ModelState[m].Errors
							let error = err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
							select error).ToList();
		Spartan_Bitacora_SQL hBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado", new JavaScriptSerializer().Serialize(varEstado), false, String.Join(",", errorList.ToArray()));
		serviceBitacora.Insert(hBitacora);
		return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
	}

	[Authorize]
	[HttpDelete]
	public HttpResponseMessage Delete(int id)
	{
		// The audit payload is the serialized id, since no entity body is received.
		string v="-1";
		try{
			v=Convert.ToString(service.Delete(id));
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstado", new JavaScriptSerializer().Serialize(id),true);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
		}catch(ServiceException ex){
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstado", new JavaScriptSerializer().Serialize(id),false,ex.Message);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
			return Request.CreateResponse(HttpStatusCode.InternalServerError,ex.Message);
		}
		return Request.CreateResponse(HttpStatusCode.OK,v, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	[ HttpPut]
	public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Estado.Estado varEstado_Datos_Generales)
	{
		// Unlike Put, this runs no ModelState check and needs no route id. The audit entry takes
		// its record id from the body's Clave and logs the same procedure name as a full update.
		string v="-1";
		try{
			v=Convert.ToString(service.Update_Datos_Generales(varEstado_Datos_Generales));
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, varEstado_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado",new JavaScriptSerializer().Serialize(varEstado_Datos_Generales),true);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
		}catch(ServiceException ex){
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, varEstado_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado",new JavaScriptSerializer().Serialize(varEstado_Datos_Generales),false,ex.Message);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
			return Request.CreateResponse(HttpStatusCode.InternalServerError,ex.Message);
		}
		return Request.CreateResponse(HttpStatusCode.OK,v, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	public HttpResponseMessage Get_Datos_Generales(int id)
	{
		// Reads the record through the paging query with a one-row page and a filter on Clave. For
		// example, id 7 gives the filter Estado.Clave='7'. If no row matches, First throws
		// InvalidOperationException.
		Zalrimex.Core.Classes.Estado.Estado lProyecto = service.ListaSelAll(1, 1, "Estado.Clave='" + id.ToString() + "'" , "").Estados.First();
		// Only these four fields are copied, so every other property of the response keeps the
		// default of a new Estado.
		Zalrimex.Core.Classes.Estado.Estado Datos_Generales = new Zalrimex.Core.Classes.Estado.Estado();
		Datos_Generales.Clave=lProyecto.Clave; 
		Datos_Generales.Nombre_del_Estado=lProyecto.Nombre_del_Estado; 
		Datos_Generales.Folio_Pais=lProyecto.Folio_Pais; 
		Datos_Generales.Folio_Pais_Pais=lProyecto.Folio_Pais_Pais; 
		return Request.CreateResponse(HttpStatusCode.OK, Datos_Generales, Configuration.Formatters.JsonFormatter);
	}
	[Authorize]
	[ HttpGet]
	public HttpResponseMessage EstadoGenerateID()
	{
		// Inserts an Estado with default values and returns its new key, which gives the client an
		// id before any data is filled in.
		Zalrimex.Core.Classes.Estado.Estado varEstado = new Zalrimex.Core.Classes.Estado.Estado();
		string id="-1";
		try{
			id = Convert.ToString(service.Insert(varEstado));
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, Convert.ToInt32(id),BitacoraHelper.TypeSql.INSERT, "sp_EstadoGenerateID",new JavaScriptSerializer().Serialize(varEstado),true);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
		}catch(ServiceException ex){
			Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request,object_id, 0,BitacoraHelper.TypeSql.INSERT,"sp_EstadoGenerateID",new JavaScriptSerializer().Serialize(varEstado),true);
			serviceBitacora.Insert(oSpartan_Bitacora_SQL);
			return Request.CreateResponse(HttpStatusCode.InternalServerError,ex.Message);
		}
			
		
		return Request.CreateResponse(HttpStatusCode.OK,id, Configuration.Formatters.JsonFormatter);
	}


	[ HttpGet]
	public HttpResponseMessage GetAllTunnel(string user, string password)
	{
		Uri baseAddress = new Uri(baseApi+ ApiControllerUrl + "/GetAll");
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		string result = wc.DownloadString(baseAddress);
		// The returned JSON is deserialized into a list and then serialized again by the JSON
		// formatter.
		var list = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Estado.Estado>>(result);
		return Request.CreateResponse(HttpStatusCode.OK,list, Configuration.Formatters.JsonFormatter);
	} 
	[ HttpGet]
	public HttpResponseMessage GetTunnel(int id, string user, string password)
	{
		// The id goes in the query string of the remote Get, which needs its own authentication
		// headers from TokenManager.
		Uri baseAddress = new Uri(baseApi + ApiControllerUrl + "/Get?id="+id);
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		string result = wc.DownloadString(baseAddress);
		var list = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Estado.Estado>(result);
		return Request.CreateResponse(HttpStatusCode.OK,list, Configuration.Formatters.JsonFormatter);
	} 	
	
	[ HttpGet]
	public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
	{
		// Where and Order are escaped and left out when empty. For example, startRowIndex 1,
		// maximumRows 10 and no filter give ListaSelAll?startRowIndex=1&maximumRows=10.
		Uri baseAddress = new Uri(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		// UTF-8 is set so that non-ASCII text in the remote JSON decodes correctly.
		wc.Encoding = System.Text.Encoding.UTF8;
		string result = wc.DownloadString(baseAddress);
		// The remote JSON is passed through as text/plain without being deserialized, so RowCount
		// and the page arrive exactly as the remote call produced them.
		return new HttpResponseMessage(HttpStatusCode.OK)
		{
			Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
		};
	}
	
	[ HttpPost]
	public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Estado.Estado emp, string user, string password)
	{
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		wc.Headers["Content-Type"] = "application/json";
		// The entity is serialized with JavaScriptSerializer and sent as a JSON body. The reply
		// string is then wrapped by the JSON formatter, so the client receives it as a JSON string
		// value.
		var serializedUser = new JavaScriptSerializer().Serialize(emp);
		string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedUser);
		return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
	} 

	[ HttpPut]
	public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Estado.Estado emp, string user, string password)
	{
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		wc.Headers["Content-Type"] = "application/json";
		var serializedUser = new JavaScriptSerializer().Serialize(emp);
		// Id is taken from emp.Clave, so the remote Put's check that the route id equals Clave
		// passes for this request.
		string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializedUser);
		return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
	} 
	
	[ HttpDelete]
	public HttpResponseMessage DeleteTunnel(int id, string user, string password)
	{
		WebClient wc = new WebClient();
		wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		wc.Headers["Content-Type"] = "application/json";
		// UploadString with an empty body is used to issue the DELETE, and the id travels only in
		// the query string.
		string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
		return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
	}



	
}
}
