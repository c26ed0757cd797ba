/*
 * Serves HTTP endpoints for Respuesta_Logica records and passes each call to
 * IRespuesta_LogicaService. Every write endpoint (insert, update, delete, key generation) records
 * its attempt through ISpartan_Bitacora_SQLService. The log entry is built by
 * BitacoraHelper.GetBitacora with the shared object_id, and a failure flag and message are added
 * when the write fails. Read endpoints return the service result as JSON with status 200. The
 * Tunnel endpoints never call the service; they forward the request over HTTP to this controller's
 * own routes at baseApi plus ApiControllerUrl, authenticating with a header built from the
 * caller's user and password. Both of those values are set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Respuesta_Logica;
using Zalrimex.Services.Respuesta_Logica;
using Zalrimex.Core.Exceptions.Service;
using System.Data;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Configuration;
using System.Net.Http.Headers;


namespace Zalrimex.WebApi.Controllers
{
   
    /// <summary>
    /// Web API controller whose instances receive the service and log dependencies through the
    /// constructor. Each write handler catches only ServiceException, so any other exception leaves
    /// the action uncaught.
    /// </summary>
    public class Respuesta_LogicaController: BaseApiController
    {
        /// <summary>
        /// Data service behind every non-tunnel endpoint.
        /// </summary>
        private IRespuesta_LogicaService service;
        /// <summary>
        /// Receives one log entry per write attempt, whether it succeeded or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address used by the Tunnel methods. AppSettings returns null for a missing
        /// "DBBaseURL" key, and ToString() on that null fails, so the controller cannot be built
        /// without the setting.
        /// </summary>
        public string baseApi;
		/// <summary>
		/// Static, so it is shared by all instances. Each constructor call assigns the same route
		/// prefix, and the Tunnel URLs depend on it.
		/// </summary>
		public static string ApiControllerUrl { get; set; }

        public Respuesta_LogicaController(IRespuesta_LogicaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Respuesta_Logica";
        }

        // GET api/Respuesta_Logica/Id
        [Authorize]
		public HttpResponseMessage Get(int id)
        {
            // Returns 200 with whatever GetByKey yields. Unlike the write endpoints, it catches no
            // exceptions.
            var varRespuesta_Logica = service.GetByKey(id); 
            return Request.CreateResponse(HttpStatusCode.OK, varRespuesta_Logica, Configuration.Formatters.JsonFormatter);
        }


        // GET api/Respuesta_Logica
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list straight from the service.
            var lista = service.SelAll(); 
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }



        // GET api/Respuesta_Logica
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Makes two service calls with the same filter. RowCount comes from
            // ListaSelAllCount(where), so it is the total number of matching rows and not the page
            // size. For example, a request with maximumRows 10 against 35 matching rows returns a
            // page of at most 10 items with RowCount 35.
            var respuesta_LogicaPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order); respuesta_LogicaPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, respuesta_LogicaPagingModel, Configuration.Formatters.JsonFormatter);
        }


        // GET api/Respuesta_Logica
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but the list comes from SelAllComplete.
            var lista = service.SelAllComplete(); 
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Respuesta_Logica/Filter
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service unchanged.
            var lista = service.SelAll(where, order); 
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }


        //POST api/Respuesta_Logica
        [Authorize]
        [HttpPost]
		public HttpResponseMessage Post(Respuesta_Logica varRespuesta_Logica)
        {

            // Invalid models never reach the service; they are logged and rejected in the else
            // branch.
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert never returns. It is otherwise replaced by the
                // stringified result and sent back as the response body.
                var IdRetorno = "-1";
                try
                {
                    IdRetorno = Convert.ToString(service.Insert(varRespuesta_Logica));

                    // Convert.ToInt32 requires the insert result to be numeric. The log Insert
                    // sits inside the try, so a ServiceException thrown by the log call also ends
                    // in the catch and returns 500 after a completed insert.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(IdRetorno), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica));
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists on failure, so the entry uses 0 as the id. The false argument
                    // and ex.Message mark the entry as failed.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                       "sp_InsRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, IdRetorno, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens errors from every model-state entry. Errors whose ErrorMessage is empty
                // (such as binding failures) fall back to their Exception's message.
                var messageList = ModelState.SelectMany(m => m.Value.Errors.Select(err =>
                    err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
            )).ToList();


                // Joins the messages with commas into a single log text, while the response keeps
                // them as a list.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica), false, string.Join(",", messageList.ToArray()));
                serviceBitacora.Insert(bitacora);  

                // Returns the individual messages as the 400 body.
                return Request.CreateResponse(HttpStatusCode.BadRequest, messageList);

            }

        }

        //PUT api/Respuesta_Logica
        [Authorize]
        [HttpPut]
		public HttpResponseMessage Put(int id, Respuesta_Logica varRespuesta_Logica)
        {

            // The route id must match the body's Clave. A valid body with mismatched keys, such as
            // id 5 with Clave 7, also goes to the else branch and returns 400 with an empty
            // message list.
            if (ModelState.IsValid && (id == varRespuesta_Logica.Clave))
            {
                var IdRetorno = "-1";
                try
                {
                    // Success is logged under the route id, which the check above has already
                    // matched to Clave.
                    IdRetorno = Convert.ToString(service.Update(varRespuesta_Logica));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica));
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // Unlike Post, the failure entry keeps the real id, because the key is known
                    // before the update runs.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                      "sp_UpdRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica), false, ex.Message);
                    serviceBitacora.Insert(bitacora); 
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, IdRetorno, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Collects messages the same way as Post.
                var messageList = ModelState.SelectMany(m => m.Value.Errors.Select(err =>
                    err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
            )).ToList();


                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica), false, string.Join(",", messageList.ToArray()));
                serviceBitacora.Insert(bitacora); 

                return Request.CreateResponse(HttpStatusCode.BadRequest, messageList);

            }

        }

        /// <summary>
        /// Checks no model state. The serialized id is the only payload written to the log.
        /// </summary>
        [Authorize]
        [HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			// Holds the stringified result of service.Delete, or "-1" if the call never returns.
			var IdRetorno = "-1";
			try
			{
				IdRetorno = Convert.ToString(service.Delete(id));
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
					"sp_DelRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id));
				serviceBitacora.Insert(bitacora);

			}
			catch (ServiceException ex)
			{
				// Failure entries still carry the requested id.
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
				  "sp_DelRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(bitacora); 
				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, IdRetorno, Configuration.Formatters.JsonFormatter);
		}


        //PUT api/Respuesta_Logica
        [Authorize]
        [HttpPut]
		public HttpResponseMessage Put_Datos_Generales(Respuesta_Logica varRespuesta_Logica_Datos_Generales)
        {

            // Performs no ModelState or key check. The body's Clave becomes the log id, and the
            // entry is stored under the same procedure name as Put even though
            // Update_Datos_Generales is called.
            var IdRetorno = "-1";
            try
            {
                IdRetorno = Convert.ToString(service.Update_Datos_Generales(varRespuesta_Logica_Datos_Generales));

                // The entry is written only after Update_Datos_Generales returns.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRespuesta_Logica_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdRespuesta_Logica",  new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRespuesta_Logica_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdRespuesta_Logica", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora); 

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, IdRetorno, Configuration.Formatters.JsonFormatter);

        }



        //GET api/Respuesta_Logica
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter from the integer key; id 5 gives "Respuesta_Logica.Clave='5'". It
            // asks for one row from index 1 and takes First, which throws if no row matches;
            // nothing here catches that.
            var varGatewayRespuesta_Logica = service.ListaSelAll(1, 1, "Respuesta_Logica.Clave='" + id.ToString() + "'", "").Respuesta_Logicas.First();

            // Copies only Clave and Descripcion into a new object, so every other property is
            // returned at its default value.
            var Respuesta_Logica_Datos_Generales = new Respuesta_Logica();
            Respuesta_Logica_Datos_Generales.Clave = varGatewayRespuesta_Logica.Clave;
		    Respuesta_Logica_Datos_Generales.Descripcion = varGatewayRespuesta_Logica.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, Respuesta_Logica_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }




        // GET api/Respuesta_Logica/Respuesta_LogicaGenerateID
        [HttpGet]
        [Authorize]
		public HttpResponseMessage Respuesta_LogicaGenerateID()
        {
            // Inserts an empty entity so the service assigns a key, and that key becomes the
            // response.
            var varRespuesta_Logica = new Respuesta_Logica();

            var IdRetorno = "-1";
            try
            {
                IdRetorno = Convert.ToString(service.Insert(varRespuesta_Logica));
                // Logged under its own procedure name, which separates key-generation inserts from
                // Post inserts in the log.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(IdRetorno), BitacoraHelper.TypeSql.INSERT, 
                        "sp_Respuesta_LogicaGenerateID" , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica));

                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // Failure is logged with id 0, as in Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_Respuesta_LogicaGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varRespuesta_Logica), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, IdRetorno, Configuration.Formatters.JsonFormatter);

        }


        #region Tunnel

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Assigns the header collection from TokenManager using the caller's credentials.
            // DownloadString throws on non-success responses, and that is not caught here.
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                string res = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                // Parses the remote JSON into entities, which the JSON formatter serializes again
                // for the response.
                var retorno = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Respuesta_Logica>>(res);

                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Targets the remote Get action with the id in the query string.
                string res = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
                var retorno = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Respuesta_Logica>(res);

                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {



            // Sets UTF-8 decoding only for this call. The body below is passed through as text, so
            // its characters must decode correctly.
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {

                // Escapes Where and Order and leaves out the parameter entirely when it is empty;
                // a Where of "Clave=3" becomes "&Where=Clave%3D3".
                string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                    (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

                string res = webClient.DownloadString(url);

                // Passes the remote body through unparsed as text/plain instead of re-serializing
                // it.
                return new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(res, System.Text.Encoding.UTF8, "text/plain")
                };
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Respuesta_Logica emp, string user, string password)
        {
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Content-Type is set after the header collection is replaced, so the auth header
                // and JSON type are sent together.
                webClient.Headers["Content-Type"] = "application/json";
                string selObjson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

                // res is the raw remote response body, and the formatter wraps it as a JSON string
                // instead of parsing it.
                string res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", selObjson);
                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Respuesta_Logica emp, string user, string password)
        {
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                webClient.Headers["Content-Type"] = "application/json";
                string selObjson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

                // The key goes into the query from emp.Clave so it matches the body, which the
                // remote Put requires.
                string res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", selObjson);
                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var webClient = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                webClient.Headers["Content-Type"] = "application/json";

                // Sends DELETE with an empty body; the id travels in the query string.
                string res = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }
        }



        #endregion


        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44327;

    }




}
