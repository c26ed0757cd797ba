/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Configuracion_de_Indicadores
 * records, handing all data work to the injected service. Each write (Post, Put, Delete,
 * Put_Datos_Generales, Configuracion_de_IndicadoresGenerateID) writes an audit entry through the
 * bitacora service with object_id, a stored procedure name and the JSON-serialized payload, both
 * when the service succeeds and when it throws ServiceException. It then answers 200 with the
 * service result as a string, or 500 with the exception message. The Tunnel methods skip the
 * service and forward the call over HTTP to this same route prefix, using the configured base URL
 * and auth headers built from a user and password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;

using oAuth.WebApi.Helpers;

using Zalrimex.Core.Classes.Configuracion_de_Indicadores;
using Zalrimex.Services.Configuracion_de_Indicadores;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action resolves its data through the service fields set in the constructor; no method
    /// caches records between requests.
    /// </summary>
    public class Configuracion_de_IndicadoresController : BaseApiController
    {
        /// <summary>
        /// Supplies all record reads and writes; its return values become the response bodies.
        /// </summary>
        private IConfiguracion_de_IndicadoresService service;
        /// <summary>
        /// Receives one audit entry per write attempt, whether the attempt succeeds or fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Fixed object identifier passed to every audit entry this controller writes, so all of
        /// its entries share it.
        /// </summary>
        private readonly static int object_id = 44848;
        
       
        /// <summary>
        /// Static, so it is shared by all instances; each constructor call sets it to the same
        /// relative route, which the Tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Root address the Tunnel methods call; it is joined to ApiControllerUrl by plain
        /// concatenation, so it must end with a slash.
        /// </summary>
        public string baseApi;
        
        public Configuracion_de_IndicadoresController(IConfiguracion_de_IndicadoresService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, so without a DBBaseURL entry
            // ToString throws and the controller cannot be built.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Configuracion_de_Indicadores";
        }
        // ---------------------------------------------------
        // RECOGER UN REGISTRO POR SU CLAVE PRIMARIA.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores/{id}
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The record comes straight from the service and is serialized as returned.
            Configuracion_de_Indicadores c = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, c, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // RECOGER TODOS LOS REGISTROS.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns the full list unfiltered; an empty table gives an empty JSON array.
            IList<Configuracion_de_Indicadores> lisConfiguracion_de_IndicadoResult = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lisConfiguracion_de_IndicadoResult, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // RECOGER TODOS LOS REGISTROS.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores/ListaSelAll
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, string where = "", string order = "")
        {
            // Fetches one page; the paging model from the service is reused as the response body.
            Configuracion_de_IndicadoresPagingModel lisConfiguracion_de_IndicadoResult = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a separate count query over the same filter, so the client
            // gets the page rows and the total matching rows for computing page counts.
            lisConfiguracion_de_IndicadoResult.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lisConfiguracion_de_IndicadoResult, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // RECOGER TODOS LOS REGISTROS.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but calls SelAllComplete, so the content of each record depends
            // on that service method.
            IList<Configuracion_de_Indicadores> lisConfiguracion_de_IndicadoResult = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lisConfiguracion_de_IndicadoResult, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // RECOGER TODOS LOS REGISTROS.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go unchanged to the service, which applies them to the
            // selection.
            IList<Configuracion_de_Indicadores> lisConfiguracion_de_IndicadoResult = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lisConfiguracion_de_IndicadoResult, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // INSERTAR UN REGISTRO.
        // ---------------------------------------------------
        // POST /api/Configuracion_de_Indicadores
        [Authorize]
        public HttpResponseMessage Post([FromBody]Configuracion_de_Indicadores varConfiguracion_de_Indicadores)
        {
            // Invalid bodies skip the insert entirely and go to the 400 branch, which still writes
            // an audit entry.
            if (ModelState.IsValid)
            {
                // Stays "-1" only if the insert never returns; any returned value replaces it.
                string result = "-1";

                try
                {
                    // The service's return value, converted to string, is both the response body
                    // and, parsed back to int, the key logged in the audit entry.
                    result = Convert.ToString(service.Insert(varConfiguracion_de_Indicadores));

                    // The audit payload is the request body as JSON, not the stored row.
                    var newRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                    // Only ServiceException is caught below, so a non-numeric result failing
                    // Convert.ToInt32 here propagates out of the action.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_de_Indicadores", newRecord);
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var newRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                    // No key exists after a failed insert, so 0 is logged, and this overload is
                    // called without the failure flag and message that the Put failure path
                    // passes.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_de_Indicadores", newRecord);
                    this.serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list; when an error has an empty
                // ErrorMessage, its exception message is used instead. For example, a missing
                // required field plus a JSON conversion failure yields two strings.
                var query = (from m in ModelState
                             from err in m.Value.Errors
                             select (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList();

                var newRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                // The error list is joined with commas into one string for the audit entry, with
                // the false flag marking the attempt as unsuccessful.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsConfiguracion_de_Indicadores", newRecord, false, string.Join(",", query.ToArray()));
                this.serviceBitacora.Insert(bitacora);

                // The client gets the same messages as a JSON array.
                return Request.CreateResponse(HttpStatusCode.BadRequest, query);
            }


        }

        // ---------------------------------------------------
        // MODIFICAR UN REGISTRO.
        // ---------------------------------------------------
        // PUT /api/Configuracion_de_Indicadores/{id}
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, [FromBody]Configuracion_de_Indicadores varConfiguracion_de_Indicadores)
        {
            // The route id must equal the body's Folio. A mismatch such as id 5 with Folio 7 falls
            // into the 400 branch with a valid model state, so the returned error list is empty.
            if (ModelState.IsValid && id == varConfiguracion_de_Indicadores.Folio)
            {
                string result = "-1";

                try
                {
                    // The service's update result, as a string, becomes the 200 response body.
                    result = Convert.ToString(service.Update(varConfiguracion_de_Indicadores));
                    var updateRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                    // The route id, already checked against Folio, is the logged key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_de_Indicadores", updateRecord);
                    this.serviceBitacora.Insert(bitacora);

                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var updateRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                    // Unlike the Post failure path, the exception message and the false flag are
                    // written to the audit entry.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_de_Indicadores", updateRecord, false, ex.Message);
                    this.serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var query = (from m in ModelState
                             from err in m.Value.Errors
                             select (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList();

                var updateRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores);

                // The mismatched-id case is logged here with the route id, not the body's Folio.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_de_Indicadores", updateRecord, false, string.Join(",", query.ToArray()));
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, query);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Returned only if the delete throws before assigning; a ServiceException returns 500
            // instead.
            string result = "-1";

            try
            {
                result = Convert.ToString(service.Delete(id));
                // Only the id is serialized as the audit payload; for id 12 that is the JSON text
                // 12.
                var updateRecord = new JavaScriptSerializer().Serialize(id);

                // Logged under the delete procedure name with the same id that was removed.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelConfiguracion_de_Indicadores", updateRecord);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var updateRecord = new JavaScriptSerializer().Serialize(id);

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelConfiguracion_de_Indicadores", updateRecord, false, ex.Message);
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // ACTUALIZAR UN REGISTRO DESDE DATOS GENERALES.
        // ---------------------------------------------------
        // PUT /api/Configuracion_de_Indicadores/Put_Datos_Generales
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Configuracion_de_Indicadores varConfiguracion_de_Indicadores_Datos_Generales)
        {
            // Unlike Put, there is no model-state or id check: the body's Folio alone selects the
            // record, and the service decides which fields Update_Datos_Generales writes.
            string result = "-1";

            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varConfiguracion_de_Indicadores_Datos_Generales));

                var updateRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores_Datos_Generales);

                // Logged under the same procedure name as the full Put, so audit entries do not
                // separate the two update paths.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, varConfiguracion_de_Indicadores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_de_Indicadores", updateRecord);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var updateRecord = new JavaScriptSerializer().Serialize(varConfiguracion_de_Indicadores_Datos_Generales);

                // A failed partial update records the exception message, as the full Put failure
                // path does.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, varConfiguracion_de_Indicadores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdConfiguracion_de_Indicadores", updateRecord, false, ex.Message);
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // ---------------------------------------------------
        // RECOGER UN REGISTRO PARA DATOS GENERALES.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores/{id}
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Selects the record by building a filter on Folio from the integer id, then takes the
            // first row of a one-row page. If no row matches, First throws
            // InvalidOperationException.
            Configuracion_de_Indicadores c = service.ListaSelAll(1, 1, "Configuracion_de_Indicadores.Folio='" + id.ToString() + "'", "").Configuracion_de_Indicadoress.First();
            // A fresh object receives only the general-data fields, so every other property keeps
            // its default value in the response.
            Configuracion_de_Indicadores c_Datos_Generales = new Configuracion_de_Indicadores();
			c_Datos_Generales.Folio = c.Folio;
			c_Datos_Generales.Nombre = c.Nombre;
			c_Datos_Generales.Indicador = c.Indicador;
			// Each value field is copied with its related lookup object, so the client gets both
			// the stored key and its related data.
			c_Datos_Generales.Indicador_Indicadores_Consultas = c.Indicador_Indicadores_Consultas;
			c_Datos_Generales.Valida_sexo = c.Valida_sexo;
			c_Datos_Generales.Valida_edad = c.Valida_edad;
			c_Datos_Generales.Operador_Limite_Inferior = c.Operador_Limite_Inferior;
			c_Datos_Generales.Operador_Limite_Inferior_Operadores = c.Operador_Limite_Inferior_Operadores;
			c_Datos_Generales.Campo_Limite_Inferior = c.Campo_Limite_Inferior;
			c_Datos_Generales.Campo_Limite_Inferior_Campos_para_Validar_Indicadores = c.Campo_Limite_Inferior_Campos_para_Validar_Indicadores;
			c_Datos_Generales.Operador_Limite_Superior = c.Operador_Limite_Superior;
			c_Datos_Generales.Operador_Limite_Superior_Operadores = c.Operador_Limite_Superior_Operadores;
			c_Datos_Generales.Campo_Limite_Superior = c.Campo_Limite_Superior;
			c_Datos_Generales.Campo_Limite_Superior_Campos_para_Validar_Indicadores = c.Campo_Limite_Superior_Campos_para_Validar_Indicadores;

            return Request.CreateResponse(HttpStatusCode.OK, c_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }
        // ---------------------------------------------------
        // RECOGE LA GENERACION DEL ID.
        // ---------------------------------------------------
        // GET /api/Configuracion_de_Indicadores/Configuracion_de_IndicadoresGenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Configuracion_de_IndicadoresGenerateID()
        {
            // A default, empty entity is inserted only to obtain a new key from the service, which
            // the client receives as a string.
            Configuracion_de_Indicadores value = new Configuracion_de_Indicadores();

            string result = "-1";

            try
            {
                result = Convert.ToString(service.Insert(value));

                var newRecord = new JavaScriptSerializer().Serialize(value);

                // Logged under its own procedure name although the call is the ordinary service
                // Insert, with the new key parsed back to int.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Configuracion_de_IndicadoresGenerateID", newRecord);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var newRecord = new JavaScriptSerializer().Serialize(value);

                // Failure is logged with key 0 and without the failure flag or message.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, Configuracion_de_IndicadoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Configuracion_de_IndicadoresGenerateID", newRecord);
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        //--------------------INICIAN METODOS TUNNEL----------------------//
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Resolves to baseApi followed by the relative route and /GetAll, so the call reaches
            // this controller's GetAll through the configured host.
            var URLApi = baseApi + ApiControllerUrl + "/GetAll";

            WebClient wc = new WebClient();
            // Replaces the whole header collection with the authentication headers produced for
            // the given credentials.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
            // DownloadString throws WebException on a non-success status; nothing here catches it,
            // so the error leaves the action.
            var ogetFromApi = wc.DownloadString(URLApi);
            // The remote JSON is deserialized into records and then serialized again by this
            // action's formatter.
            var ogetFromApiOut = new JavaScriptSerializer().Deserialize<List<Configuracion_de_Indicadores>>(ogetFromApi);

            return Request.CreateResponse(HttpStatusCode.OK, ogetFromApiOut, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id,string user,string password)
        {
            // The id travels as a query parameter; the remote Get binds it by name.
            var URLApi = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();

            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var ogetFromApi = wc.DownloadString(URLApi);
            var ogetFromApiOut = new JavaScriptSerializer().Deserialize<Configuracion_de_Indicadores>(ogetFromApi);

            return Request.CreateResponse(HttpStatusCode.OK, ogetFromApiOut, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            WebClient wc = new WebClient();

            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII characters in the downloaded JSON decode correctly.
            wc.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are URL-escaped and added only when non-empty, so an empty filter
            // sends no parameter and the remote action uses its empty-string defaults.
            var URLApi = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            var ogetFromApi = wc.DownloadString(URLApi);
            // The remote text is passed through untouched as text/plain, not deserialized as in
            // the other tunnels.
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new System.Net.Http.StringContent(ogetFromApi, System.Text.Encoding.UTF8, "text/plain") };

            return response;
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Configuracion_de_Indicadores emp, string user, string password)
        {
            string Url = baseApi + ApiControllerUrl + "/Post";
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced; set earlier, it would be lost, and the
            // remote action needs it to read the body as JSON.
            wc.Headers["Content-Type"] = "application/json";
            var ob = new JavaScriptSerializer().Serialize(emp);
            // Sends the serialized record to the remote Post; the remote response text becomes the
            // value this action returns.
            var OgetFromApi = wc.UploadString(new Uri(Url), "POST", ob);

            // The remote body is returned as a JSON string value, not as a parsed object.
            return Request.CreateResponse(HttpStatusCode.OK, OgetFromApi, Configuration.Formatters.JsonFormatter);
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Configuracion_de_Indicadores emp, string user, string password)
        {
            // The id comes from the record's Folio, so it always matches the body and passes the
            // remote Put's id check.
            string Url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString();
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var ob = new JavaScriptSerializer().Serialize(emp);
            // The remote Put's answer, including its error list on a 400, is returned only if
            // UploadString succeeds, because a non-success status throws.
            var OgetFromApi = wc.UploadString(new Uri(Url), "PUT", ob);

            return Request.CreateResponse(HttpStatusCode.OK, OgetFromApi, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string Url = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; the id rides in the query string.
            var OgetFromApi = wc.UploadString(new Uri(Url), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, OgetFromApi, Configuration.Formatters.JsonFormatter);
        }


        //--------------------TERMINAN METODOS TUNNEL----------------------// 

    }
}
