/*
 * Serves HTTP endpoints that read and write Detalle_Especialistas_Pacientes records by delegating
 * to the injected service, and writes an audit entry through the bitacora service around every
 * write. Read endpoints serialize whatever the service returns with the JSON formatter. Write
 * endpoints share one sequence: call the service, build an entry with BitacoraHelper.GetBitacora
 * tagged with object_id, insert it, then return the service result as a string. When the service
 * throws ServiceException they return a 500 with its message instead. The TUNNELING endpoints
 * carry no Authorize attribute; they turn a user and password into an authentication header and
 * forward the call over HTTP to this same controller's routes under the configured base URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

using Zalrimex.Core.Classes.Detalle_Especialistas_Pacientes;
using Zalrimex.Services.Detalle_Especialistas_Pacientes;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
	public class Detalle_Especialistas_PacientesController : BaseApiController
	{
		/// <summary>
		/// Both service references are assigned once in the constructor and used by every action;
		/// the audit service is written to after each insert, update or delete attempt.
		/// </summary>
		private IDetalle_Especialistas_PacientesService service;
		private ISpartan_Bitacora_SQLService serviceBitacora;

		/// <summary>
		/// Passed as the object identifier to every GetBitacora call, so all audit entries written
		/// by this controller share it.
		/// </summary>
		static int object_id = 44446;
        /// <summary>
        /// Tunnel URLs are formed by plain concatenation of this value and ApiControllerUrl, so the
        /// configured value must end with a separator for the resulting address to be well formed.
        /// </summary>
        public string baseApi;

		/// <summary>
		/// Static and reassigned to the same literal by every constructor call, so all instances
		/// and the tunnel URLs see one shared route prefix.
		/// </summary>
		public static string ApiControllerUrl { get; set; }

        public Detalle_Especialistas_PacientesController(IDetalle_Especialistas_PacientesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
			this.service = service;
			this.serviceBitacora = bitacoraService;
            // AppSettings yields null for a missing key, and calling ToString on that throws, so
            // the controller cannot be constructed unless DBBaseURL is configured.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Detalle_Especialistas_Pacientes";
        }

		[Authorize]
        public HttpResponseMessage Get(int id)
        {
            Detalle_Especialistas_Pacientes emp = service.GetByKey(id, false);
            var response = Request.CreateResponse(
                HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
            return response;
        }
                
		[Authorize]
		public HttpResponseMessage GetAll()
        {
            IList<Detalle_Especialistas_Pacientes> emp = service.SelAll(false);
            var response = Request.CreateResponse(
                HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
            return response;
        } 
 
 		[Authorize]
		[HttpGet]
         public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
			// The page itself holds only the requested rows; the row count is then filled by a
			// separate count query using the same filter, so clients get the total across all
			// pages.
			Detalle_Especialistas_PacientesPagingModel emp1 = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			emp1.RowCount = service.ListaSelAllCount(where);
			var response = Request.CreateResponse(HttpStatusCode.OK, emp1, Configuration.Formatters.JsonFormatter);
			return response;
        }      

		[Authorize]
		public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Especialistas_Pacientes> emp = service.SelAllComplete(false);
            var response = Request.CreateResponse(
                HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
            return response;
        }          

        [Authorize]
		public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort strings reach the service unchanged.
            IList<Detalle_Especialistas_Pacientes> emp = service.SelAll(false, where, order);
            var response = Request.CreateResponse(
                HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
            return response;
        }       

		[Authorize]
		public HttpResponseMessage Post(Detalle_Especialistas_Pacientes varDetalle_Especialistas_Pacientes)
        {
            if (ModelState.IsValid)
            {     
				// Stays "-1" only if it is never overwritten; on success it holds the service
				// result converted to text.
				string Resultado = "-1";
				try
				{
					Resultado = Convert.ToString(service.Insert(varDetalle_Especialistas_Pacientes));
					// The audit key is parsed back from the result text, so the insert result must
					// convert to an integer string for this line to succeed.
					var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Resultado), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), true);
                    serviceBitacora.Insert(jsonObj);
				}
				catch (ServiceException se)
				{
					// No key was produced by the failed insert, so the audit entry uses 0 as its
					// key.
					var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), true);
                    serviceBitacora.Insert(jsonObj);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
				}				
				var response = Request.CreateResponse(HttpStatusCode.OK, Resultado, Configuration.Formatters.JsonFormatter);
				return response;
			}

			// Flattens every model-state entry that has errors into one list, using each error's
			// message or, when that is empty, its exception's message.
			var errors = ModelState.Where(m => m.Value.Errors.Count > 0)
            						.SelectMany(m => m.Value.Errors)
             						.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                 					.ToList();

			// The invalid request is still audited, with the comma-joined error messages, before
			// the 400 carrying the same list is returned.
			var jObj = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), false, string.Join(",", errors.ToArray()));
			serviceBitacora.Insert(jObj);
			return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
		}                
		
		[Authorize]
        [HttpPut]
		public HttpResponseMessage Put(int id, Detalle_Especialistas_Pacientes varDetalle_Especialistas_Pacientes)
        {
			// The route id must equal the body's Folio. For example, id 5 with Folio 7 skips the
			// update and takes the 400 path below, where a model without binding errors yields an
			// empty error list.
			if (ModelState.IsValid && id == varDetalle_Especialistas_Pacientes.Folio)
            {     				
				string Resultado = "-1";
				try
				{
					Resultado = Convert.ToString(service.Update(varDetalle_Especialistas_Pacientes));
					// Updates are audited under the route id, which the check above already
					// matched to Folio.
					var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), true);
					serviceBitacora.Insert(jsonObj);
				}
				catch (ServiceException se)
				{
					var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), false, se.Message);
                    serviceBitacora.Insert(jsonObj);
					return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
				}				
				var response = Request.CreateResponse(HttpStatusCode.OK, Resultado, Configuration.Formatters.JsonFormatter);
				return response;
			}

			var errors = ModelState.Where(m => m.Value.Errors.Count > 0)
            						.SelectMany(m => m.Value.Errors)
             						.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                 					.ToList();
                 
			var jObj = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes), false, string.Join(",",errors.ToArray()));
			serviceBitacora.Insert(jObj);
			return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
		}

		[Authorize]
        [HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			// Delete takes no body, so the audit payload is only the serialized id.
			string Resultado = "-1";
			try
			{
				Resultado = Convert.ToString(service.Delete(id));
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(jsonObj);
			}
			catch (ServiceException se)
			{
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(id), false, se.Message);
				serviceBitacora.Insert(jsonObj);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
			}				
			var response = Request.CreateResponse(HttpStatusCode.OK, Resultado, Configuration.Formatters.JsonFormatter);
			return response;
		}             
		
		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put_Datos_Generales(Detalle_Especialistas_Pacientes varDetalle_Especialistas_Pacientes_Datos_Generales)
        {
			// Unlike Put, this action checks neither ModelState nor a route id; the record is
			// identified only by the Folio inside the body.
			string Resultado = "-1";
			try
			{
				Resultado = Convert.ToString(service.Update_Datos_Generales(varDetalle_Especialistas_Pacientes_Datos_Generales));
				// The audit key comes from the body's Folio, and the entry reuses the same
				// procedure name as the full update.
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Especialistas_Pacientes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes_Datos_Generales), true);
				serviceBitacora.Insert(jsonObj);
			}
			catch (ServiceException se)
			{
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Especialistas_Pacientes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Especialistas_Pacientes", new JavaScriptSerializer().Serialize(varDetalle_Especialistas_Pacientes_Datos_Generales), false, se.Message);
				serviceBitacora.Insert(jsonObj);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
			}				
			var response = Request.CreateResponse(HttpStatusCode.OK, Resultado, Configuration.Formatters.JsonFormatter);
			return response;
		}  

		[Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
			// Passing 1 as both start row and page size asks the service for a single row,
			// filtered on Folio equal to the id.
			int idRegistros = 1;
			// The id is inserted as quoted text into the filter; for id 12 the filter reads
			// Detalle_Especialistas_Pacientes.Folio='12'.
			string whereRegistros = "Detalle_Especialistas_Pacientes.Folio=\'" + id.ToString() + "\'";
			string orderRegistros = "";
				
			Detalle_Especialistas_PacientesPagingModel registros = service.ListaSelAll(idRegistros, idRegistros, whereRegistros, orderRegistros);
			// First throws InvalidOperationException when no row matches, and nothing here catches
			// it.
			Detalle_Especialistas_Pacientes row = registros.Detalle_Especialistas_Pacientess.First();

			// Only these properties are copied into a new object, so every other property of the
			// record is left at its default in the response.
			Detalle_Especialistas_Pacientes emp = new Detalle_Especialistas_Pacientes {
				Folio = row.Folio,
				Especialista  = row.Especialista,
				Especialista_Spartan_User = row.Especialista_Spartan_User,
				Especialidad = row.Especialidad,
				Especialidad_Especialidades = row.Especialidad_Especialidades,
				Fecha_inicio = row.Fecha_inicio,
				Fecha_fin = row.Fecha_fin,
				Cantidad_consultas = row.Cantidad_consultas,
				Principal =	row.Principal,
				Estatus	= row.Estatus,		
				Estatus_Estatus_Paciente = row.Estatus_Estatus_Paciente
			};
            var response = Request.CreateResponse(
                HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
            return response;
        }       

 		[Authorize]
		[HttpGet]
		public HttpResponseMessage Detalle_Especialistas_PacientesGenerateID()
        {
            // An empty entity is inserted to obtain a new key, which is returned to the caller as
            // text.
            Detalle_Especialistas_Pacientes p = new Detalle_Especialistas_Pacientes();
			string Resultado = "-1";
			try
			{
				Resultado = Convert.ToString(service.Insert(p));
				// As in Post, the audit key is parsed from the insert result text.
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Resultado), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Especialistas_PacientesGenerateID", new JavaScriptSerializer().Serialize(p), true);
				serviceBitacora.Insert(jsonObj);
			}
			catch (ServiceException se)
			{
				var jsonObj = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Especialistas_PacientesGenerateID", new JavaScriptSerializer().Serialize(p), true);
				serviceBitacora.Insert(jsonObj);
				return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
			}				
			var response = Request.CreateResponse(HttpStatusCode.OK, Resultado, Configuration.Formatters.JsonFormatter);
			return response;
		}
		#region TUNNELING
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // WebClient throws WebException when the forwarded call fails, and that exception is
            // not caught here.
            WebClient emp = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            string reply = emp.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");

            // The reply is deserialized and then serialized again by the JSON formatter, so only
            // properties known to the entity class reach the caller.
            List<Detalle_Especialistas_Pacientes> empList = new JavaScriptSerializer().Deserialize<List<Detalle_Especialistas_Pacientes>>(reply);
            var response = Request.CreateResponse(HttpStatusCode.OK, empList, Configuration.Formatters.JsonFormatter);
            return response;
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, String user, String password)
        {
            WebClient emp = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            string reply = emp.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);

            Detalle_Especialistas_Pacientes empList = new JavaScriptSerializer().Deserialize<Detalle_Especialistas_Pacientes>(reply);
            var response = Request.CreateResponse(HttpStatusCode.OK, empList, Configuration.Formatters.JsonFormatter);
            return response;
        }

		[HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, String user, String password)
        {
            WebClient emp = new WebClient();
            emp.Headers = TokenManager.GetAuthenticationHeader(user, password);
			// UTF8 is set so that the downloaded reply text is decoded as UTF-8.
			emp.Encoding = System.Text.Encoding.UTF8;
            // Filter and sort are escaped and left out when empty. For example, start 0, rows 10,
            // empty filter and order "Folio" give
            // ".../ListaSelAll?startRowIndex=0&maximumRows=10&Order=Folio".
            var Link = this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
			string reply = emp.DownloadString(Link);

            HttpResponseMessage meg = new HttpResponseMessage(HttpStatusCode.OK);
			// The reply is passed through as raw text without deserializing, so the rows and
			// RowCount reach the caller exactly as the forwarded call produced them.
			meg.Content = new StringContent(reply, System.Text.Encoding.UTF8, "text/plain");

			return meg;
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Especialistas_Pacientes emp, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The body is serialized with JavaScriptSerializer and sent as JSON so the forwarded
            // Post can bind it to the entity.
            wc.Headers["Content-Type"] = "application/json";
            string sendData = new JavaScriptSerializer().Serialize(emp);
            var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", sendData);

            // The forwarded reply string is wrapped in a 200 response here whatever it contains.
            var messageResponse = Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            return messageResponse;
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Especialistas_Pacientes emp, String user, String password)
        {
			WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string sendData = new JavaScriptSerializer().Serialize(emp);
            // The query id is taken from the body's Folio, so the forwarded Put's id check
            // matches.
            var Link = this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;
            var response = wc.UploadString(new Uri(Link), "PUT", sendData);

            var messageResponse = Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            return messageResponse;
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // Delete is sent through UploadString with an empty body; the id travels only in the
            // query string.
            var response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            var messageResponse = Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            return messageResponse;
        }
        #endregion
	}
}
