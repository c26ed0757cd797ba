/*
 * Serves HTTP endpoints that read and write Rutinas records through IRutinasService and return
 * them as JSON. Every write endpoint calls the service and then stores an audit entry built by
 * BitacoraHelper.GetBitacora through ISpartan_Bitacora_SQLService, on the success path and on the
 * ServiceException path. A ServiceException becomes a 500 response carrying its message, and a
 * failed model validation becomes a 400 response carrying the error list. The Tunnel methods take
 * a user and password, get auth headers from TokenManager, and forward the call over HTTP to this
 * same route at the base URL read from the DBBaseURL app setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Zalrimex.Core.Classes.Rutinas;
using Zalrimex.Services.Rutinas;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Request and Configuration used by every action come from the Web API controller base; a new
    /// instance is built per request with both services injected.
    /// </summary>
    public class RutinasController : BaseApiController
    {
        /// <summary>
        /// Source of data for every non-tunnel action; the tunnel actions never touch it.
        /// </summary>
        IRutinasService service;
        /// <summary>
        /// Receives one audit entry per write attempt, including failed and rejected ones.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Static, so one value is shared by all instances; each constructor writes the same value,
        /// and the tunnel actions append an action suffix such as "/GetAll" to it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Concatenated directly before ApiControllerUrl with no separator, so the configured value
        /// must end in a slash to produce a path like ".../api/Rutinas/GetAll".
        /// </summary>
        public string baseApi;

        public RutinasController(IRutinasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // AppSettings returns null for a missing key, and ToString on null throws, so the
            // controller cannot be constructed without a DBBaseURL entry.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Rutinas";
        }

        /// <summary>
        /// Passed unchanged as the object identifier in every audit entry this controller writes.
        /// </summary>
        static Int32 object_id = 44572;

        /// <summary>
        /// Single record
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found check; whatever GetByKey returns for an unknown id is sent
            // back with status 200.
            Rutinas varRutinas = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varRutinas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// All Records
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Rutinas> varRutinaslst = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varRutinaslst, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one query and RowCount from a second count query with the same
            // filter, so the client gets both the rows and the total. Example: 45 matching rows
            // with maximumRows 10 gives at most 10 rows and RowCount 45.
            RutinasPagingModel lstRutinas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lstRutinas.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, lstRutinas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Rutinas> varRutinaslst = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varRutinaslst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings reach the service exactly as received from the query
            // string.
            IList<Rutinas> varRutinaslst = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varRutinaslst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Rutinas varRutinas)
        {
            if (ModelState.IsValid)
            {
                string lId = "-1";
                try
                {
                    // The key returned by Insert is kept as text; it is sent to the client as a
                    // JSON string and parsed back to int for the audit entry.
                    lId = Convert.ToString(service.Insert(varRutinas));

                    // Because this audit write sits inside the try, a ServiceException thrown by
                    // it is also handled by the catch below, after the record was already
                    // inserted.
                    Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(lId), BitacoraHelper.TypeSql.INSERT, "sp_InsRutinas", new JavaScriptSerializer().Serialize(varRutinas), true);

                    serviceBitacora.Insert(BitacoraLog);
                }
                catch (ServiceException ex)
                {
                    // No key exists when the insert fails, so the audit entry uses 0 as the record
                    // id.
                    Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRutinas", new JavaScriptSerializer().Serialize(varRutinas), true);

                    serviceBitacora.Insert(BitacoraLog);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, lId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each ModelState error contributes its message, or the message of its exception
                // when the text is empty, as happens for binding failures. The list is joined with
                // commas for the audit entry and returned as an array in the 400 body.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRutinas", new JavaScriptSerializer().Serialize(varRutinas), false, String.Join(",", errors.ToArray()));

                serviceBitacora.Insert(BitacoraLog);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        #region Bloque para guardar desde Front-End el catalogo en BD

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Rutinas varRutinas)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // for example id 5 with Folio 7, the else branch still runs, and both the 400 body and
            // the audit message are empty because ModelState holds no errors.
            if (ModelState.IsValid && id == varRutinas.Folio)
            {
                string lId = "-1";
                try
                {
                    // The value returned by Update is passed back to the client as a string.
                    lId = Convert.ToString(service.Update(varRutinas));

                    Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRutinas", new JavaScriptSerializer().Serialize(varRutinas), true);

                    serviceBitacora.Insert(BitacoraLog);
                }
                catch (ServiceException ex)
                {
                    // Unlike Post, the failure entry here records the exception message and a
                    // false outcome flag.
                    Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRutinas", new JavaScriptSerializer().Serialize(varRutinas), false, ex.Message);

                    serviceBitacora.Insert(BitacoraLog);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, lId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRutinas", new JavaScriptSerializer().Serialize(varRutinas), false, String.Join(",",errors.ToArray()));

                serviceBitacora.Insert(BitacoraLog);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string lId = "-1";
            try
            {
                // Only the id is needed, so the audit data below is the JSON form of the integer
                // itself.
                lId = Convert.ToString(service.Delete(id));

                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRutinas", new JavaScriptSerializer().Serialize(id), true);

                serviceBitacora.Insert(BitacoraLog);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRutinas", new JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(BitacoraLog);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, lId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// There is no ModelState check and no route id; the body's Folio alone identifies the
        /// record to update and the key written to the audit entry.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Rutinas varRutinas_Datos_Generales)
        {
            string lId = "-1";
            try
            {
                // Uses the service's dedicated update, but the audit entry names the same
                // procedure as the full Put.
                lId = Convert.ToString(service.Update_Datos_Generales(varRutinas_Datos_Generales));

                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, varRutinas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRutinas", new JavaScriptSerializer().Serialize(varRutinas_Datos_Generales), true);

                serviceBitacora.Insert(BitacoraLog);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, varRutinas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRutinas", new JavaScriptSerializer().Serialize(varRutinas_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(BitacoraLog);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, lId, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Loads the row through the paged query with startRowIndex 1, maximumRows 1 and a
            // filter on Folio. First throws InvalidOperationException when no row matches, so an
            // unknown id does not produce a 200 response.
            var gtRutina = service.ListaSelAll(1, 1, "Rutinas.Folio='" + id.ToString() + "'", "").Rutinass.First();

            // Only the fields copied below are set on this new object; every other property keeps
            // its default, so the response carries just the general data and the related display
            // values.
            Rutinas varRutina_Datos_Generales = new Rutinas();

            varRutina_Datos_Generales.Folio = gtRutina.Folio;
            varRutina_Datos_Generales.Fecha_de_Registro = gtRutina.Fecha_de_Registro;
            varRutina_Datos_Generales.Hora_de_Registro = gtRutina.Hora_de_Registro;
            varRutina_Datos_Generales.Usuario_que_Registra = gtRutina.Usuario_que_Registra;
            varRutina_Datos_Generales.Usuario_que_Registra_Spartan_User = gtRutina.Usuario_que_Registra_Spartan_User;
            varRutina_Datos_Generales.Tipo_de_Rutina = gtRutina.Tipo_de_Rutina;
            varRutina_Datos_Generales.Tipo_de_Rutina_Tipo_de_Ejercicio_Rutina = gtRutina.Tipo_de_Rutina_Tipo_de_Ejercicio_Rutina;
            varRutina_Datos_Generales.Nivel_de_dificultad = gtRutina.Nivel_de_dificultad;
            varRutina_Datos_Generales.Nivel_de_dificultad_Nivel_de_dificultad = gtRutina.Nivel_de_dificultad_Nivel_de_dificultad;
            varRutina_Datos_Generales.Sexo = gtRutina.Sexo;
            varRutina_Datos_Generales.Sexo_Sexo = gtRutina.Sexo_Sexo;
            varRutina_Datos_Generales.Nombre_de_la_Rutina = gtRutina.Nombre_de_la_Rutina;
            varRutina_Datos_Generales.Descripcion = gtRutina.Descripcion;
            varRutina_Datos_Generales.Instrucciones = gtRutina.Instrucciones;
            varRutina_Datos_Generales.Equipamiento = gtRutina.Equipamiento;
            varRutina_Datos_Generales.Equipamiento_alterno = gtRutina.Equipamiento_alterno;
            varRutina_Datos_Generales.Estatus = gtRutina.Estatus;
            varRutina_Datos_Generales.Estatus_Estatus = gtRutina.Estatus_Estatus;

            return Request.CreateResponse(HttpStatusCode.OK, varRutina_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage RutinasGenerateID()
        {
            // Inserts a Rutinas whose properties all keep their defaults and returns the key the
            // service reports for it.
            Rutinas varRutina = new Rutinas();
            string lId = "-1";
            try
            {
                lId = Convert.ToString(service.Insert(varRutina));

                // Same service.Insert call as Post, but the audit entry is tagged with a different
                // procedure name.
                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(lId), BitacoraHelper.TypeSql.INSERT, "sp_RutinasGenerateID", new JavaScriptSerializer().Serialize(varRutina), true);

                serviceBitacora.Insert(BitacoraLog);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL BitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_RutinasGenerateID", new JavaScriptSerializer().Serialize(varRutina), true);

                serviceBitacora.Insert(BitacoraLog);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, lId, Configuration.Formatters.JsonFormatter);
        }
        #endregion Bloque para guardar desde Front-End el catalogo en BD

        #region Tunnel of Methods

        /// <summary>
        /// This method allow to get all the records from the URL
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Carries no Authorize attribute; the caller's credentials come from the query string
            // and are turned into headers that replace the client's whole header collection.
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it.
            string requestString = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downstream JSON is parsed into objects and then serialized again by the JSON
            // formatter below.
            var requestObjectList = new JavaScriptSerializer().Deserialize<List<Rutinas>>(requestString);

            return Request.CreateResponse(HttpStatusCode.OK, requestObjectList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This method allow to get a single record from the URL
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended to the query string of the downstream Get action.
            string requestString = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var requestObject = new JavaScriptSerializer().Deserialize<Rutinas>(requestString);

            return Request.CreateResponse(HttpStatusCode.OK, requestObject, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This method allow to get the records using the datasource properties
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="Where"></param>
        /// <param name="Order"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8; the other tunnel actions leave the
            // WebClient default encoding.
            webClient.Encoding = Encoding.UTF8;

            // Where and Order are added only when non-empty and are escaped with EscapeDataString,
            // so a filter such as "Rutinas.Folio=3" travels as "Rutinas.Folio%3D3".
            string requestString = webClient.DownloadString(baseApi
                + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream body, including RowCount, is passed through unchanged as text/plain
            // instead of being parsed.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(requestString, Encoding.UTF8, "text/plain")
            };
        }

        /// <summary>
        /// This method allow to Post a record from the URL
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Rutinas emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced; setting it earlier would lose it.
            webClient.Headers["Content-Type"] = "application/json";
            string jsondata = new JavaScriptSerializer().Serialize(emp);

            // The downstream reply is already JSON text, for example "12" with quotes, and the
            // formatter below encodes that text again as a JSON string.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsondata);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This method allow to Update a record from the URL
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Rutinas emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string jsondata = new JavaScriptSerializer().Serialize(emp);

            // The Id parameter is taken from emp.Folio, so the downstream Put always sees a route
            // id equal to the body's Folio.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", jsondata);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This method allow to Delete a record from the URL
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            // UploadString with an empty body is used so the request can carry the DELETE method.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
