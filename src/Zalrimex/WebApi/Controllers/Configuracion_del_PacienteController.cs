/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Configuracion_del_Paciente
 * records through the injected service, and that forward the same operations to a remote copy of
 * this API. Each write (Post, Put, Delete, Put_Datos_Generales and the ID generator) calls the
 * service, then records a Spartan_Bitacora_SQL entry through serviceBitacora on both success and
 * ServiceException. The log entry carries object_id, a record key, the operation type, a procedure
 * name and the JSON payload. The Tunnel methods build a WebClient with headers from TokenManager,
 * call the address made of baseApi plus ApiControllerUrl, and relay the reply.
 */
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Configuracion_del_Paciente;
using Zalrimex.Core.Classes.Configuracion_del_Paciente;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Net.Http.Headers;
using System.Configuration;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
	public class Configuracion_del_PacienteController : BaseApiController
    {
		/// <summary>
		/// Passed as the object argument of every BitacoraHelper.GetBitacora call in this
		/// controller, so all log entries written here share this value.
		/// </summary>
		private static int object_id = 44693;
        private IConfiguracion_del_PacienteService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by every instance; each constructor call resets it to the same
        /// route prefix, which the Tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Configuracion_del_PacienteController(IConfiguracion_del_PacienteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist, because ToString on a missing key throws and
            // the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Configuracion_del_Paciente";
        }

		[Authorize]
        public HttpResponseMessage Get(int id)
        {
            Configuracion_del_Paciente varConfiguracion_del_Paciente = service.GetByKey(id, false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varConfiguracion_del_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Configuracion_del_Paciente> listConfiguracion_del_Paciente = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, listConfiguracion_del_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls serve one page: the first returns the rows for the requested
            // window, and the second counts all rows matching the same where filter so the client
            // can compute the number of pages.
            Configuracion_del_PacientePagingModel listConfiguracion_del_Paciente = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten here with the filtered total, not the size of the returned
            // page.
            listConfiguracion_del_Paciente.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, listConfiguracion_del_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Configuracion_del_Paciente> listConfiguracion_del_Paciente = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, listConfiguracion_del_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Configuracion_del_Paciente> listConfiguracion_del_Paciente = service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, listConfiguracion_del_Paciente, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
		public HttpResponseMessage Post(Configuracion_del_Paciente varConfiguracion_del_Paciente)
        {
			if (ModelState.IsValid)
            {

				// Stays "-1" only if Insert throws; on success it holds the service result as
				// text, which is also the body of the OK response.
				string postResult = "-1";
                try
                {
                    postResult = Convert.ToString(service.Insert(varConfiguracion_del_Paciente));

                    // The insert result is parsed back to an integer to serve as the log record's
                    // key, the same argument where Put and Delete pass the id.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(postResult), BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                   
                    // On a ServiceException the log key is 0, since no result is available, and
                    // the caller gets a 500 with the exception message; other exception types are
                    // not caught here.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
                }

                return Request.CreateResponse(System.Net.HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
            }
            
            // Flattens every model-state error into one list, using the error message when it is
            // non-empty and otherwise the message of the attached exception; the list is both the
            // 400 body and, comma-joined, the log text.
            List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.ToList().Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL bitacora2 = BitacoraHelper.GetBitacora(Request, object_id,0, BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), false, string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacora2);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errorList);
        }

		[Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, Configuracion_del_Paciente varConfiguracion_del_Paciente)
        {
			// The route id must equal the body's Folio; if the model is valid but the ids differ,
			// execution falls to the 400 branch with an empty error list.
			if (ModelState.IsValid && id == varConfiguracion_del_Paciente.Folio)
            {
                string postResult = "-1";
                try
                {
                    // The Update result is returned as a string, just as Post returns its Insert
                    // result.
                    postResult = Convert.ToString(service.Update(varConfiguracion_del_Paciente));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), true, null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException se)
                {

                    // Unlike the success path, the failure entry passes false and the exception
                    // message, and the log key is still the route id.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), false, se.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
                }

				return Request.CreateResponse(System.Net.HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
            }

            List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.ToList().Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
            // Logged against the route id even when the body's Folio differs from it.
            Spartan_Bitacora_SQL bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), false, string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacora2);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errorList);
		}

		[Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string postResult = "-1";
			try
			{
				// Only the id is known here, so the serialized id is what the log entries store as
				// payload.
				postResult = Convert.ToString(service.Delete(id));
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(id), true, null);
				serviceBitacora.Insert(bitacora);

			}
			catch (ServiceException se)
			{

				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(id), false, se.Message);
				serviceBitacora.Insert(bitacora);
				return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
			}

			return Request.CreateResponse(System.Net.HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
		}

        /// <summary>
        /// Updates through Update_Datos_Generales with no model-state check and no route id; the
        /// key for logging comes from the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Configuracion_del_Paciente varConfiguracion_del_Paciente_Datos_Generales)
        {
            string postResult = "-1";
            try
            {
                postResult = Convert.ToString(service.Update_Datos_Generales(varConfiguracion_del_Paciente_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varConfiguracion_del_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException se)
            {

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varConfiguracion_del_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_del_Paciente", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
            }

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads one row by building a filter on Folio, e.g. id 7 gives
            // Configuracion_del_Paciente.Folio='7', with a page start of 1 and size of 1. First
            // throws when the page holds no rows, so an unknown id becomes an error, not a null
            // body.
            Configuracion_del_Paciente varConfiguracion_del_Paciente = service.ListaSelAll(startRowIndex: 1, maximumRows: 1, where: "Configuracion_del_Paciente.Folio='" + id + "'", order: "").Configuracion_del_Pacientes.First<Configuracion_del_Paciente>();

            // A fresh object is filled with a chosen subset of fields, so every property not
            // copied below goes out with its default value.
            Configuracion_del_Paciente varConfiguracion_del_Paciente_Datos_Generales = new Configuracion_del_Paciente();
                        
            varConfiguracion_del_Paciente_Datos_Generales.Folio = varConfiguracion_del_Paciente.Folio;
            varConfiguracion_del_Paciente_Datos_Generales.Fecha_de_Registro = varConfiguracion_del_Paciente.Fecha_de_Registro;
            varConfiguracion_del_Paciente_Datos_Generales.Hora_de_Registro = varConfiguracion_del_Paciente.Hora_de_Registro;
            varConfiguracion_del_Paciente_Datos_Generales.Usuario_Registrado = varConfiguracion_del_Paciente.Usuario_Registrado;
            varConfiguracion_del_Paciente_Datos_Generales.Usuario_Registrado_Spartan_User = varConfiguracion_del_Paciente.Usuario_Registrado_Spartan_User;
            varConfiguracion_del_Paciente_Datos_Generales.Rol = varConfiguracion_del_Paciente.Rol;
            varConfiguracion_del_Paciente_Datos_Generales.Token = varConfiguracion_del_Paciente.Token;
            varConfiguracion_del_Paciente_Datos_Generales.Android = varConfiguracion_del_Paciente.Android;
            varConfiguracion_del_Paciente_Datos_Generales.iOS = varConfiguracion_del_Paciente.iOS;


            varConfiguracion_del_Paciente_Datos_Generales.Permite_notificaciones_por_email = varConfiguracion_del_Paciente.Permite_notificaciones_por_email;
            varConfiguracion_del_Paciente_Datos_Generales.Permite_notificaciones_push = varConfiguracion_del_Paciente.Permite_notificaciones_push;
			
			return Request.CreateResponse(System.Net.HttpStatusCode.OK, varConfiguracion_del_Paciente_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

		[Authorize]
		[HttpGet]
        public HttpResponseMessage Configuracion_del_PacienteGenerateID()
        {
            // Inserts an entity holding only default values; the service result becomes both the
            // response body and, parsed as an integer, the log key.
            Configuracion_del_Paciente varConfiguracion_del_Paciente = new Configuracion_del_Paciente();
            string postResult = "-1";
            try
            {
                postResult = Convert.ToString(service.Insert(varConfiguracion_del_Paciente));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(postResult), BitacoraHelper.TypeSql.INSERT, "sp_Configuracion_del_PacienteGenerateID", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException se)
            {
                // Logged with key 0 under the GenerateID procedure name before the 500 is
                // returned.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Configuracion_del_PacienteGenerateID", new JavaScriptSerializer().Serialize(varConfiguracion_del_Paciente), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
            }

            
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, postResult, Configuration.Formatters.JsonFormatter);
        }
 
		[HttpGet]
         public HttpResponseMessage GetAllTunnel(string user, string password)
         {
             // Each Tunnel method creates its own WebClient, authenticates with headers from
             // TokenManager for the given user and password, and targets baseApi plus
             // ApiControllerUrl, i.e. the matching action of this controller on the configured
             // host.
             System.Net.WebClient wc = new System.Net.WebClient();
             wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
             string data = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
             JavaScriptSerializer dserializer = new JavaScriptSerializer();
             // The remote JSON list is deserialized into typed objects and then serialized again
             // by the local JSON formatter.
             List<Configuracion_del_Paciente> result = dserializer.Deserialize<List<Configuracion_del_Paciente>>(data);
             return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
         }
 
 		[HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
            // The id is passed as a query string, matching the Get(int id) signature.
            string data = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer dserializer = new JavaScriptSerializer();
            Configuracion_del_Paciente result = dserializer.Deserialize<Configuracion_del_Paciente>(data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
 
 	    [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that DownloadString decodes the reply correctly, since the text is
            // passed on as-is.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and added only when non-empty; e.g. startRowIndex 1,
            // maximumRows 10 and Where "Folio=3" give
            // ListaSelAll?startRowIndex=1&maximumRows=10&Where=Folio%3D3.
            string data = wc.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                                                                            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                                                                            + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
        
            // The remote body is not deserialized; it is returned as UTF-8 text/plain exactly as
            // received.
            System.Net.Http.HttpResponseMessage response = new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK);
            response.Content = new System.Net.Http.StringContent(data, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }
 
 		[HttpPost]
        public HttpResponseMessage PostTunnel(Configuracion_del_Paciente emp, string user, string password)
        {            
            System.Net.WebClient wc = new System.Net.WebClient();
            // The header collection is replaced here, so Content-Type has to be set afterwards or
            // the assignment would discard it.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string data = jss.Serialize(emp);
            // UploadString sends the serialized entity as the POST body and returns the remote
            // reply, which is wrapped as a JSON string in a 200 response whatever that reply
            // contains.
            string response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }
 
 		[HttpPut]
        public HttpResponseMessage PutTunnel(Configuracion_del_Paciente emp,string user, string password)
        {            
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string data = jss.Serialize(emp);
            // The Id query value comes from emp.Folio, so the remote Put's check that the id
            // equals Folio holds for any entity sent through this method.
            string response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);
            return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

		[HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id,string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
            wc.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string, and the remote reply is returned as a JSON string with status 200.
            string response = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

	}
}
