/*
 * Exposes Detalle_Codigos_Referidos records over ASP.NET Web API: single and full reads, filtered
 * and paged lists, insert, update, delete and key generation, all delegated to the injected
 * IDetalle_Codigos_ReferidosService. Every write also records an entry through serviceBitacora,
 * built by BitacoraHelper from the request, object_id, the affected key, the operation type, a
 * stored procedure name and the JSON of the input, with a success flag and an error text. The
 * tunnel methods act as HTTP clients of this same controller: they turn a user and password into
 * authentication headers and call the routes under baseApi + ApiControllerUrl, so they depend on
 * the constructor having set both values.
 */
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Detalle_Codigos_Referidos;
using Zalrimex.Services.Detalle_Codigos_Referidos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Codigos_ReferidosController : BaseApiController
    {
        /// <summary>
        /// Sent as the object identifier in every log entry this controller writes; being static,
        /// all instances share one value.
        /// </summary>
        private static Int32 object_id = 44420;        
        
        #region *** Variables ***
        /// <summary>
        /// Performs every read and write on the entity; the controller only adds HTTP responses and
        /// logging around its results.
        /// </summary>
        IDetalle_Codigos_ReferidosService service;
	/// <summary>
	/// Receives one log entry per write attempt, whether it succeeded, threw a ServiceException or
	/// failed validation.
	/// </summary>
	ISpartan_Bitacora_SQLService serviceBitacora;
	/// <summary>
	/// Base address for the tunnel calls, read once per instance from the DBBaseURL app setting.
	/// </summary>
	public string baseApi;
	
	////Asignamos la url del servicio
	public static string ApiControllerUrl { get; set; }
	#endregion
        
        /*constructor con inyeccion de dependencias*/
        public Detalle_Codigos_ReferidosController(IDetalle_Codigos_ReferidosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
	    this.serviceBitacora = bitacoraService;
                       
            // AppSettings.Get returns null for a missing key, and calling ToString on null throws
            // NullReferenceException, so the DBBaseURL setting must exist for the controller to be
            // constructed.
            var baseUrl = System.Configuration.ConfigurationManager.AppSettings.Get("DBBaseURL").ToString();
            baseApi = baseUrl;
            ApiControllerUrl = "api/Detalle_Codigos_Referidos";
        }        

	#region *** Métodos del controller ***
        [System.Web.Http.Authorize]
	public HttpResponseMessage Get(int id)
        {
			// Whatever GetByKey returns is serialized as is with status 200; this method adds no
			// not-found handling of its own.
			Detalle_Codigos_Referidos data = service.GetByKey(id: id);                                      
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
	    IList<Detalle_Codigos_Referidos> datas = service.SelAll();    
            return Request.CreateResponse(HttpStatusCode.OK, datas, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, string where = "", string order = "")
        {
		// Two service calls share the same where text: one fetches the requested page, the other
		// counts every matching row.
		Detalle_Codigos_ReferidosPagingModel ltsData = service.ListaSelAll(startRowIndex, maximumRows, where, order);
		// The total goes into RowCount so a client can work out paging, e.g. maximumRows 10 with
		// RowCount 35 gives 4 pages.
		ltsData.RowCount = service.ListaSelAllCount(where);       
		return Request.CreateResponse(HttpStatusCode.OK, ltsData, Configuration.Formatters.JsonFormatter);      
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
	    IList<Detalle_Codigos_Referidos> datas = service.SelAllComplete();    
            return Request.CreateResponse(HttpStatusCode.OK, datas, Configuration.Formatters.JsonFormatter);
        }
        
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
	    // The where and order strings are handed to the service unchanged; this overload differs
	    // from GetAll() only by its two parameters.
	    IList<Detalle_Codigos_Referidos> datas = service.SelAll(where : where, order : order);    
            return Request.CreateResponse(HttpStatusCode.OK, datas, Configuration.Formatters.JsonFormatter);
        }                
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Detalle_Codigos_Referidos varDetalle_Codigos_Referidos)        
        {            
            var retorno = "-1";
            if (ModelState.IsValid)        
            {                
                try
		{ 
 		     // The key returned by Insert becomes the response body and, converted back with
 		     // Convert.ToInt32, the key in the log entry; a FormatException from that conversion
 		     // is not a ServiceException, so the catch below does not handle it.
 		     retorno = Convert.ToString(this.service.Insert(varDetalle_Codigos_Referidos));

                     // The true flag and null message mark the entry as a success, logged under
                     // the insert procedure name.
                     var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        Convert.ToInt32(retorno),
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Codigos_Referidos",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                        true,
                        null);
                    serviceBitacora.Insert(bitacora);
		} 

		catch (ServiceException ex)
                {
      		    // No row exists after a failed insert, so the entry is keyed 0 and carries the
      		    // exception message; the client then gets 500 with that same message.
      		    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        0,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Codigos_Referidos",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                        false,
                        ex.Message);
                    serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
		return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            var errors = new List<string>();
            // Each ModelState error contributes its ErrorMessage, or the message of its Exception
            // when ErrorMessage is empty, as happens with binding failures; two errors "a" and "b"
            // are logged as "a,b" and returned as a JSON array.
            errors = ModelState.Values.SelectMany(m => m.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            // Invalid input is logged as a failed insert keyed 0, before the 400 response.
            var bitacorae = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                Request,
                object_id,
                0,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                "sp_InsDetalle_Codigos_Referidos",
                new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                false,
                string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(bitacorae);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
        [System.Web.Http.Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Codigos_Referidos varDetalle_Codigos_Referidos)
        {
            var retorno = "-1";
            // The route id must equal the body's Folio; a mismatch on an otherwise valid model
            // still takes the 400 branch, where the error list is empty, so the client gets an
            // empty array and the log an empty message.
            if (ModelState.IsValid && id == varDetalle_Codigos_Referidos.Folio)
            {
                try
		{                    
                    // Update's result, as a string, is the response body on success.
                    retorno = Convert.ToString(this.service.Update(varDetalle_Codigos_Referidos));
                    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_Referidos",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                        true,
                    null);
                    serviceBitacora.Insert(bitacora);
		}
		catch (ServiceException ex)
		{
 		    // Unlike a failed insert, a failed update is logged under the route id, since the
 		    // target key is already known.
 		    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_Referidos",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                        false,
                        ex.Message);
                    serviceBitacora.Insert(bitacora);

			return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
		}
		return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }


            var errors = new List<string>();
            errors = ModelState.Values.SelectMany(m => m.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            var bitacorae = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                Request,
                object_id,
                id,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                "sp_UpdDetalle_Codigos_Referidos",
                new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos),
                false,
                string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacorae);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

        }

        [System.Web.Http.Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var retorno = "-1";
            try
    {                    
                // Delete needs only the key; the log records the id serialized on its own, e.g. 7
                // becomes the JSON text 7.
                retorno = Convert.ToString(this.service.Delete(id));
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_Codigos_Referidos",
                    new JavaScriptSerializer().Serialize(id),
                    true,
                null);
                serviceBitacora.Insert(bitacora);
    }
    catch (ServiceException ex)
    {
        var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_Codigos_Referidos",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message);
                serviceBitacora.Insert(bitacora);

        return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
    }
    return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }        
        
        /// <summary>
        /// No ModelState check and no route id here: the key comes from the body's Folio, so a null
        /// body throws NullReferenceException when that property is read, in the try block or in
        /// the catch.
        /// </summary>
        [System.Web.Http.Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Codigos_Referidos varDetalle_Codigos_Referidos_Datos_Generales) 
        {  
            var retorno = "-1";
                        
            try
	    {
                // The log below uses the update procedure name even though the service call is
                // Update_Datos_Generales.
                retorno = Convert.ToString(this.service.Update_Datos_Generales(varDetalle_Codigos_Referidos_Datos_Generales));

                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    varDetalle_Codigos_Referidos_Datos_Generales.Folio,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Codigos_Referidos",
                    new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos_Datos_Generales),
                    true,
                    null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    varDetalle_Codigos_Referidos_Datos_Generales.Folio,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Codigos_Referidos",
                    new JavaScriptSerializer().Serialize(varDetalle_Codigos_Referidos_Datos_Generales),
                    false,
                    ex.Message);
                serviceBitacora.Insert(bitacora);

			    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
		}
		  return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);

            
        } 
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
	    // Reads through the paged query with a filter on Folio and a page size of 1; First throws
	    // InvalidOperationException when no row matches, which surfaces as an unhandled error
	    // rather than a 404.
	    Detalle_Codigos_Referidos varSearch = service.ListaSelAll(startRowIndex: 1, maximumRows: 1, where: "Detalle_Codigos_Referidos.Folio='" + id + "'", order: "").Detalle_Codigos_Referidoss.First<Detalle_Codigos_Referidos>();         			
            // The braces after the constructor are a plain block, not an object initializer; the
            // assignments copy only the listed fields, and every other property keeps its default
            // value.
            Detalle_Codigos_Referidos varReturn = new Detalle_Codigos_Referidos(); {                 
                varReturn.Folio = varSearch.Folio;                 
                varReturn.Suscripcion = varSearch.Suscripcion;                 
                varReturn.Suscripcion_Planes_de_Suscripcion = varSearch.Suscripcion_Planes_de_Suscripcion;                 
                varReturn.Porcentaje_de_descuento = varSearch.Porcentaje_de_descuento;                 
                varReturn.Fecha_inicio_vigencia = varSearch.Fecha_inicio_vigencia;                 
                varReturn.Fecha_fin_vigencia = varSearch.Fecha_fin_vigencia;                 
                varReturn.Cantidad_maxima_de_referenciados = varSearch.Cantidad_maxima_de_referenciados;                 
                varReturn.Codigo_para_Referenciados = varSearch.Codigo_para_Referenciados;                 
                varReturn.Autorizado = varSearch.Autorizado;                 
                varReturn.Usuario_que_autoriza = varSearch.Usuario_que_autoriza;                 
                varReturn.Usuario_que_autoriza_Spartan_User = varSearch.Usuario_que_autoriza_Spartan_User;                 
                varReturn.Fecha_de_autorizacion = varSearch.Fecha_de_autorizacion;                 
                varReturn.Hora_de_autorizacion = varSearch.Hora_de_autorizacion;                 
                varReturn.Estatus = varSearch.Estatus;                 
                varReturn.Estatus_Estatus = varSearch.Estatus_Estatus;             
            }; 
		return Request.CreateResponse(HttpStatusCode.OK, varReturn, Configuration.Formatters.JsonFormatter);
        }        
        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Codigos_ReferidosGenerateID()
        {            
			// Inserting a default-constructed entity creates a row whose only purpose is to yield
			// a new key, which is returned to the client.
			Detalle_Codigos_Referidos newDetalle_Codigos_Referidos = new Detalle_Codigos_Referidos();
            var retorno = "-1";
            
            try
	    {
		 
 		    // Same Insert call as Post, but logged under the GenerateID procedure name so these
 		    // placeholder rows can be told apart in the log.
 		    retorno = Convert.ToString(this.service.Insert(newDetalle_Codigos_Referidos));
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    Request,
                    object_id,
                    Convert.ToInt32(retorno),
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_Codigos_ReferidosGenerateID",
                    new JavaScriptSerializer().Serialize(newDetalle_Codigos_Referidos),
                    true,
                    null);
                serviceBitacora.Insert(bitacora);
	    }
	    
	    catch (ServiceException ex)
	    {
		    // A failed generation has no key to report, so the entry is keyed 0.
		    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                Request,
                object_id,
                0,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                "sp_Detalle_Codigos_ReferidosGenerateID",
                new JavaScriptSerializer().Serialize(newDetalle_Codigos_Referidos),
                false,
                ex.Message);
            serviceBitacora.Insert(bitacora);
		
		    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
	    }
	    return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);	
        }
        
        /*metodos para tuneles*/
	[HttpGet]
	public HttpResponseMessage GetAllTunnel(string user, string password) 
	{
	    // These tunnel methods carry no Authorize attribute; authentication happens only on the
	    // inner call, using headers that TokenManager builds from the user and password.
	    System.Net.WebClient wc = new System.Net.WebClient();
	    // Assigning Headers replaces the whole collection, so any header added to this client must
	    // be set after this line.
	    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the inner call returns a non-success status,
            // and nothing here catches it.
            var json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
	    // The inner JSON is deserialized into entities and serialized again by the outer response.
	    var empList = new JavaScriptSerializer().Deserialize<List<Detalle_Codigos_Referidos>>(json);
	    return Request.CreateResponse(HttpStatusCode.OK, empList, Configuration.Formatters.JsonFormatter);
	}

	[HttpGet]
	public HttpResponseMessage GetTunnel(int id, string user, string password) 
	{	    
	    System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
	    var emps = new JavaScriptSerializer().Deserialize<Detalle_Codigos_Referidos>(json);
	    return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
	}

	[HttpGet]
	public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, string Where, string Order, string user, string password) 
	{
	    System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
	    // Only this tunnel sets UTF-8 explicitly, so the downloaded JSON is decoded as UTF-8
	    // before being passed on.
	    wc.Encoding = System.Text.Encoding.UTF8;

	    // Empty Where or Order values are left out entirely; others are escaped, e.g.
	    // startRowIndex 1, maximumRows 10 and Where "Folio=5" give
	    // "/ListaSelAll?startRowIndex=1&maximumRows=10&Where=Folio%3D5".
	    var dataRequest = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where)?"": "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" +  Uri.EscapeDataString(Order) );
            var json = wc.DownloadString(dataRequest);  
	    // The inner body is passed through verbatim as text/plain instead of being deserialized,
	    // so RowCount and the page reach the caller unchanged.
	    var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain")
            };

	    return response;
	}        

	[HttpPost]
	public HttpResponseMessage PostTunnel(Detalle_Codigos_Referidos emp, string user, string password)    
	{
            System.Net.WebClient client = new System.Net.WebClient();
	    client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
	    // Set after Headers is replaced, otherwise the replacement would discard it; the inner
	    // Post binds its body as JSON.
	    client.Headers["Content-Type"] = "application/json";
	    
	    string jsonRequest = new JavaScriptSerializer().Serialize(emp);	    
	    // UploadString returns the inner response body as text, and the outer response serializes
	    // that text again as a JSON string, so an inner body of "12" reaches the caller as
	    // "\"12\"".
	    var json = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonRequest);
	    return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
	}   

	[HttpPut]
	public HttpResponseMessage PutTunnel(Detalle_Codigos_Referidos emp, string user, string password)    
	{
	    System.Net.WebClient client = new System.Net.WebClient();
	    client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
	    client.Headers["Content-Type"] = "application/json";
	    
	    string jsonRequest = new JavaScriptSerializer().Serialize(emp);	    
	    // The route key comes from emp.Folio, so it matches the body's Folio and passes the id
	    // check in Put.
	    var json = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonRequest);
	    return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
	}

	[HttpDelete]
	public HttpResponseMessage DeleteTunnel(int id, string user, string password) 
	{
	    System.Net.WebClient client = new System.Net.WebClient();
		client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
		// The Content-Type header is set even though the request sends an empty body.
		client.Headers["Content-Type"] = "application/json";
	    	    
	    // UploadString with an empty body issues the DELETE; the key travels only in the query
	    // string.
	    var json = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
	    return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
	}
        
	#endregion
    }
}
