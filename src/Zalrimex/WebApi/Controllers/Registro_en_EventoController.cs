/*
 * Serves HTTP endpoints for event-registration records. Every non-Tunnel endpoint calls an
 * injected data service. Reads return the service's objects as JSON with status 200. Writes return
 * the service's result as a string, 400 with model-state error messages, or 500 with the message
 * of a ServiceException. Inserts, updates and deletes also write an audit entry through a second
 * service, holding the fixed object id, the affected key, the operation kind, a procedure name and
 * the JSON-serialized input. The Tunnel methods forward the call over HTTP to this same route on a
 * configured base URL, authenticating with headers built from a user name and password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services;
using Zalrimex.Services.Registro_en_Evento;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Registro_en_Evento;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive by constructor injection, and the constructor also prepares the two
    /// values that the Tunnel methods join into the outgoing URLs.
    /// </summary>
    public class Registro_en_EventoController : BaseApiController
    {
        /// <summary>
        /// Data service used by every endpoint here except the Tunnel ones, which reach it only
        /// through the forwarded HTTP call.
        /// </summary>
        private IRegistro_en_EventoService service;
        /// <summary>
        /// Audit service, written after each insert, update or delete attempt, both on success and
        /// on failure, and also when model validation rejects a body.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// The Tunnel methods prefix this to ApiControllerUrl by plain concatenation; because that
        /// route has no leading slash, this value must end with one for the joined path to be
        /// separated.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44439;

        /// <summary>
        /// Static, so every instance shares it; each constructor call reassigns the same literal.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

        public Registro_en_EventoController(IRegistro_en_EventoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // AppSettings returns null for an absent key, so a missing DBBaseURL makes ToString
            // throw and the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Registro_en_Evento";
        }

        #region Web API Methods

        // GET api/Registro_en_Evento/5
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service's result is serialized as is with status 200; this method has no
            // not-found branch.
            Registro_en_Evento registro_en_Evento = service.GetByKey(id, false);
            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_Evento,
                Configuration.Formatters.JsonFormatter);
            return response;
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Registro_en_Evento> registro_en_EventoList = service.SelAll(false);
            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_EventoList,
                Configuration.Formatters.JsonFormatter);
            return response;
        }
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, String where = "", String order = "")
        {
            // The page is fetched first, then RowCount is filled by a separate count using the
            // same where filter, so a client can size its pager; for example, 45 matching rows
            // with maximumRows 10 gives 5 pages.
            Registro_en_EventoPagingModel registro_en_EventoList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            registro_en_EventoList.RowCount = service.ListaSelAllCount(where);

            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_EventoList,
                Configuration.Formatters.JsonFormatter);
            return response;
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Registro_en_Evento> registro_en_EventoList = service.SelAllComplete(false);
            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_EventoList,
                Configuration.Formatters.JsonFormatter);
            return response;
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // Web API picks this overload over the parameterless GetAll when the request supplies
            // both where and order.
            IList<Registro_en_Evento> registro_en_EventoList = service.SelAll(false, where, order);
            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_EventoList,
                Configuration.Formatters.JsonFormatter);
            return response;
        }

        // POST api/Registro_en_Evento
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Registro_en_Evento varRegistro_en_Evento)
        {
            // An invalid body never reaches the service; only a failed audit entry is written,
            // followed by a 400.
            if (ModelState.IsValid)
            {
                // The initial value is never returned, because a ServiceException leaves through
                // the catch before the OK response.
                string result = "-1";
                try
                {
                    // perform operations
                    result = Convert.ToString(service.Insert(varRegistro_en_Evento));

                    //Almacenamiento exitoso en la bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), true, null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException serviceException)
                {
                    //almacenamiento NO EXITOSO en la bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), false, null);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter); ;
            }
            else
            {
                // Flattens the errors of every model-state key, using each ErrorMessage or, when
                // it is empty, the attached exception's message; two fields with one error each
                // give a two-element list.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage == string.Empty ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
                // The errors are joined with commas for the audit message, while the list itself
                // becomes the 400 body.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/Registro_en_Evento/5
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Registro_en_Evento varRegistro_en_Evento)
        {
            // A route id that differs from the body's Folio also lands in the else branch. Model
            // state may then be valid, so PUT with id 5 and Folio 7 returns 400 with an empty
            // error list.
            if (ModelState.IsValid && id == varRegistro_en_Evento.Folio)
            {
                string result = "-1";
                try
                {
                    // perform operations
                    result = Convert.ToString(service.Update(varRegistro_en_Evento));

                    //Almacenamiento exitoso en la bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), true, null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException serviceException)
                {
                    //almacenamiento NO EXITOSO en la bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), false, serviceException.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// There is no body to validate here. The audit payload is the id serialized as JSON, so id
        /// 12 is logged as 12.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // perform operations
                result = Convert.ToString(service.Delete(id));

                //Almacenamiento exitoso en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRegistro_en_Evento", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException serviceException)
            {
                //almacenamiento NO EXITOSO en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRegistro_en_Evento", new JavaScriptSerializer().Serialize(id), false, serviceException.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Registro_en_Evento/Datos_Generales
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Registro_en_Evento varRegistro_en_Evento_Datos_Generales)
        {
            // Unlike Put, this method checks neither model state nor any id match. The audit key
            // comes from the body's Folio, and the entry reuses the full update's procedure name.
            string result = "-1";
            try
            {
                // perform operations
                result = Convert.ToString(service.Update_Datos_Generales(varRegistro_en_Evento_Datos_Generales));
                //Almacenamiento exitoso en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRegistro_en_Evento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException serviceException)
            {
                //almacenamiento NO EXITOSO en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRegistro_en_Evento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRegistro_en_Evento", new JavaScriptSerializer().Serialize(varRegistro_en_Evento_Datos_Generales), false, serviceException.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Registro_en_Evento/Datos_Generales/5
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches a one-row page filtered on Folio, with the integer id quoted into the
            // filter, so id 5 gives Registro_en_Evento.Folio='5'. First throws
            // InvalidOperationException when no row matches.
            Registro_en_Evento aux = service.ListaSelAll(1, 1, "Registro_en_Evento.Folio='" + id.ToString() + "'", "").Registro_en_Eventos.First();
            // Only the fields assigned below are copied into a fresh object, each scalar next to
            // its related object. Any other property of the type is serialized with its default
            // value.
            Registro_en_Evento registro_en_Evento = new Registro_en_Evento();
            registro_en_Evento.Folio = aux.Folio;
            registro_en_Evento.Fecha_de_Registro = aux.Fecha_de_Registro;
            registro_en_Evento.Hora_de_Registro = aux.Hora_de_Registro;
            registro_en_Evento.Usuario_que_Registra = aux.Usuario_que_Registra;
            registro_en_Evento.Usuario_que_Registra_Spartan_User = aux.Usuario_que_Registra_Spartan_User;
            registro_en_Evento.Empresa = aux.Empresa;
            registro_en_Evento.Empresa_Empresas = aux.Empresa_Empresas;
            registro_en_Evento.Evento = aux.Evento;
            registro_en_Evento.Evento_Eventos = aux.Evento_Eventos;
            registro_en_Evento.Actividades = aux.Actividades;
            registro_en_Evento.Actividades_Actividades_del_Evento = aux.Actividades_Actividades_del_Evento;
            registro_en_Evento.Lugares_disponibles = aux.Lugares_disponibles;
            registro_en_Evento.Lugares_disponibles_Detalle_Horarios_Actividad = aux.Lugares_disponibles_Detalle_Horarios_Actividad;
            registro_en_Evento.Descripcion = aux.Descripcion;
            registro_en_Evento.Fecha_inicio_del_Evento = aux.Fecha_inicio_del_Evento;
            registro_en_Evento.Fecha_fin_del_Evento = aux.Fecha_fin_del_Evento;
            registro_en_Evento.Lugar = aux.Lugar;
            registro_en_Evento.Numero_de_Empleado = aux.Numero_de_Empleado;
            registro_en_Evento.Familiar_del_Empleado = aux.Familiar_del_Empleado;
            registro_en_Evento.Nombre_Completo = aux.Nombre_Completo;
            registro_en_Evento.Parentesco_con_el_Empleado = aux.Parentesco_con_el_Empleado;
            registro_en_Evento.Parentesco_con_el_Empleado_Parentescos_Empleados = aux.Parentesco_con_el_Empleado_Parentescos_Empleados;
            registro_en_Evento.Sexo = aux.Sexo;
            registro_en_Evento.Sexo_Sexo = aux.Sexo_Sexo;
            registro_en_Evento.Edad = aux.Edad;
            registro_en_Evento.Estatus_de_la_Reservacion = aux.Estatus_de_la_Reservacion;
            registro_en_Evento.Estatus_de_la_Reservacion_Estatus_Reservaciones_Actividad = aux.Estatus_de_la_Reservacion_Estatus_Reservaciones_Actividad;
            HttpResponseMessage response = Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_Evento,
                Configuration.Formatters.JsonFormatter);
            return response;
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGetAttribute]
        public HttpResponseMessage Registro_en_EventoGenerateID()
        {
            // Inserts an otherwise empty record and returns the key the service reports for it, as
            // a string.
            Registro_en_Evento varRegistro_en_Evento = new Registro_en_Evento();

            string result = "-1";
            try
            {

                // perform operations
                result = Convert.ToString(service.Insert(varRegistro_en_Evento));

                //Almacenamiento exitoso en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Registro_en_EventoGenerateID", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException serviceException)
            {
                //almacenamiento NO EXITOSO en la bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Registro_en_EventoGenerateID", new JavaScriptSerializer().Serialize(varRegistro_en_Evento), true, null);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }
            return Request.CreateResponse(
                HttpStatusCode.OK,
                result,
                Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The Tunnel methods carry no Authorize attribute. They authenticate the outgoing request
        /// with headers built from the supplied credentials, and this assignment replaces the
        /// client's whole header collection.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status; nothing here catches it,
            // so it propagates out of the action.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The downstream JSON is deserialized and then serialized again by the Web API JSON
            // formatter, so the client receives the formatter's output rather than the raw body.
            List<Registro_en_Evento> registro_en_EventoList = serializer.Deserialize<List<Registro_en_Evento>>(result);

            return Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_EventoList,
                Configuration.Formatters.JsonFormatter);
        }

        // GET api/Registro_en_Evento/5
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id goes in the query string, which Web API binds to the Get(int id) parameter.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Registro_en_Evento registro_en_Evento = serializer.Deserialize<Registro_en_Evento>(result);

            return Request.CreateResponse(
                HttpStatusCode.OK,
                registro_en_Evento,
                Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII text in the paging response decodes correctly; the
            // other Tunnel methods keep WebClient's default encoding.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped with
            // EscapeDataString, so quotes, spaces, = and & stay inside their values; for example,
            // Order "Folio desc" is sent as Folio%20desc.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream body is relayed unchanged as text/plain instead of being
            // deserialized, so the client gets exactly the paging JSON that ListaSelAll produced.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }

        //POST api/Registro_en_Evento
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Registro_en_Evento emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set only after the header collection is replaced, since the
            // assignment on the line above would discard it.
            client.Headers["Content-Type"] = "application/json";
            string newCliente = new JavaScriptSerializer().Serialize(emp);
            // The downstream body is a JSON string such as "15", and it is wrapped again as a JSON
            // string here, so the client sees it encoded twice.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", newCliente);

            return Request.CreateResponse(
                HttpStatusCode.OK,
                response,
                Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Registro_en_Evento/5
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Registro_en_Evento emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string newCliente = new JavaScriptSerializer().Serialize(emp);
            // The route id is taken from emp.Folio, so the forwarded call always meets Put's
            // requirement that the two match.
            string response = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", newCliente);

            return Request.CreateResponse(
                HttpStatusCode.OK,
                response,
                Configuration.Formatters.JsonFormatter);
        }

        // DELETE api/Registro_en_Evento/5
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Sends DELETE through UploadString with an empty body, because the downstream Delete
            // reads only the id from the query string.
            string response = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);

            return Request.CreateResponse(
               HttpStatusCode.OK,
               response,
               Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
