/*
 * Exposes CRUD, paging and narrower-field endpoints over Detalle_Frecuencia_Notificaciones records
 * by delegating to an injected IDetalle_Frecuencia_NotificacionesService and returning its results
 * as JSON. Every write endpoint (Post, Put, Delete, Put_Datos_Generales and the ID generator)
 * writes one audit row through ISpartan_Bitacora_SQLService, on success and on a caught
 * ServiceException alike, before responding. The audit row is built by BitacoraHelper from the
 * request, a fixed object identifier, the affected key, the operation kind, a procedure label and
 * the JSON-serialized input. The Tunnel methods do not touch the service; they repeat a call
 * against this same controller's route over HTTP, using a base address from configuration and an
 * authentication header built from the caller's user and password.
 */
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Detalle_Frecuencia_Notificaciones;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Frecuencia_Notificaciones;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Http.Results;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Detalle_Frecuencia_Notificaciones Data Controller Web API class.
    /// </summary>
    public class Detalle_Frecuencia_NotificacionesController : BaseApiController
    {
        #region Semi-Automatically Generated

        /// <summary>
        /// Data service that every non-Tunnel endpoint delegates to; injected once per controller
        /// instance and never replaced.
        /// </summary>
        private IDetalle_Frecuencia_NotificacionesService service;

        //ADD BITACORA
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the object identifier in every audit row this controller writes, so
        /// all entries from these endpoints share the same value.
        /// </summary>
        private static int object_id = 44696;

        //end ADD BITACORA

        // Esta es la ruta Base del servicio, tomada del web.config;
        public string baseApi;
        // Esta es la ruta en la que esta este controller
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Both services come from the dependency resolver; the constructor also reads
        /// configuration on every request, because Web API builds a new controller per request.
        /// </summary>
        public Detalle_Frecuencia_NotificacionesController(IDetalle_Frecuencia_NotificacionesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer returns null and ToString throws, so no
            // endpoint here can be reached. The Tunnel methods append ApiControllerUrl directly,
            // so this value must end with a slash for the resulting address to be well formed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so every instance overwrites the same string; because the value is constant,
            // the repeated assignment does not change it.
            ApiControllerUrl = "api/Detalle_Frecuencia_Notificaciones";
        }

        #endregion

        #region Not Recommended To Change

        /// <summary>
        /// GET: api/Detalle_Frecuencia_Notificaciones/{id}
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Detalle_Frecuencia_Notificaciones oDetalle_Frecuencia_Notificaciones = service.GetByKey(id, false);
            // Passing JsonFormatter explicitly makes the response JSON whatever Accept header the
            // client sent.
            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Frecuencia_Notificaciones
                , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// GET: api/Detalle_Frecuencia_Notificaciones
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Frecuencia_Notificaciones> oDetalle_Frecuencia_Notificaciones = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Frecuencia_Notificaciones
                , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Returns one page of rows plus the total count matching the same filter, so a client can
        /// size its pager from RowCount. Empty where and order strings are forwarded as they are.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, String where = "", String order = "")
        {
            Detalle_Frecuencia_NotificacionesPagingModel lstDetalle_Frecuencia_Notificaciones = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count comes from a second service call with the same where text and overwrites
            // whatever RowCount the page model held, so the page and the total are two separate
            // queries.
            lstDetalle_Frecuencia_Notificaciones.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lstDetalle_Frecuencia_Notificaciones
            , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// GET: api/Detalle_Frecuencia_Notificaciones (Completa) (No Borrar)
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Frecuencia_Notificaciones> oDetalle_Frecuencia_Notificaciones = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Frecuencia_Notificaciones
                , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// GET: api/Detalle_Frecuencia_Notificaciones
        /// </summary>
        /// <param name="where"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Detalle_Frecuencia_Notificaciones> oDetalle_Frecuencia_Notificaciones = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Frecuencia_Notificaciones
                , Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// POST: api/Detalle_Frecuencia_Notificaciones
        /// </summary>
        /// <param name="Detalle_Frecuencia_Notificaciones"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Detalle_Frecuencia_Notificaciones varDetalle_Frecuencia_Notificaciones)
        {
            // Model binding fills ModelState before the action runs; an invalid body skips the
            // insert entirely and goes to the 400 branch below.
            if (ModelState.IsValid)
            {
                var IDResponse = "-1";
                try
                {
                    // The service returns the new key, stored as a string so the same value serves
                    // the JSON response. The audit row is written only after the insert returns,
                    // and it converts the key back to int for its record id.
                    IDResponse = Convert.ToString(service.Insert(varDetalle_Frecuencia_Notificaciones));
                    // Log to DB
                    Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, System.Convert.ToInt32(IDResponse), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), true, null);
                    serviceBitacora.Insert(vLog);
                    //end log 
                }
                catch (ServiceException ex)
                {
                    //Log to DB
                    Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), true, null);
                    serviceBitacora.Insert(vLog);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // On success the body is the new key as a JSON string, for example "17" rather
                // than 17.
                return Request.CreateResponse(HttpStatusCode.OK, IDResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects one message per binding error across all properties. When a validator
                // left ErrorMessage empty, which happens for conversion failures, the attached
                // exception's message is used instead.
                List<string> errorReasons = ModelState.SelectMany(m => m.Value.Errors
                   .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                   .ToList())
                   .ToList();
                // The messages are joined with commas into the audit entry, while the client gets
                // them back as a JSON array.
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), false, String.Join(",", errorReasons.ToArray()));
                serviceBitacora.Insert(vLog);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorReasons);
            }
        }

        /// <summary>
        /// Put : api/Detalle_Frecuencia_Notificaciones
        /// </summary>
        /// <param name="Detalle_Frecuencia_Notificaciones"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Detalle_Frecuencia_Notificaciones varDetalle_Frecuencia_Notificaciones)
        {
            // The route id must equal the body's Folio. When the model is valid but the two
            // differ, the else branch still runs and returns 400 with an empty error list, since
            // ModelState holds no errors. For example, id 5 with Folio 6 yields 400 and [].
            if (ModelState.IsValid && id == varDetalle_Frecuencia_Notificaciones.Folio)
            {
                var IDResponse = "-1";
                
                try
                {
                    // The audit row uses the route id rather than anything the service returns,
                    // since both were already checked to be equal.
                    IDResponse = Convert.ToString(service.Update(varDetalle_Frecuencia_Notificaciones));
                    // Log to DB
                    Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), true, null);
                    serviceBitacora.Insert(vLog);
                    //end log 
                }
                catch (ServiceException ex)
                {
                    //Log to DB
                    Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), false, ex.Message);
                    serviceBitacora.Insert(vLog);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, IDResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errorReasons = ModelState.SelectMany(m => m.Value.Errors
                   .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                   .ToList())
                   .ToList();
                // Uses the route id as the record id even when it disagreed with the body's Folio.
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones), false, String.Join(",", errorReasons.ToArray()));
                serviceBitacora.Insert(vLog);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorReasons);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            // Needs no body. The id is serialized on its own as the audit payload, so the log
            // shows just the number.
            var IDResponse = "-1";

            try
            {
                // Whatever the service returns is passed back to the client as a string, in the
                // same way as the Insert and Update results.
                IDResponse = Convert.ToString(service.Delete(id));
                // Log to DB
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(vLog);
                //end log 
            }
            catch (ServiceException ex)
            {
                //Log to DB
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(vLog);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, IDResponse, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        //Intercambio de información sin mostrar datos sensibles para evitar problemas de seguridad
        #region Shared data

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Frecuencia_Notificaciones varDetalle_Frecuencia_Notificaciones_Datos_Generales)
        {
            var IDResponse = "-1";

            try
            {
                // Unlike Put, this method takes no route id and does not check ModelState; the
                // body's Folio alone identifies the record for both the update and the audit row.
                IDResponse = Convert.ToString(service.Update_Datos_Generales(varDetalle_Frecuencia_Notificaciones_Datos_Generales));
                //Log to DB
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Frecuencia_Notificaciones_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones_Datos_Generales), true, null);
                serviceBitacora.Insert(vLog);
                //end Log
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Frecuencia_Notificaciones_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Frecuencia_Notificaciones", new JavaScriptSerializer().Serialize(varDetalle_Frecuencia_Notificaciones_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(vLog);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, IDResponse, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Reuses the paging query with a one-row page and a filter on Folio to fetch a single
            // record. If no row matches, First throws InvalidOperationException and the request
            // fails rather than returning an empty object.
            Detalle_Frecuencia_Notificaciones Detalle_Frecuencia_Notificaciones = service.ListaSelAll(1, 1, "Detalle_Frecuencia_Notificaciones.Folio='" + id.ToString() + "'", "").Detalle_Frecuencia_Notificacioness.First();

            // A fresh object is filled with only the six fields below, so any other property of
            // the stored record reaches the client with its default value.
            Detalle_Frecuencia_Notificaciones oDetalle_Frecuencia_Notificaciones = new Detalle_Frecuencia_Notificaciones();

			oDetalle_Frecuencia_Notificaciones.Folio = Detalle_Frecuencia_Notificaciones.Folio;
			oDetalle_Frecuencia_Notificaciones.Frecuencia = Detalle_Frecuencia_Notificaciones.Frecuencia;
			oDetalle_Frecuencia_Notificaciones.Frecuencia_Tipo_Frecuencia_Notificacion = Detalle_Frecuencia_Notificaciones.Frecuencia_Tipo_Frecuencia_Notificacion;
			oDetalle_Frecuencia_Notificaciones.Dia = Detalle_Frecuencia_Notificaciones.Dia;
			oDetalle_Frecuencia_Notificaciones.Dia_Tipo_Dia_Notificacion = Detalle_Frecuencia_Notificaciones.Dia_Tipo_Dia_Notificacion;
			oDetalle_Frecuencia_Notificaciones.Hora = Detalle_Frecuencia_Notificaciones.Hora;

            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Frecuencia_Notificaciones, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Frecuencia_NotificacionesGenerateID()
        {
            // Inserts a record whose properties all keep their defaults and returns the key the
            // service assigns, giving the caller a Folio before any data is filled in.
            Detalle_Frecuencia_Notificaciones person = new Detalle_Frecuencia_Notificaciones();
            var IDResponse = "-1";
            try
            {
                // The returned key is converted back to int for the audit row, so a non-numeric
                // service result would throw here after the insert has already happened.
                IDResponse = Convert.ToString(service.Insert(person));
                //Log to DB
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, System.Convert.ToInt32(IDResponse), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Frecuencia_NotificacionesGenerateID", new JavaScriptSerializer().Serialize(person), true, null);
                serviceBitacora.Insert(vLog);
                //end log 
            }
            catch (ServiceException ex)
            {
                //Log to DB
                Spartan_Bitacora_SQL vLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Frecuencia_NotificacionesGenerateID", new JavaScriptSerializer().Serialize(person), true, null);
                serviceBitacora.Insert(vLog);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, IDResponse, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region DataRegion

        /// <summary>
        /// Tunel Methods for MVC5 Site
        /// </summary>
        //USE FOR REMOTE CONNECTIONS
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Left empty, so the forwarded call is to the plain GetAll route with no filter.
            String queryString = "";
            // Builds the forwarded request's headers from the supplied credentials. These Tunnel
            // methods carry no Authorize attribute; authentication happens on the forwarded call
            // instead.
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };


            // DownloadString throws WebException when the forwarded call returns a non-success
            // status, and nothing here catches it. The JSON is deserialized and then serialized
            // again for the response.
            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll" + queryString);
            var javaScriptSerializer = new JavaScriptSerializer();
            var emps = javaScriptSerializer.Deserialize<List<Detalle_Frecuencia_Notificaciones>>(jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, string user, string password)
        {
            String queryString = "?id=" + id;
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // The id travels in the query string, so the forwarded Get(int id) binds it from
            // there.
            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get" + queryString);
            var javaScriptSerializer = new JavaScriptSerializer();
            var emp = javaScriptSerializer.Deserialize<Detalle_Frecuencia_Notificaciones>(jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var webClient = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are appended only when non-empty and are percent-encoded. For
            // example, Where "Dia = 2" becomes "&Where=Dia%20%3D%202", which keeps the space and
            // the equals sign from breaking the query.
            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The page JSON is passed through untouched as text/plain, unlike the other Tunnel
            // methods, which wrap their results with the JSON formatter.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(jsonString, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Frecuencia_Notificaciones emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers are assigned, because assigning Headers
            // replaces the whole collection and would drop an earlier Content-Type.
            webClient.Headers["Content-Type"] = "application/json";
            var javaScriptSerializer = new JavaScriptSerializer();
            var json = javaScriptSerializer.Serialize(emp);

            // The body is serialized with JavaScriptSerializer, and the forwarded Post must bind
            // it with its own formatter, so property names have to match on both sides.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            // The forwarded response text, already JSON, is wrapped again as a JSON string, so a
            // new key of 17 arrives as "\"17\"".
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Frecuencia_Notificaciones emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var javaScriptSerializer = new JavaScriptSerializer();
            var json = javaScriptSerializer.Serialize(emp);
            // The key goes in the query string as Id and must match the body's Folio, or the
            // forwarded Put answers 400, which UploadString raises as WebException.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, and the id is carried only
            // in the query string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
