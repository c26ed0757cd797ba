/*
 * Serves HTTP endpoints that read, list, page, insert, update and delete
 * Interpretacion_indice_cintura__cadera records by passing each request to the injected service
 * and wrapping its result in a JSON response. Each write action follows one pattern. It calls the
 * service, builds a log entry with BitacoraHelper tagged with object_id and a stored-procedure
 * name, and stores that entry through the second service. It then returns 200 with the result as a
 * string, or 500 with the ServiceException message. The Tunnel actions carry no Authorize
 * attribute. They get an authentication header from user and password, then call this controller's
 * own routes over HTTP at baseApi plus ApiControllerUrl, so they rely on the constructor having
 * set both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using oAuth.WebApi.Providers;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;

using Zalrimex.Core.Classes.Interpretacion_indice_cintura__cadera;






namespace Zalrimex.WebApi.Controllers
{

    public class Interpretacion_indice_cintura__caderaController : BaseApiController
    {

		/// <summary>
		/// Performs every record operation for the non-Tunnel actions; Get_Datos_Generales also
		/// reuses its paging call as a single-record lookup.
		/// </summary>
		private Zalrimex.Services.Interpretacion_indice_cintura__cadera.IInterpretacion_indice_cintura__caderaService service;
        /// <summary>
        /// Receives one log entry per write attempt, on the success path and in the
        /// ServiceException handler alike.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
		/// <summary>
		/// Root address from the DBBaseURL app setting; Tunnel actions concatenate it directly with
		/// ApiControllerUrl, so it must supply the separating slash itself.
		/// </summary>
		public string baseApi;
        /// <summary>
        /// Shared by all instances and passed as the second argument of every
        /// BitacoraHelper.GetBitacora call, so log entries from this controller carry this one
        /// value.
        /// </summary>
        private static int object_id = 44389;
        /// <summary>
        /// Static, so it is shared across instances; each constructor call writes the same path
        /// again, which keeps it set before any Tunnel action builds a URL.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        //**************************
        //Constructura
        //**************************
        public Interpretacion_indice_cintura__caderaController(Zalrimex.Services.Interpretacion_indice_cintura__cadera.IInterpretacion_indice_cintura__caderaService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // The indexer returns null when DBBaseURL is absent, and ToString on null throws
            // NullReferenceException, so construction fails without that setting.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Interpretacion_indice_cintura__cadera";
        }

        //Metodo: Get
        //Tipo: Funcion
        //Retorna: Interpretacion_indice_cintura__cadera
        //Descripcion: Solicita un registro
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is serialized with status 200, including null; this action
            // produces no not-found status.
            var Interpretacion_indice_cintura__cadera = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Interpretacion_indice_cintura__cadera, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: GetAll
        //Tipo: Funcion
        //Retorna: IEnumerable<Interpretacion_indice_cintura__cadera>
        //Descripcion: Solicita la lista de todos los Interpretacion_indice_cintura__cadera
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // No filter or order is passed here; the GetAll(where, order) overload further down is
            // the filtered variant.
            IList < Interpretacion_indice_cintura__cadera> Interpretacion_indice_cintura__caderas = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Interpretacion_indice_cintura__caderas, Configuration.Formatters.JsonFormatter);
        }




        //Metodo: ListaSelAll
        //Tipo: Funcion
        //Retorna: IEnumerable<Interpretacion_indice_cintura__cadera>
        //Descripcion: Solicita la lista de todos los Interpretacion_indice_cintura__caderas
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // The page is fetched first and its RowCount is then replaced by a separate count with
            // the same where, so RowCount covers all matching rows rather than only the rows in
            // this page.
            Interpretacion_indice_cintura__caderaPagingModel Interpretacion_indice_cintura__caderas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Interpretacion_indice_cintura__caderas.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Interpretacion_indice_cintura__caderas, Configuration.Formatters.JsonFormatter);
        }

        //Metodo: GetAllComplete
        //Tipo: Funcion
        //Retorna: IEnumerable<Interpretacion_indice_cintura__cadera>
        //Descripcion: Solicita la lista de todos los Interpretacion_indice_cintura__cadera
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but backed by SelAllComplete; callers choose this route when
            // they need what that service call returns.
            IList<Interpretacion_indice_cintura__cadera> Interpretacion_indice_cintura__caderas = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Interpretacion_indice_cintura__caderas, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: GetAll
        //Tipo: Funcion
        //Retorna: IEnumerable<Interpretacion_indice_cintura__cadera>
        //Descripcion: Solicita la lista de todos los Interpretacion_indice_cintura__cadera
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API chooses between the two GetAll overloads by the query parameters present, so
            // this one runs only when where and order are both supplied.
            IList<Interpretacion_indice_cintura__cadera> Interpretacion_indice_cintura__caderas = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Interpretacion_indice_cintura__caderas, Configuration.Formatters.JsonFormatter);
        }

        //Metodo: Post
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el modelo <<Interpretacion_indice_cintura__cadera>> para guardarlo en la base de datos.
        [Authorize]
        public HttpResponseMessage Post(Interpretacion_indice_cintura__cadera varInterpretacion_indice_cintura__cadera)
        {
            // Invalid bodies skip the service entirely, go to the else branch and are logged as a
            // failed insert with the validation messages.
            if (ModelState.IsValid)
            {

				// Replaced on success; the catch block returns early, so this initial value is
				// never sent.
				var response = "-1";

                try
                {
                    // The service result is stored as a string and then parsed with
                    // Convert.ToInt32 as the log key, so it must be numeric; a FormatException is
                    // not caught by the ServiceException handler.
                    response = Convert.ToString(service.Insert(varInterpretacion_indice_cintura__cadera));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Key 0 is logged because no record id exists after a failed insert.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), true, null);
                    serviceBitacora.Insert(bitacora);
                    // Only the exception message text is returned; the model is not echoed.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Return detalle de errores
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // Validation messages are joined with commas into the log entry; two errors "A"
                // and "B" are stored as "A,B".
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                // The body is the list of messages collected above, not the comma-joined string.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


        //Metodo: Put
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el modelo <<Interpretacion_indice_cintura__cadera>> para actualizar la base de datos.
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Interpretacion_indice_cintura__cadera varInterpretacion_indice_cintura__cadera)
        {
            // The route id must equal the body's Folio. With id 5 and Folio 6 on an otherwise
            // valid model, control reaches the else branch and returns 400 with an empty error
            // list.
            if (ModelState.IsValid && id == varInterpretacion_indice_cintura__cadera.Folio)
            {

				var response = "-1";

                try
                {
                    // The update result is sent back as a string; unlike Post, it is not parsed,
                    // because the log key is the route id.
                    response = Convert.ToString(service.Update(varInterpretacion_indice_cintura__cadera));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Logged with the failure flag false and the exception message as detail.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each ModelState error contributes its ErrorMessage, or the message of its
                // Exception when ErrorMessage is empty, which happens for binding failures such as
                // malformed JSON.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes by key; the log payload is the serialized id alone, so id 7 is stored as the
        /// JSON text 7.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var response = "-1";

            try
            {
                // Any non-ServiceException from Delete propagates unlogged.
                response = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                // The log entry is written before this 500 response is built, so the failure is
                // recorded even though the caller only sees the message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: Put_Datos_Generales
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el modelo <<Interpretacion_indice_cintura__cadera>> para actualizar campos editables por el usuario.
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Interpretacion_indice_cintura__cadera varInterpretacion_indice_cintura__cadera_Datos_Generales)
        {

			// Unlike Put, this action performs no ModelState check and takes no route id; the key
			// comes only from the body's Folio.
			var response = "-1";

            try
            {
                // Delegates to Update_Datos_Generales but logs under the same stored-procedure
                // name as Put, so the two paths can only be told apart by the call itself.
                response = Convert.ToString(service.Update_Datos_Generales(varInterpretacion_indice_cintura__cadera_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varInterpretacion_indice_cintura__cadera_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varInterpretacion_indice_cintura__cadera_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_indice_cintura__cadera", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }



        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds an equality filter on Folio, so id 12 gives
            // Interpretacion_indice_cintura__cadera.Folio='12', and asks for a page with
            // startRowIndex 1 and maximumRows 1. First() throws InvalidOperationException when no
            // row matches.
            Interpretacion_indice_cintura__cadera var = service.ListaSelAll(1, 1, "Interpretacion_indice_cintura__cadera.Folio='" + id.ToString() + "'", "").Interpretacion_indice_cintura__caderas.First();
            // Copies only the six general-data fields into a fresh object, so every other property
            // goes out at its default value.
            Interpretacion_indice_cintura__cadera varInterpretacion_indice_cintura__cadera = new Interpretacion_indice_cintura__cadera();
            varInterpretacion_indice_cintura__cadera.Folio = var.Folio;
            varInterpretacion_indice_cintura__cadera.Nombre = var.Nombre;
            varInterpretacion_indice_cintura__cadera.Descripcion = var.Descripcion;
            varInterpretacion_indice_cintura__cadera.Sexo = var.Sexo;
            varInterpretacion_indice_cintura__cadera.Sexo_Sexo = var.Sexo_Sexo;
            varInterpretacion_indice_cintura__cadera.Punto_de_corte = var.Punto_de_corte;
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_indice_cintura__cadera, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: Interpretacion_indice_cintura__caderaGenerateID
        //Tipo: Funcion
        //Retorna: HttpResponseMessage
        //Descripcion: Genera un Interpretacion_indice_cintura__caderaID vacio (Para consulta de llaves pendientes de uso)
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_indice_cintura__caderaGenerateID()
        {
            // A new empty model is inserted; the key the service returns is the newly reserved id
            // handed back to the caller.
            Interpretacion_indice_cintura__cadera varInterpretacion_indice_cintura__cadera = new Interpretacion_indice_cintura__cadera();
            var response = "-1";
            try
            {
                response = Convert.ToString(service.Insert(varInterpretacion_indice_cintura__cadera));
                // Like Post, the result must parse as an integer for the log key.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_indice_cintura__caderaGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // Logged with key 0, as in Post, because no id was obtained.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_indice_cintura__caderaGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_indice_cintura__cadera), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }





        //**************************
        //Tunel: oAuth To WebAPI
        //**************************
        //Metodo: GetAllTunnel
        //Tipo: Funcion
        //Retorna: IEnumerable<Interpretacion_indice_cintura__cadera>
        //Descripcion: Solicita la lista de todos los Interpretacion_indice_cintura__cadera
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Headers is replaced wholesale with the collection from TokenManager, so any header
            // set earlier on this client would be lost.
            System.Net.WebClient apiClient = new System.Net.WebClient();
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Calls this controller's own GetAll route; the JSON text is deserialized and then
            // serialized again in the response.
            var result = apiClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            List<Interpretacion_indice_cintura__cadera> models = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Interpretacion_indice_cintura__cadera>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, models, Configuration.Formatters.JsonFormatter);
        }

        //Metodo: GetTunnel
        //Tipo: Funcion
        //Retorna: Interpretacion_indice_cintura__cadera
        //Descripcion: Solicita un Interpretacion_indice_cintura__cadera
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient apiClient = new System.Net.WebClient();
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id travels as a query parameter to the inner Get route.
            var result = apiClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            Interpretacion_indice_cintura__cadera models = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Interpretacion_indice_cintura__cadera>(result);

            return Request.CreateResponse(HttpStatusCode.OK, models, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: ListaSelAllTunnel
        //Tipo: Funcion
        //Retorna: HttpResponseMessage
        //Descripcion: Solicita la lista de Interpretacion_indice_cintura__cadera
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, string user, string password)
        {
            // Only this Tunnel action sets UTF8 on the client, since it forwards the downloaded
            // text unchanged.
            System.Net.WebClient apiClient = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 };
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are appended only when non-empty and are percent-escaped, so a Where
            // of "a b" becomes "&Where=a%20b".
            string request = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var result = apiClient.DownloadString(request);

            // The inner response is passed through as text/plain without deserializing it, unlike
            // the other Tunnel reads.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
        }


        //Metodo: PostTunnel
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el modelo <<Interpretacion_indice_cintura__cadera>> para guardarlo en la base de datos a traves de un tunel de servicios Web.
        [HttpPost]
        public HttpResponseMessage PostTunnel(Interpretacion_indice_cintura__cadera emp, string user, string password)
        {
            System.Net.WebClient apiClient = new System.Net.WebClient();
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment because that assignment replaces the whole
            // collection.
            apiClient.Headers["Content-Type"] = "application/json";
            string data =     new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The inner Post returns a JSON body, and that text is wrapped again as a JSON string,
            // so callers get it double-encoded.
            string result =   apiClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);           
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        //Metodo: PutTunnel
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el modelo <<Interpretacion_indice_cintura__cadera>> para actualizar la base de datos a traves de un tunel de servicios Web.
        [HttpPut]
        public HttpResponseMessage PutTunnel(Interpretacion_indice_cintura__cadera emp, string user, string password)
        {
            System.Net.WebClient apiClient = new System.Net.WebClient();
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            apiClient.Headers["Content-Type"] = "application/json";
            string data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The Id query value is taken from emp.Folio, so the inner Put's check that the route
            // id equals Folio passes for a consistent body.
            string result = apiClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        //Metodo: DeleteTunnel
        //Tipo: Funcion
        //Retorna: String
        //Descripcion: Recibe el id de <<Interpretacion_indice_cintura__cadera>> para eliminarlo de la base de datos a traves de un tunel de servicios Web.
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient apiClient = new System.Net.WebClient();
            apiClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            apiClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id goes only in the
            // query string.
            string result = apiClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


    }
}
