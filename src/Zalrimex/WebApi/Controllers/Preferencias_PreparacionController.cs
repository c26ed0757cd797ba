/*
 * Exposes authorized HTTP endpoints that read, page, insert, update and delete
 * Preferencias_Preparacion records through the injected IPreferencias_PreparacionService, and
 * records each write in a Spartan_Bitacora_SQL entry built by BitacoraHelper and stored through
 * the second injected service. Read actions return the service result as JSON with status 200.
 * Write actions return one of three responses: the service result converted to a string, status
 * 500 with the ServiceException message, or status 400 with the model-state messages. The Tunnel
 * actions carry no Authorize attribute; they take a user and password, get authentication headers
 * from TokenManager, and call this controller's own routes over HTTP at DBBaseURL plus
 * ApiControllerUrl, relaying what comes back.
 */
using Autofac;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Preferencias_Preparacion;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Preferencias_Preparacion;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers

{
    /// <summary>
    /// The tunnel actions depend on the constructor having set baseApi and ApiControllerUrl, since
    /// both are read when the outbound URL is built.
    /// </summary>
    public class Preferencias_PreparacionController : BaseApiController
    {
        IPreferencias_PreparacionService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier to every bitacora entry this controller creates, so all
        /// log rows written by these actions share this value.
        /// </summary>
        static int object_id = 44324;

        #region Propiedades

        public string baseApi;
        /// <summary>
        /// Static and so shared by every controller instance; each constructor assigns it the same
        /// route prefix again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion

        #region Constructor

        public Preferencias_PreparacionController(IPreferencias_PreparacionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent the indexer gives null and ToString throws, so the
            // controller cannot be constructed at all.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Preferencias_Preparacion";
        }

        #endregion

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The status is 200 whatever the service returns; no not-found case is mapped here.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var item = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page, then replaces RowCount with a separate count over the same filter,
            // so the client gets the total number of matching rows rather than the page length;
            // for example a page of 10 out of 57 matches reports 57.
            var item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var item = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Overload of GetAll chosen when where and order are supplied; both are passed to the
        /// service unchanged.
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var item = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Preferencias_Preparacion varPreferencias_Preparacion)

        {
            if (ModelState.IsValid)
            {
                var count = "-1";

                try
                {
                    // The insert result is logged through Convert.ToInt32(count), so a non-numeric
                    // result would throw FormatException, which this catch does not handle.
                    count = Convert.ToString(service.Insert(varPreferencias_Preparacion));

                    Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(count), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), true);
                    serviceBitacora.Insert(item_bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // A failed insert has no key yet, so the entry is logged with key 0 before
                    // status 500 is returned with the exception message.
                    Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), true);
                    serviceBitacora.Insert(item_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, count, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model error into one list, using the exception message when
                // ErrorMessage is empty; the list is joined with commas for the log and returned
                // as the 400 body.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(item_bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Preferencias_Preparacion varPreferencias_Preparacion)
        {
            // A valid model is still rejected when the route id differs from the body's Clave; in
            // that case ModelState has no errors, so the 400 body is an empty list and the log
            // message is empty.
            if (ModelState.IsValid && id == varPreferencias_Preparacion.Clave)
            {
                var count = "-1";
                try
                {
                    // The route id, not the update result, is the key written to the log in both
                    // the success and failure entries.
                    count = Convert.ToString(service.Update(varPreferencias_Preparacion));
                    Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), true);
                    serviceBitacora.Insert(item_bitacora);

                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), false, ex.Message);
                    serviceBitacora.Insert(item_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, count, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(item_bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var count = "-1";
            try
            {
                // The id itself is serialized as the logged payload, so deleting id 7 records the
                // text 7.
                count = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Preparacion", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(item_bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Preparacion", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(item_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, count, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Preferencias_Preparacion varPreferencias_Preparacion_Datos_Generales)
        {
            var count = "-1";
            try
            {
                count = Convert.ToString(service.Update_Datos_Generales(varPreferencias_Preparacion_Datos_Generales));
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varPreferencias_Preparacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion_Datos_Generales), true);
                serviceBitacora.Insert(item_bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varPreferencias_Preparacion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Preparacion", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(item_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, count, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter from the id (5 gives Preferencias_Preparacion.Clave='5') and asks
            // for one row starting at index 1; First throws InvalidOperationException when no row
            // matches.
            var item = service.ListaSelAll(1, 1, "Preferencias_Preparacion.Clave='" + id.ToString() + "'", "").Preferencias_Preparacions.First();

            // Only Clave and Descripcion are copied, so every other property of the response
            // object keeps its default value.
            Preferencias_Preparacion emp = new Preferencias_Preparacion();
            emp.Clave = item.Clave;
            emp.Descripcion = item.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Preferencias_PreparacionGenerateID()
        {

            // Inserts a default-constructed record and returns the insert result as a string,
            // logged under the GenerateID procedure name rather than the normal insert one.
            var varPreferencias_Preparacion = new Preferencias_Preparacion();
            var count = "-1";

            try
            {
                count = Convert.ToString(service.Insert(varPreferencias_Preparacion));
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(count), BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_PreparacionGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), true);
                serviceBitacora.Insert(item_bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                // On failure the entry is logged with key 0 because no result was obtained.
                Spartan_Bitacora_SQL item_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_PreparacionGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Preparacion), true);
                serviceBitacora.Insert(item_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, count, Configuration.Formatters.JsonFormatter);
        }


        #region Tunnel

        /// <summary>
        /// Credentials come from the query string and are exchanged by TokenManager for the headers
        /// of the outbound request.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient objclient = new WebClient();
            objclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string Locations = objclient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is deserialized into a list and then serialized again by the
            // JSON formatter for this response.
            var Result = new JavaScriptSerializer().Deserialize<List<Preferencias_Preparacion>>(Locations);
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient objclient = new WebClient();
            objclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is an int, so it is appended to the query string without encoding.
            string Locations = objclient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var Result = new JavaScriptSerializer().Deserialize<Preferencias_Preparacion>(Locations);
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            WebClient objclient = new WebClient();
            objclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only here, so the downloaded text is decoded as UTF-8 before it is
            // passed on.
            objclient.Encoding = Encoding.UTF8;
            // Where and Order are URL-encoded and left out when empty; for example Where of
            // Clave=3 becomes &Where=Clave%3d3.
            string Locations = objclient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + HttpUtility.UrlEncode(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + HttpUtility.UrlEncode(Order)));
            // The downloaded text is relayed as text/plain without being deserialized, unlike the
            // other tunnel reads.
            var createResponse = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(Locations, Encoding.UTF8, "text/plain")
            };
            return createResponse;
        }
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Preferencias_Preparacion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string Datos = new JavaScriptSerializer().Serialize(emp);
            // WebClient throws WebException when the inner Post answers 400 or 500, so those
            // outcomes surface as exceptions here instead of being relayed.
            string responsed = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Datos);
            // The inner response text is wrapped again as a JSON string, so the caller receives
            // the Post result encoded a second time.
            return Request.CreateResponse(HttpStatusCode.OK, responsed, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Preferencias_Preparacion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string Datos = new JavaScriptSerializer().Serialize(emp);
            // The body's Clave is sent as the Id query value, which satisfies the id check in Put.
            string responsed = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", Datos);

            return Request.CreateResponse(HttpStatusCode.OK, responsed, Configuration.Formatters.JsonFormatter);

        }
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE with an empty body; the id travels only in the query
            // string.
            string responsed = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, responsed, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
