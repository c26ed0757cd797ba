/*
 * Exposes Web API endpoints for Nivel_de_dificultad records. Read actions call the injected
 * service and return its result as JSON. Write actions call the service and then store a
 * Spartan_Bitacora_SQL log record through a second service, both on success and on
 * ServiceException. Each log record is built by BitacoraHelper.GetBitacora from the request, the
 * shared object_id, the affected key, an operation type, a procedure name, the JSON of the input,
 * a success flag and error text. The Tunnel actions skip the service and call this same
 * controller's routes over HTTP at baseApi plus ApiControllerUrl, using headers built by
 * TokenManager from a user and password, then relay the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Data;
using System.Web.Script.Serialization;
using Zalrimex.Services.Nivel_de_dificultad;
using Zalrimex.Core.Classes.Nivel_de_dificultad;
using System.Configuration;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// Both collaborators arrive through the constructor, and every write action uses both of them
	/// in the same order: data service first, log service second.
	/// </summary>
	public class Nivel_de_dificultadController : BaseApiController
	{
		private INivel_de_dificultadService service;
		private ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Prefix for every Tunnel URL, read from configuration. It is joined to ApiControllerUrl
		/// by plain concatenation, so it must end with a path separator to form a valid route.
		/// </summary>
		public string baseApi;
		/// <summary>
		/// Static, so it is shared by all instances; each construction writes the same value again.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
		/// <summary>
		/// Passed as the object identifier to every GetBitacora call in this class, tagging all log
		/// records written here.
		/// </summary>
		private static int object_id = 44573;

		public Nivel_de_dificultadController(INivel_de_dificultadService service, ISpartan_Bitacora_SQLService bitacoraService)
			: base()
		{
			this.service = service;
			this.serviceBitacora = bitacoraService;
			// AppSettings yields null for a missing key, and calling ToString on that throws, so
			// the controller cannot be created without DBBaseURL.
			this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Nivel_de_dificultad";
		}

		
		[System.Web.Http.Authorize]
		public HttpResponseMessage Get(int id)
		{                        
			// Whatever GetByKey returns is sent with status 200; this action has no separate
			// not-found branch.
			Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_dificultad = service.GetByKey(id, false);             
			return this.Request.CreateResponse<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}

		
		[System.Web.Http.Authorize]
		public HttpResponseMessage GetAll()
		{                        
			IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad> Nivel_de_dificultad = service.SelAll(false);             
			return this.Request.CreateResponse<IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}
		
		[System.Web.Http.Authorize]
		[System.Web.Http.HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// The page comes from one service call, and the total comes from a second call with
			// the same where filter. RowCount is therefore the count of all matching rows,
			// independent of startRowIndex and maximumRows. Omitted where and order default to
			// empty strings.
			Nivel_de_dificultadPagingModel Nivel_de_dificultad = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			Nivel_de_dificultad.RowCount = service.ListaSelAllCount(where);

			return this.Request.CreateResponse<Nivel_de_dificultadPagingModel>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}
		
		[System.Web.Http.Authorize]
		public HttpResponseMessage GetAllComplete()
		{                        
			// Same shape as GetAll, but the rows come from SelAllComplete instead of SelAll.
			IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad> Nivel_de_dificultad = service.SelAllComplete(false);             
			return this.Request.CreateResponse<IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}
		
		[System.Web.Http.Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{                        
			// The where and order strings are passed to the service unchanged.
			IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad> Nivel_de_dificultad = service.SelAll(false, where, order);             
			return this.Request.CreateResponse<IList<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad varNivel_de_dificultad)
        {
            // IsValid reflects both body binding and validation attributes; an invalid model never
            // reaches the service.
            if (this.ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The new key returned by Insert is kept as text. It is parsed back with
                    // Convert.ToInt32 for the log call below, so Insert must return a numeric
                    // value.
                    result = Convert.ToString(this.service.Insert(varNivel_de_dificultad));

                    Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), true, null);
                    // The log record is written only after the insert succeeds. A ServiceException
                    // thrown by this log insert also lands in the catch below, which writes a
                    // failure record.
                    this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);
                    
                    return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Key 0 is logged because no record was created.
                    Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), false, ex.Message);
                    this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                    // No formatter argument is given here, so content negotiation picks the
                    // response format for the error text.
                    return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Flattens every model-state error into one list. When ErrorMessage is empty, the
                // attached exception's message is used instead, as happens when a value fails to
                // convert during binding.
                List<string> errorMessage = ModelState.SelectMany(m => m.Value.Errors
                    .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                    ).ToList();

                // The log stores the messages joined with commas, while the response body carries
                // them as a list.
                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), false, string.Join(",", errorMessage.ToArray()));
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                return this.Request.CreateResponse<List<string>>(System.Net.HttpStatusCode.BadRequest, errorMessage);
            }
        }
		
		[System.Web.Http.Authorize]
		[System.Web.Http.HttpPut]
		public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad varNivel_de_dificultad)
		{
            // The route id must equal the body's Folio. For example, id 5 with Folio 7 and an
            // otherwise valid model goes to the else branch, which returns 400 with an empty error
            // list and logs empty error text.
            if (this.ModelState.IsValid && id == varNivel_de_dificultad.Folio)
            {
                string result = "-1";
                try
                {
                     result = Convert.ToString(this.service.Update(varNivel_de_dificultad));

                    // Unlike Post, the log key is the route id, since the record already exists.
                    Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), true, null);
                    this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                    return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
                        }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {

                    Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), false, ex.Message);
                    this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                    return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                List<string> errorMessage = ModelState.SelectMany(m => m.Value.Errors
                    .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                    ).ToList();

                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), false, string.Join(",", errorMessage.ToArray()));
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                return this.Request.CreateResponse<List<string>>(System.Net.HttpStatusCode.BadRequest, errorMessage);
            }
        }

		[System.Web.Http.Authorize]
		[System.Web.Http.HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string result = "-1";
			try
			{
				 // Delete's return value is turned into the response text; no model state is
				 // involved.
				 result = Convert.ToString(this.service.Delete(id));

				// Only the id is serialized for the log, so an id of 12 is logged as the JSON text
				// 12.
				Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_dificultad", new JavaScriptSerializer().Serialize(id), true, null);
				this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

				return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
					}
			catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
			{

				Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_dificultad", new JavaScriptSerializer().Serialize(id), false, ex.Message);
				this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

				return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.InternalServerError, ex.Message);
			}
		}

		
		/// <summary>
		/// There is no ModelState or id check here. The body's Folio alone identifies the record,
		/// both for the service and for the log.
		/// </summary>
		[System.Web.Http.Authorize]
		[System.Web.Http.HttpPut]
		public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad varNivel_de_dificultad_Datos_Generales)
		{
            string result = "-1";
            try
            {
                // Update_Datos_Generales receives the whole object; which fields it writes is
                // decided by the service.
                result = Convert.ToString(this.service.Update_Datos_Generales(varNivel_de_dificultad_Datos_Generales));

                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, varNivel_de_dificultad_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad_Datos_Generales), true, null);
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
         }
         catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
         {
                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, varNivel_de_dificultad_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_dificultad", new JavaScriptSerializer().Serialize(varNivel_de_dificultad_Datos_Generales), false, ex.Message);
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.InternalServerError, ex.Message);
         }
        }

		
		[System.Web.Http.Authorize]
		public HttpResponseMessage Get_Datos_Generales(int id)
		{
			// Requests a one-row page filtered on Folio and takes its first element. First throws
			// when the page is empty, so an unknown id does not produce a 200 response.
			Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_dificultad = service.ListaSelAll(1, 1, "Nivel_de_dificultad.Folio='" + id.ToString() + "'", "").Nivel_de_dificultads.First();
			// Only the four fields copied below are set on the fresh object; every other property
			// keeps its default value in the JSON.
			Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_dificultad2 = new Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad();
			{
				Nivel_de_dificultad2.Folio = Nivel_de_dificultad.Folio;
				Nivel_de_dificultad2.Dificultad = Nivel_de_dificultad.Dificultad;
				Nivel_de_dificultad2.Imagen = Nivel_de_dificultad.Imagen;
                Nivel_de_dificultad2.Imagen_Zalrimex_File = Nivel_de_dificultad.Imagen_Zalrimex_File;
			}
			return this.Request.CreateResponse<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad2, this.Configuration.Formatters.JsonFormatter);
		}

		
		[System.Web.Http.Authorize]
		[System.Web.Http.HttpGet]
        public HttpResponseMessage Nivel_de_dificultadGenerateID()
        {
            // A new, empty object is inserted, and the key the service returns is sent back to the
            // caller.
            Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad varNivel_de_dificultad = new Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad();
            
            string result = "-1";
            try
            {
                result = Convert.ToString(this.service.Insert(varNivel_de_dificultad));

                // Logged as an INSERT under a different procedure name than Post, so the two paths
                // can be told apart in the log.
                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_dificultadGenerateID", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), true, null);
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);
                
                return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
             
         }
         catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
         {
                Spartan_Bitacora_SQL varOspartan_Bitacora_SQL = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(this.Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_dificultadGenerateID", new JavaScriptSerializer().Serialize(varNivel_de_dificultad), false, ex.Message);
                this.serviceBitacora.Insert(varOspartan_Bitacora_SQL);

                return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.InternalServerError, ex.Message);
         }
        }

		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetAllTunnel(string user, string password)
		{
			// The credentials come from the query string and are handed to TokenManager to build
			// the headers for the outgoing call.
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// Produces a URL of the form baseApi + "api/Nivel_de_dificultad/GetAll", which reaches
			// this controller's GetAll action. WebClient throws WebException on a non-success
			// status, and that is not caught here.
			string result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
			// The JSON text is deserialized into entities and then serialized again for the
			// response.
			List<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad> Nivel_de_dificultad = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>>(result);
			return this.Request.CreateResponse<List<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage GetTunnel(int id, string user, string password)
		{
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// The id is appended as a query parameter, which binds to Get(int id).
			string result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
			Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad Nivel_de_dificultad = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>(result);
			return this.Request.CreateResponse<Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad>(System.Net.HttpStatusCode.OK, Nivel_de_dificultad, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpGet]
		public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
		{
			// UTF8 encoding makes WebClient decode the downloaded text as UTF-8. Where and Order
			// are escaped and left out when null or empty. Query names bind case-insensitively in
			// Web API, so they reach ListaSelAll's where and order.
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
			string result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
			// Unlike the other Tunnel actions, the downstream JSON is passed through unparsed as
			// text/plain.
			return new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
		}

		[System.Web.Http.HttpPost]
		public System.Net.Http.HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad emp, string user, string password)
		{
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			// This content type lets the Post action bind the body as a Nivel_de_dificultad.
			wc.Headers["Content-Type"] = "application/json";
			string jsemp = new JavaScriptSerializer().Serialize(emp);
			// UploadString returns the downstream response body, which is then wrapped as a JSON
			// string. As a result, the caller receives the already-quoted key encoded a second
			// time.
			string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsemp);
			return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpPut]
		public System.Net.Http.HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Nivel_de_dificultad.Nivel_de_dificultad emp, string user, string password)
		{
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			wc.Headers["Content-Type"] = "application/json";
			string jsemp = new JavaScriptSerializer().Serialize(emp);
			// The Id query value is taken from emp.Folio, so Put's check that the id equals Folio
			// passes for this call.
			string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Folio.ToString()), "PUT", jsemp); return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}

		[System.Web.Http.HttpDelete]
		public System.Net.Http.HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			WebClient wc = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
			wc.Headers["Content-Type"] = "application/json";
			// DELETE is sent with an empty body; the id travels only in the query string.
			string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", string.Empty); return this.Request.CreateResponse<string>(System.Net.HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
		}
	}
}
