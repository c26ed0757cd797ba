/*
 * Exposes HTTP endpoints that read and write Semanas_Planes records through the injected
 * ISemanas_PlanesService and record every write attempt as a log row built by
 * BitacoraHelper.GetBitacora and stored through ISpartan_Bitacora_SQLService. The authorized
 * actions call the service directly and answer with JSON, logging after the service call inside
 * the same try block. The Tunnel actions take a user and password, get authentication headers from
 * TokenManager, and call this controller's own routes over HTTP at baseApi plus ApiControllerUrl,
 * relaying what comes back. Both the logging and the tunnel URLs depend on the state set up in the
 * constructor.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Services.Semanas_Planes;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{

    public class Semanas_PlanesController : BaseApiController
    {
        private ISemanas_PlanesService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes; static, so
        /// all instances share the one value.
        /// </summary>
        private static int object_id = 44601;
        public string baseApi;
        /// <summary>
        /// Static and reassigned to the same route prefix by every constructor call; the Tunnel
        /// actions append action names to it, so it must not end with a slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Semanas_PlanesController(ISemanas_PlanesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL setting must exist, because the indexer yields null for a missing key
            // and ToString would then throw, so the controller could not be built; it also needs a
            // trailing slash, since the tunnel URLs are joined with no separator.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Semanas_Planes";
        }

        // GET api/Semanas_Planes/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result goes back with 200 as is; no not-found check is made here.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Semanas_Planes
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);

        }

        // GET api/Semanas_Planes
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A separate count query with the same filter fills RowCount, so the client gets the
            // total of matching rows while items holds only the requested page, e.g. 40 matches
            // with maximumRows 10 give 10 items and RowCount 40.
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, (items), Configuration.Formatters.JsonFormatter);

        }

        // GET api/Semanas_Planes
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);

        }

        // GET api/Semanas_Planes
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and order strings are handed to the service unchanged.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Semanas_Planes
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes varSemanas_Planes)
        {
            if (ModelState.IsValid)
            {
                string ret = "-1";
                try
                {
                    // The insert result becomes the response body, and the next line also parses
                    // it with Convert.ToInt32 as the record id for the log; only ServiceException
                    // is caught, so other exceptions from either call leave the method.
                    ret = Convert.ToString(service.Insert(varSemanas_Planes));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_InsSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), true, null);
                    // Because logging sits inside the try, a ServiceException thrown by the log
                    // insert lands in the same catch as one thrown by the record insert.
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists after a failed insert, so the log entry uses 0 as the record
                    // id.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), true, null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens every ModelState entry's errors into one list, taking ErrorMessage when
                // it is non-empty and otherwise the attached exception's message.
                List<string> errors = ModelState
                      .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList())
                      .ToList();
                // The same messages are joined with commas for the log, while the response body
                // carries them as a list.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


        // PUT api/Semanas_Planes/5
        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes varSemanas_Planes)
        {
            // The route id must equal the body's Folio; a valid model with a mismatch also takes
            // the else branch, e.g. PUT to id 5 with Folio 6 returns 400 with an empty error list.
            if (ModelState.IsValid && id == varSemanas_Planes.Folio)
            {
                string ret = "-1";
                try
                {
                    ret = Convert.ToString(service.Update(varSemanas_Planes));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Unlike Post's catch, the failure log here carries the route id and the
                    // exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                List<string> errors = ModelState
                      .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList())
                      .ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string ret = "-1";
            try
            {
                // The log payload is just the serialized id, e.g. 5 becomes "5", since no record
                // body is available.
                ret = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSemanas_Planes", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSemanas_Planes", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Semanas_Planes/5
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes varSemanas_Planes_Datos_Generales)
        {
            // No ModelState check and no route id: the body's Folio alone names the record, and
            // the log reuses the full update's procedure name.
            string ret = "-1";
            try
            {
                ret = Convert.ToString(service.Update_Datos_Generales(varSemanas_Planes_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varSemanas_Planes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varSemanas_Planes_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSemanas_Planes", new JavaScriptSerializer().Serialize(varSemanas_Planes_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Semanas_Planes
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a quoted Folio filter, e.g. id 7 gives Semanas_Planes.Folio='7', and asks for
            // one row; First throws InvalidOperationException when nothing matches. Only Folio,
            // Semana and Semanas_del_mes are copied into a fresh object, so every other field in
            // the response keeps its default.
            var Semanas_PlanesItem = service.ListaSelAll(1, 1, "Semanas_Planes.Folio='" + id + "'", "").Semanas_Planess.First(); Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes Semanas_Planes_Datos_Generales = new Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes();
            Semanas_Planes_Datos_Generales.Folio = Semanas_PlanesItem.Folio;
            Semanas_Planes_Datos_Generales.Semana = Semanas_PlanesItem.Semana;
            Semanas_Planes_Datos_Generales.Semanas_del_mes = Semanas_PlanesItem.Semanas_del_mes;
            return Request.CreateResponse(HttpStatusCode.OK, Semanas_Planes_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Semanas_Planes
        [Authorize, HttpGet]
        public HttpResponseMessage Semanas_PlanesGenerateID()
        {
            // A blank object is inserted to obtain a new key, and the key is returned as a string
            // for the client to fill in later.
            var item = new Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes();
            string ret = "-1";
            try
            {
                ret = Convert.ToString(service.Insert(item));
                // The insert goes through service.Insert, but the log records it under the
                // GenerateID procedure name.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_Semanas_PlanesGenerateID", new JavaScriptSerializer().Serialize(item), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Semanas_PlanesGenerateID", new JavaScriptSerializer().Serialize(item), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }


        // GET api/Semanas_Planes/GetAllTunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // No Authorize attribute here: the supplied credentials are exchanged for headers and
            // the authorized GetAll route is called over HTTP; a WebException from the download is
            // not caught.
            WebClient GetCotizacion = new WebClient();
            GetCotizacion.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password); ;
            var varCotizacion_json = GetCotizacion.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is deserialized into typed records and serialized again by the
            // JSON formatter in the response.
            List<Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes> data = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes>>(varCotizacion_json);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Semanas_Planes/GetTunnel/5
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient GetCotizacion = new WebClient();
            GetCotizacion.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Targets the Get action with the id as a query parameter.
            var varCotizacion_json = GetCotizacion.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes data = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes>(varCotizacion_json);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        // get api/Semanas_Planes
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set so non-ASCII text in the downloaded JSON decodes correctly.
            WebClient GetCotizacion = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are escaped and appended only when non-empty, leaving ListaSelAll's
            // defaults of empty strings otherwise; Web API query binding ignores case, so they
            // reach its where and order parameters.
            var varCotizacion_json = GetCotizacion.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downstream JSON is relayed unchanged as plain text rather than deserialized, so
            // its RowCount and paging shape pass straight through.
            HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(varCotizacion_json, System.Text.Encoding.UTF8, "text/plain") };
            return resp;
        }

        // POST api/Semanas_Planes
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes emp, string user, string password)
        {
            WebClient SendCotizacion = new WebClient();
            SendCotizacion.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password); ;
            // Set after Headers is replaced, since assigning Headers swaps the whole collection
            // and would drop an earlier Content-Type.
            SendCotizacion.Headers["Content-Type"] = "application/json";
            string sPosData = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the downstream body as a string, which the JSON formatter then
            // wraps as a quoted JSON string rather than an object.
            var Response_res = SendCotizacion.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", sPosData);
            return Request.CreateResponse(HttpStatusCode.OK, Response_res, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Semanas_Planes/5
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Semanas_Planes.Semanas_Planes emp, string user, string password)
        {
            WebClient SendCotizacion = new WebClient();
            SendCotizacion.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            SendCotizacion.Headers["Content-Type"] = "application/json";
            string sPosData = new JavaScriptSerializer().Serialize(emp);
            // The query id comes from the body's Folio, so the route id check in Put always
            // matches for requests sent this way.
            var Response_res = SendCotizacion.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", sPosData);
            return Request.CreateResponse(HttpStatusCode.OK, Response_res, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Elimina un objeto tipo Semanas_Planes. 
        /// </summary>
        /// <param name="id">Parametro de la llave primaria.</param>
        /// <param name="user">Parametro del usuario que ejecuta el metodo</param>
        /// <param name="password">Parametro del password del usuario que ejecuta el metodo</param>
        /// <returns>int</returns>
        // DELETE api/Semanas_Planes/5
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient SendCotizacion = new WebClient();
            SendCotizacion.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            SendCotizacion.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; only the id in the query string identifies the
            // record.
            var Response_res = SendCotizacion.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, Response_res, Configuration.Formatters.JsonFormatter);
        }


    }
}
