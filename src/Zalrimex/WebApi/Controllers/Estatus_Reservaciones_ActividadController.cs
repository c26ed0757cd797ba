/*
 * Exposes HTTP endpoints that read, create, update and delete Estatus_Reservaciones_Actividad
 * records by delegating to the injected service. Each write endpoint first calls the service and
 * then builds an audit entry with BitacoraHelper.GetBitacora, which it stores through the bitacora
 * service. A failed write is recorded with its error text before the response goes out, and a
 * ServiceException becomes a 500 response. The tunnel methods carry no [Authorize]; they turn a
 * user and password into authentication headers and forward the call to this same controller's
 * routes under baseApi + ApiControllerUrl. They depend on the constructor having set both values.
 */
using Zalrimex.Core.Classes.Estatus_Reservaciones_Actividad;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_Reservaciones_Actividad;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using System;
using System.Web.Script.Serialization;
namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_Reservaciones_ActividadController : BaseApiController
    {
        /// <summary>
        /// Data access for every read and write endpoint; supplied through the constructor.
        /// </summary>
        private IEstatus_Reservaciones_ActividadService service;
        /// <summary>
        /// Receives one audit entry after each write attempt, whether it succeeded or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root address that the tunnel methods prepend to ApiControllerUrl, read from the
        /// DBBaseURL app setting.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all controller instances share it; each construction writes the same route
        /// prefix again.
        /// </summary>
        public static string ApiControllerUrl {get;set;}
        public Estatus_Reservaciones_ActividadController(IEstatus_Reservaciones_ActividadService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so calling ToString here throws and the
            // controller cannot be built without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Reservaciones_Actividad";
        }

        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44433;
        // GET api/Estatus_Reservaciones_Actividad/Get
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The record comes back serialized through the JSON formatter, whatever GetByKey
            // returns for that id.
            Estatus_Reservaciones_Actividad Estatus_Reservaciones_Actividad = service.GetByKey(id, false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Estatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }
        // GET api/Estatus_Reservaciones_Actividad/GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list; the GetAll(where, order) overload below adds a filter and a sort
            // order.
            IList<Estatus_Reservaciones_Actividad> Estatus_Reservaciones_Actividad = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Estatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }
        // GET api/Estatus_Reservaciones_Actividad/ListaSelAll/
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Llamada con parámetros
            Estatus_Reservaciones_ActividadPagingModel Estatus_Reservaciones_ActividadPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page's total comes from a second query that uses the same filter, so it does not
            // depend on maximumRows; a client can page with it while each call returns at most
            // maximumRows rows.
            Estatus_Reservaciones_ActividadPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Estatus_Reservaciones_ActividadPagingModel, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Same shape as GetAll but served by SelAllComplete.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Estatus_Reservaciones_Actividad> Estatus_Reservaciones_Actividad = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Estatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// The filter and order strings go to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Estatus_Reservaciones_Actividad> Estatus_Reservaciones_Actividad = service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Estatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }
        // POST api/Estatus_Reservaciones_Actividad/Post
        [Authorize]
        public HttpResponseMessage Post(Estatus_Reservaciones_Actividad varEstatus_Reservaciones_Actividad)
        {
            // Model binding and validation have already run, so an invalid body goes straight to
            // the audit-and-400 branch and never reaches the service.
            if (ModelState.IsValid)
            {
                // Overwritten by the service's insert result before the OK response; a
                // ServiceException returns early instead.
                string response = "-1";
                try
                {
                    // The insert result is turned into a string so it can be returned as-is and
                    // parsed back into the audit key.
                    response = Convert.ToString(service.Insert(varEstatus_Reservaciones_Actividad));
                    // The audit entry is keyed by the new id parsed from response and flagged
                    // successful. A non-numeric response makes Convert.ToInt32 throw
                    // FormatException, which the ServiceException handler does not catch.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException se)
                {
                    // No id exists after a failed insert, so the failure is recorded under key 0
                    // together with the exception message.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), false, se.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every validation message; when ErrorMessage is empty the binding
                // exception's message is used instead. The list is joined with commas for the
                // audit entry and returned as the 400 body.
                var errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
            }
        }
        // PUT api/Estatus_Reservaciones_Actividad/Put
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_Reservaciones_Actividad varEstatus_Reservaciones_Actividad)
        {
            // Both conditions must hold. For example, id=5 with a body Folio of 7 takes the 400
            // branch even when the model is valid, and then the error list and the audit message
            // are empty.
            if (ModelState.IsValid && id == varEstatus_Reservaciones_Actividad.Folio)
            {
                string response = "-1";
                try
                {
                    // Success is logged under the route id, which the check above has tied to
                    // Folio.
                    response = Convert.ToString(service.Update(varEstatus_Reservaciones_Actividad));
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), true, null);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException se)
                {
                    // A failed update is still logged under the route id, unlike Post, which has
                    // no id and uses 0.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), false, se.Message);
                    serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error collection as Post; the route id is kept as the audit key.
                var errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);

                return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Has no validation step; the id alone decides what is deleted.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string response = "-1";
            try
            {
                // The audit payload is only the serialized id, since no entity body exists here.
                response = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                // A failed delete is logged with the id and the exception message, then answered
                // with 500.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(id), false, se.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        // PUT api/Estatus_Reservaciones_Actividad/Put_Datos_Generales
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Reservaciones_Actividad varEstatus_Reservaciones_Actividad_Datos_Generales)
        {
            // Unlike Put, this skips the ModelState and id checks; the key for the audit entry
            // comes from the body's Folio.
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Update_Datos_Generales(varEstatus_Reservaciones_Actividad_Datos_Generales));
                // Logged under the same procedure name as Put, so audit entries from the two
                // endpoints look the same apart from their payload.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Reservaciones_Actividad_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad_Datos_Generales), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Reservaciones_Actividad_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Reservaciones_Actividad", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        // GET api/Estatus_Reservaciones_Actividad/Get_Datos_Generales
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks ListaSelAll for one row filtered on Folio equal to id and takes First. If no
            // row matches, First throws InvalidOperationException and the call fails without a
            // 404.
            Estatus_Reservaciones_Actividad variable = service.ListaSelAll(1, 1, "Estatus_Reservaciones_Actividad.Folio='" + id.ToString() + "'", "").Estatus_Reservaciones_Actividads.First();
            // Only Folio and Descripcion are copied into a fresh object, so every other property
            // in the response keeps its default value.
            Estatus_Reservaciones_Actividad var = new Estatus_Reservaciones_Actividad();
            var.Folio = variable.Folio;
            var.Descripcion = variable.Descripcion;
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }
        // GET api/Estatus_Reservaciones_Actividad/Estatus_Reservaciones_ActividadGenerateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_Reservaciones_ActividadGenerateID()
        {
            // An empty entity is inserted to reserve a new key, so this GET creates a row every
            // time it is called.
            Estatus_Reservaciones_Actividad varEstatus_Reservaciones_Actividad = new Estatus_Reservaciones_Actividad();
            string response = "-1";
            try
            {
                // The returned id string becomes both the response body and the audit key.
                response = Convert.ToString(service.Insert(varEstatus_Reservaciones_Actividad));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Reservaciones_ActividadGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), true, null);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                // Failure is logged under key 0 and reported as 500, the same way Post handles a
                // failed insert.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_Reservaciones_ActividadGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Reservaciones_Actividad), false, se.Message);
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        //Métodos tunnel



        // GET api/Estatus_Reservaciones_Actividad/GetAllTunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // TokenManager turns the user and password into authentication headers for the
            // forwarded call to the authorized GetAll route.
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // WebClient throws WebException on a non-success status, so an error from the target
            // route surfaces as an exception here and not as that route's status.
            string varList = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var JsonSerializer = new JavaScriptSerializer();
            // The downloaded JSON is deserialized into a list and then serialized again by the
            // JSON formatter.
            List<Estatus_Reservaciones_Actividad> varEstatus_Reservaciones_Actividad = JsonSerializer.Deserialize<List<Estatus_Reservaciones_Actividad>>(varList);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varEstatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Estatus_Reservaciones_Actividad/GetTunnel
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id travels as a query-string value to the authorized Get route.
            string varStringResponse = wc.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
            var JsonSerializer = new JavaScriptSerializer();
            // Deserialized into a single entity before it is sent back as JSON.
            Estatus_Reservaciones_Actividad varEstatus_Reservaciones_Actividad = JsonSerializer.Deserialize<Estatus_Reservaciones_Actividad>(varStringResponse);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varEstatus_Reservaciones_Actividad, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Estatus_Reservaciones_Actividad/ListaSelAllTunnel/
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Encoding is set to UTF-8 so DownloadString decodes the response text as UTF-8.
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are added only when non-empty and are URI-escaped; for example,
            // Where "Folio=3" is sent as "&Where=Folio%3D3".
            var message = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downloaded body is relayed as text/plain without being deserialized, so the
            // client receives the target's JSON text as it is.
            var result = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(message, Encoding.UTF8, "text/plain") };
            return result;
        }

        // POST api/Estatus_Reservaciones_Actividad/PostTunnel
        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Reservaciones_Actividad emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The JSON content type lets the target Post route bind the uploaded text as the
            // entity body.
            wc.Headers["Content-Type"] = "application/json";
            var JsonSerializer = new JavaScriptSerializer();
            var data = JsonSerializer.Serialize(emp);
            // The target's response text is returned as a JSON string value, so a new id arrives
            // as a quoted string.
            var message = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Estatus_Reservaciones_Actividad/PutTunnel
        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Reservaciones_Actividad emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            wc.Headers["Content-Type"] = "application/json";
            var JsonSerializer = new JavaScriptSerializer();
            var data = JsonSerializer.Serialize(emp);
            // Id comes from emp.Folio, which satisfies the id == Folio check in Put.
            var message = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
        }

        // DELETE api/Estatus_Reservaciones_Actividad/DeleteTunnel/
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            wc.Headers["Content-Type"] = "application/json";
            // UploadString sends a DELETE with an empty body; the id travels only in the query
            // string.
            var message = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
        }
    }
}
