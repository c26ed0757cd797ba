/*
 * Exposes one record type, keyed by Folio, as a Web API resource. The authorized select actions
 * pass their arguments straight to the injected service and return its result as JSON. Each write
 * action calls the service and then writes a Spartan_Bitacora_SQL audit record through the second
 * service, both on success and on ServiceException. A ServiceException becomes a 500 whose body is
 * the exception message, and an invalid model becomes a 400 listing the model errors. The Tunnel
 * actions have no Authorize attribute: they get an authentication header from TokenManager using
 * the caller's user and password, then forward the call over HTTP to ApiControllerUrl under the
 * base URL from the DBBaseURL setting.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Detalle_de_Maximos_por_Semana_de_Suscripcion;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_de_Maximos_por_Semana_de_Suscripcion;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_de_Maximos_por_Semana_de_SuscripcionController : BaseApiController
    {
        #region Propiedades
        /// <summary>
        /// Passed as the object identifier in every audit record this controller writes, so all of
        /// them share this value; being static, it is one value across all controller instances.
        /// </summary>
        private static int object_id = 44865;
        private IDetalle_de_Maximos_por_Semana_de_SuscripcionService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every Tunnel URL; ApiControllerUrl is appended by plain concatenation, so the
        /// configured value must already end where a path segment can begin, for example with a
        /// slash.
        /// </summary>
        public String baseApi;
        /// <summary>
        /// Static and reassigned to the same literal by every constructor call; only the Tunnel
        /// actions read it, to build the forwarded route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion
        public Detalle_de_Maximos_por_Semana_de_SuscripcionController(IDetalle_de_Maximos_por_Semana_de_SuscripcionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so without DBBaseURL the ToString call
            // throws and the controller cannot be constructed at all, not even for the non-Tunnel
            // actions.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_de_Maximos_por_Semana_de_Suscripcion";
        }

        #region Select Functions 
        [Authorize]
        public HttpResponseMessage Get(int id) //lookup
        {
            // Whatever the service returns, including null, is sent with status 200; this action
            // has no separate not-found response. The second argument is false here and in every
            // other select call in this controller.
            Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_de_Maximos_por_Semana_de_Suscripcion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns every record the service yields, with no paging or filter.
            IList<Detalle_de_Maximos_por_Semana_de_Suscripcion> varDetalle_de_Maximos_por_Semana_de_Suscripciones = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_de_Maximos_por_Semana_de_Suscripciones, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")//grid list
        {
            // Two service calls make up one page: the first fills the page of rows, then RowCount
            // is overwritten by a separate count using the same where text. The client therefore
            // gets one page plus the total number of matching rows.
            Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel obj_Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            obj_Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, obj_Detalle_de_Maximos_por_Semana_de_SuscripcionPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete() //Combo box
        {
            // Same shape as GetAll but uses SelAllComplete, whose result set is decided by the
            // service.
            IList<Detalle_de_Maximos_por_Semana_de_Suscripcion> varDetalle_de_Maximos_por_Semana_de_Suscripciones = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_de_Maximos_por_Semana_de_Suscripciones, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings reach the service unchanged; this overload differs from
            // the parameterless GetAll only by these two arguments.
            IList<Detalle_de_Maximos_por_Semana_de_Suscripcion> varDetalle_de_Maximos_por_Semana_de_Suscripciones = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_de_Maximos_por_Semana_de_Suscripciones, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Insert Functions 
        [Authorize]
        public HttpResponseMessage Post(Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion)
        {
            if (ModelState.IsValid)
            {
                // Initial value only: every path that returns response has first replaced it with
                // the service result.
                string response = "-1";
                try
                {
                    // The service's return value becomes the response body. Parsed back to an int,
                    // it also becomes the record id in the audit entry. If that text is not an
                    // integer, Convert.ToInt32 throws FormatException, which the ServiceException
                    // catch does not handle.
                    response = Convert.ToString(service.Insert(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                    Spartan_Bitacora_SQL obj_bitacora_exito = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        Convert.ToInt32(response),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_de_Maximos_por_Semana_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                    // Runs only after the service call has returned, so an exception thrown while
                    // writing the audit entry escapes the action even though the insert call
                    // already completed.
                    this.serviceBitacora.Insert(obj_bitacora_exito);
                }
                catch (ServiceException ex)
                {
                    // No record id exists after a failed insert, so 0 is logged. Unlike the
                    // success entry, this one carries false and the exception message.
                    Spartan_Bitacora_SQL obj_bitacora_error = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_de_Maximos_por_Semana_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion),
                        false,
                        ex.Message);
                    this.serviceBitacora.Insert(obj_bitacora_error);
                    // The body is the bare message string, and no formatter is named, unlike the
                    // 200 responses.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }

            // this code only occurs if the model is not valid
            var errorList = (from m in ModelState.Values
                             from err in m.Errors
                             select (String.IsNullOrEmpty(err.ErrorMessage) ? err.Exception.Message : err.ErrorMessage)).ToList();
            // Each model error contributes its ErrorMessage or, when that is empty, its
            // exception's message. The audit entry joins them with commas, so errors "A" and "B"
            // are logged as "A,B", while the 400 body keeps them as a list.
            Spartan_Bitacora_SQL obj_bitacora = BitacoraHelper.GetBitacora(
                this.Request,
                object_id,
                0,
                BitacoraHelper.TypeSql.INSERT,
                "sp_InsDetalle_de_Maximos_por_Semana_de_Suscripcion",
                new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion),
                false,
                String.Join(",", errorList.ToArray()));
            this.serviceBitacora.Insert(obj_bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }
        #endregion

        #region Update Functions 
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion)
        {
            // The route id must equal the body's Folio. If the model is valid but the ids differ,
            // control reaches the 400 branch with no model errors, so the body is an empty list
            // and the audit message is an empty string.
            if (ModelState.IsValid && id == varDetalle_de_Maximos_por_Semana_de_Suscripcion.Folio)
            {
                string response = "-1";
                try
                {
                    // The service's update result, turned to text, is the 200 body; it is not
                    // parsed here, unlike the insert result.
                    response = Convert.ToString(service.Update(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                    // Update audit entries are keyed by the route id, which the guard above has
                    // proven equal to Folio.
                    Spartan_Bitacora_SQL obj_bitacora_exito = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_de_Maximos_por_Semana_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                    this.serviceBitacora.Insert(obj_bitacora_exito);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL obj_bitacora_error = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_de_Maximos_por_Semana_de_Suscripcion",
                        new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion),
                        false,
                        ex.Message);
                    this.serviceBitacora.Insert(obj_bitacora_error);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }

            // this code only occurs if the model is not valid or the id does not match
            var errorList = (from m in ModelState.Values
                             from err in m.Errors
                             select (String.IsNullOrEmpty(err.ErrorMessage) ? err.Exception.Message : err.ErrorMessage)).ToList();
            // Even the rejected update is logged under the route id, so a mismatched request is
            // recorded against the id in the URL, not the one in the body.
            Spartan_Bitacora_SQL obj_bitacora = BitacoraHelper.GetBitacora(
                this.Request,
                object_id,
                id,
                BitacoraHelper.TypeSql.UPDATE,
                "sp_UpdDetalle_de_Maximos_por_Semana_de_Suscripcion",
                new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion),
                false,
                String.Join(",", errorList.ToArray()));
            this.serviceBitacora.Insert(obj_bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList );
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model to validate: every call goes straight to the service, and only a
            // ServiceException leads to a 500.
            string response = "-1";
            try
            {
                response = Convert.ToString(service.Delete(id));
                // The id itself is serialized as the logged data, so id 7 is stored as the text 7.
                Spartan_Bitacora_SQL obj_bitacora_exito = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_de_Maximos_por_Semana_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(id));
                this.serviceBitacora.Insert(obj_bitacora_exito);
            }
            catch (ServiceException ex)
            {
                // The failed delete is still logged under the requested id, with false and the
                // exception message added.
                Spartan_Bitacora_SQL obj_bitacora_error = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_de_Maximos_por_Semana_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message);
                this.serviceBitacora.Insert(obj_bitacora_error);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region Update_Datos_Generales
        /// <summary>
        /// Unlike Put, this action takes no route id and checks no ModelState. The record is
        /// identified only by the Folio inside the body.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales)
        {
            string response = "-1";
            try
            {
                // The partial update goes through Update_Datos_Generales, yet both audit entries
                // below log the same procedure name as Put. Entries from the two actions differ
                // only in their serialized data.
                response = Convert.ToString(service.Update_Datos_Generales(varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales));
                Spartan_Bitacora_SQL obj_bitacora_exito = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_de_Maximos_por_Semana_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales));
                this.serviceBitacora.Insert(obj_bitacora_exito);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL obj_bitacora_error = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Folio,
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_de_Maximos_por_Semana_de_Suscripcion",
                    new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales),
                    false,
                    ex.Message);
                this.serviceBitacora.Insert(obj_bitacora_error);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region Get_Datos_Generales
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter text that matches Folio to the id and asks for a one-row page. For
            // id 15 the filter is Detalle_de_Maximos_por_Semana_de_Suscripcion.Folio='15'. When no
            // row matches, First throws InvalidOperationException and no 200 is sent.
            Detalle_de_Maximos_por_Semana_de_Suscripcion obj_Detalle_de_Maximos_por_Semana_de_Suscripcion = this.service.ListaSelAll(1, 1, "Detalle_de_Maximos_por_Semana_de_Suscripcion.Folio='" + id.ToString() + "'", "").Detalle_de_Maximos_por_Semana_de_Suscripcions.First();
            // A fresh object receives only the eight properties copied below, Folio included.
            // Every other property keeps its default value in the response.
            Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales = new Detalle_de_Maximos_por_Semana_de_Suscripcion();

                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Folio = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Folio;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Semana_de_inicio_maximo_del_Plan = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Semana_de_inicio_maximo_del_Plan;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Semana_de_inicio_maximo_del_Plan_Semanas = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Semana_de_inicio_maximo_del_Plan_Semanas;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Semana_fin_maxima_del_Plan = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Semana_fin_maxima_del_Plan;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Semana_fin_maxima_del_Plan_Semanas = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Semana_fin_maxima_del_Plan_Semanas;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Fecha_maxima_para_iniciar_el_Plan = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Fecha_maxima_para_iniciar_el_Plan;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Fecha_maxima_fin_del_Plan = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Fecha_maxima_fin_del_Plan;
                varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales.Periodo = obj_Detalle_de_Maximos_por_Semana_de_Suscripcion.Periodo;

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_de_Maximos_por_Semana_de_Suscripcion_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region Generate_Detalle_de_Maximos_por_Semana_de_SuscripcionID
        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Detalle_de_Maximos_por_Semana_de_SuscripcionGenerateID()
        {
            // Inserts a new object with default property values solely to obtain the service's
            // return value, which is sent back as the generated identifier.
            Detalle_de_Maximos_por_Semana_de_Suscripcion varDetalle_de_Maximos_por_Semana_de_Suscripcion = new Detalle_de_Maximos_por_Semana_de_Suscripcion();
            string response = "-1";
            try
            {
                // This is the same service.Insert used by Post, but the audit entries name the
                // GenerateID procedure instead of the insert procedure.
                response = Convert.ToString(service.Insert(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                Spartan_Bitacora_SQL obj_bitacora_exito = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    Convert.ToInt32(response),
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_de_Maximos_por_Semana_de_SuscripcionGenerateID",
                    new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion));
                this.serviceBitacora.Insert(obj_bitacora_exito);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed generation is logged with record id 0 because no id came
                // back.
                Spartan_Bitacora_SQL obj_bitacora_error = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id,
                    0,
                    BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_de_Maximos_por_Semana_de_SuscripcionGenerateID",
                    new JavaScriptSerializer().Serialize(varDetalle_de_Maximos_por_Semana_de_Suscripcion),
                    false,
                    ex.Message);
                this.serviceBitacora.Insert(obj_bitacora_error);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region Complements

        /// <summary>
        /// The user and password arrive as query arguments and are exchanged for an authentication
        /// header by TokenManager. This action has no Authorize attribute; access is checked only
        /// by the forwarded call.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws WebException when the remote call returns an error status. Nothing
            // here catches it, so such a failure propagates out of the action.
            string response = client.DownloadString(this.baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/GetAll");

            // The remote JSON is deserialized into typed objects and then serialized again by the
            // JSON formatter, so the client sees the formatter's output rather than the remote
            // text.
            List<Detalle_de_Maximos_por_Semana_de_Suscripcion> mydata = new JavaScriptSerializer().Deserialize<List<Detalle_de_Maximos_por_Semana_de_Suscripcion>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, mydata, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Forwards to the Get action with the id in the query string; the remote body is
            // re-serialized through a typed object, as in GetAllTunnel.
            string response = client.DownloadString(this.baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/Get?id=" + id.ToString());

            Detalle_de_Maximos_por_Semana_de_Suscripcion mydata = new JavaScriptSerializer().Deserialize<Detalle_de_Maximos_por_Semana_de_Suscripcion>(response);
            return Request.CreateResponse(HttpStatusCode.OK, mydata, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set for decoding the downloaded text, which is then relayed with the same
            // encoding.
            client.Encoding = Encoding.UTF8;
            // Where and Order are escaped and appended only when non-empty; for example Where
            // "Folio=3" becomes "&Where=Folio%3D3". The capitalized keys still bind to the
            // lower-case ListaSelAll parameters, because Web API query binding ignores case.
            string Html = client.DownloadString(baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) + (String.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order))));
            // Unlike the other Tunnel actions, this relays the remote body as raw text/plain
            // without deserializing it, so RowCount and the rows pass through untouched.
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(Html, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_de_Maximos_por_Semana_de_Suscripcion emp, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers are assigned, because assigning Headers
            // replaces the whole collection and would drop an earlier Content-Type.
            client.Headers["Content-Type"] = "application/json";
            string serializedClientNewDocento = new JavaScriptSerializer().Serialize(emp);
            // The remote reply arrives as a string and is passed to the JSON formatter as a
            // string, so the client receives the remote body encoded as a JSON string value.
            string response = client.UploadString(new Uri(this.baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/Post"), "POST", serializedClientNewDocento);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_de_Maximos_por_Semana_de_Suscripcion emp, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string serializedClientNewDocento = new JavaScriptSerializer().Serialize(emp);
            // The target id is taken from the body's Folio, which satisfies the remote Put check
            // that the route id equals Folio.
            string response = client.UploadString(new Uri(this.baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", serializedClientNewDocento);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString with an empty body issues the DELETE; the remote reply is wrapped as a
            // JSON string, as in PostTunnel.
            string response = client.UploadString(new Uri(this.baseApi + Detalle_de_Maximos_por_Semana_de_SuscripcionController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion 

    }//class
}//namespace
