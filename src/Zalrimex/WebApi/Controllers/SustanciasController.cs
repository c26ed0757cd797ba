/*
 * Serves Sustancias records over HTTP and logs every write. The authorized actions read, page,
 * insert, update and delete through ISustanciasService. Each write calls the service first and
 * then stores a bitacora entry holding object_id, the affected key, the operation type, a
 * procedure name and the serialized payload. On a ServiceException, a write logs a failure entry
 * and returns 500. The tunnel actions call this controller's own routes again at baseApi, using
 * headers that TokenManager builds from the user and password query values, and relay the answer.
 * The constructor sets both URL parts before any tunnel action can build a URL.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Configuration;
using System.ComponentModel.DataAnnotations;
using Zalrimex.Core.Exceptions.Service;
using System.Text;
using System.Web.Security;
using System.Security.Cryptography;
using oAuth.WebAPI.Consumer;

using Zalrimex.Services.Sustancias;
using Zalrimex.Services.Spartan_Bitacora_SQL;

using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Sustancias;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
#endregion

namespace Zalrimex.WebApi.Controllers
{
    public class SustanciasController : BaseApiController
    {
        #region Propiedades
        /// <summary>
        /// Backs every non-tunnel action; the false argument passed to its read methods is
        /// forwarded unchanged.
        /// </summary>
        private ISustanciasService service;
		/// <summary>
		/// Receives one log entry per write attempt, whether the attempt succeeds or fails with a
		/// ServiceException.
		/// </summary>
		private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; each construction reassigns it to the same route
        /// prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the first identifier of every bitacora entry written by this controller.
        /// </summary>
        private static int object_id = 44333;
        #endregion

        #region Constructores
        public SustanciasController(ISustanciasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;

            // If the DBBaseURL key is absent the indexer returns null and ToString throws, so the
            // controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Sustancias";
        }
        #endregion
        
        [Authorize]
		public HttpResponseMessage Get(int id)
		{
            // The service result is returned with 200 whatever it is; no not-found status is
            // chosen here.
            var response = service.GetByKey(id,false);
            
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var response = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,string where="", string order="")
        {
            // Two service calls use the same where filter: one fetches the page, the other the
            // total row count, so a client can size its pager, e.g. RowCount 45 with maximumRows
            // 10 gives 5 pages.
            SustanciasPagingModel gpmEmpresas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            gpmEmpresas.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, gpmEmpresas, Configuration.Formatters.JsonFormatter);
        }
                             
        [Authorize]        		
		public HttpResponseMessage GetAllComplete()
		{
		    // Same shape as GetAll but through SelAllComplete; the service decides what extra data
		    // that includes.
		    var response = service.SelAllComplete(false);
		    return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
		public HttpResponseMessage GetAll(string where, string order)
		{
		  // Web API picks this overload over the parameterless GetAll when where and order arrive
		  // in the query string.
		  var response = service.SelAll(false, where, order);
		  return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}
        
        [Authorize]
		public HttpResponseMessage Post(Zalrimex.Core.Classes.Sustancias.Sustancias varSustancias)
		{
            // Invalid models never reach the service but are still logged, with key 0 and the
            // joined error messages.
            if (ModelState.IsValid)
            {
                string value = "-1";
                try
                {
                    // The insert result becomes the response value and, via Convert.ToInt32, the
                    // logged key; a non-numeric result throws FormatException, which the
                    // ServiceException catch does not handle.
                    value = Convert.ToString(service.Insert(varSustancias));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(value), BitacoraHelper.TypeSql.INSERT, "sp_InsSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), true);
                    // This log write sits inside the try, so a ServiceException from it falls into
                    // the catch below and yields 500 after the record was already inserted.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                   var bitacoraerror = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), true);
                   serviceBitacora.Insert(bitacoraerror);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                }           
                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
             else
            {
              // Each error contributes its ErrorMessage, or the exception's message when
              // ErrorMessage is empty, as happens with binding errors such as text sent for a
              // number.
              var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err=>err.ErrorMessage != string.Empty ? err.ErrorMessage:err.Exception.Message).ToList()).ToList();
              // The log gets the messages joined with commas, while the response body carries them
              // as a list.
              var bitacoraerrors = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), false, string.Join(",",messages));
              serviceBitacora.Insert(bitacoraerrors);
              return Request.CreateResponse(HttpStatusCode.BadRequest , messages);
            }
        }
        
        [Authorize]
        [HttpPut]
		public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Sustancias.Sustancias varSustancias)
		{
            // The route id must equal the body's Clave; with id=5 and Clave=6 on an otherwise
            // valid model, the else branch returns 400 with an empty message list.
            if (ModelState.IsValid && id == varSustancias.Clave)
            {
                string value = "-1";
                try
                {
                    // Update's result, converted to a string, is the 200 response body.
                    value = Convert.ToString(service.Update(varSustancias));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                   // Unlike the insert failure entries, this one is flagged false and carries the
                   // exception message.
                   var bitacoraerror = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), false, ex.Message);
                   serviceBitacora.Insert(bitacoraerror);
                   return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
            else
            {
              var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err=>err.ErrorMessage != string.Empty ? err.ErrorMessage:err.Exception.Message).ToList()).ToList();
              var bitacoraerrors = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), false, string.Join(",",messages));
              serviceBitacora.Insert(bitacoraerrors);
              return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [Authorize]
        [HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string value = "-1";
			try
			{
				// Only the id is serialized into the log, since no entity is sent on delete.
				value = Convert.ToString(service.Delete(id));
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
			   var bitacoraerror = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
			   serviceBitacora.Insert(bitacoraerror);
			   return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}
			return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Sustancias varSustancias_Datos_Generales)
        {
                // No ModelState check runs here; the key comes from the body's Clave, not from the
                // route.
                string value = "-1";
                try
                {
                    // Only the general-data section is updated, yet the log names
                    // sp_UpdSustancias, the same as a full update.
                    value = Convert.ToString(service.Update_Datos_Generales(varSustancias_Datos_Generales));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varSustancias_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias_Datos_Generales), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    var bitacoraerror = BitacoraHelper.GetBitacora(Request, object_id, varSustancias_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSustancias", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(bitacoraerror);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks the paged list for one row filtered on the key; First throws
            // InvalidOperationException when no row matches, and nothing here catches it.
            var entity = service.ListaSelAll(1, 1, "Sustancias.Clave='" + id + "'", "").Sustanciass.First();
            // A fresh object receives just Clave and Descripcion, so the other properties keep
            // their default values in the response.
            Sustancias varSustancias_Datos_Generales = new Sustancias();
            varSustancias_Datos_Generales.Clave = entity.Clave;
            varSustancias_Datos_Generales.Descripcion = entity.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, varSustancias_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }       

        [Authorize]
        [HttpGet]
        public HttpResponseMessage SustanciasGenerateID()
        {
            // An empty Sustancias is inserted only to obtain a new key, which is returned as the
            // response value.
            Sustancias varSustancias = new Sustancias();
            string value = "-1";
            try
            {
                value = Convert.ToString(service.Insert(varSustancias));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(value), BitacoraHelper.TypeSql.INSERT, "sp_SustanciasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacoraerror = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_SustanciasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSustancias), true);
                serviceBitacora.Insert(bitacoraerror);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }

        #region WebService Toll

        /// <summary>
        /// The tunnel actions carry no Authorize attribute; access to the inner call depends on the
        /// headers TokenManager builds from the supplied credentials.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);                 

            // WebClient throws WebException on a non-success status, and it is not caught here;
            // the JSON list is deserialized, then serialized again.
            var response = cliente.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var deserialize = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Sustancias>>(response);
            
            return Request.CreateResponse(HttpStatusCode.OK, deserialize, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient cliente = new WebClient();            
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);       

            // The key travels in the query string of the inner Get route.
            var response = cliente.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var deserialize = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Sustancias>(response);

            return Request.CreateResponse(HttpStatusCode.OK, deserialize, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 explicitly, so non-ASCII text in the paged JSON decodes
            // correctly.
            cliente.Encoding = Encoding.UTF8;

            // Where and Order are appended only when non-empty and are escaped so that characters
            // such as spaces (sent as %20) survive; route binding matches them to where and order
            // without regard to case.
            var response = cliente.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" +
                "?startRowIndex=" + startRowIndex +
                "&maximumRows=" + maximumRows +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );
            // The inner response is passed through as raw text instead of being deserialized, so
            // the paging JSON reaches the client unchanged.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Sustancias emp, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Declares JSON so the inner Post binds the serialized entity from the body.
            cliente.Headers["Content-Type"] = "application/json";

            var empleado = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The inner body text is returned as a JSON string value, not parsed.
            var response = cliente.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", empleado);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Sustancias emp, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";

            var empleado = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The query Id is taken from emp.Clave so it passes the id-equals-Clave check in Put.
            var response = cliente.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", empleado);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body; the key goes in the query
            // string.
            var response = cliente.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
