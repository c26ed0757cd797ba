/*
 * Serves Estatus_Plan_de_Rutinas records over HTTP by passing reads, paged lists, inserts, updates
 * and deletes to the constructor-supplied service. Before each write action responds, it builds a
 * Spartan_Bitacora_SQL record through BitacoraHelper.GetBitacora and stores it through
 * serviceBitacora, whether the write succeeded, threw a ServiceException or was refused as
 * invalid. Responses are 200 with the service result as a string, 500 with the exception message,
 * or 400 with model errors. The tunnel actions take a user and password, turn them into headers
 * via TokenManager and repeat the call with WebClient against the api/Estatus_Plan_de_Rutinas
 * route under the DBBaseURL base, both set in the constructor.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Autofac;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Estatus_Plan_de_Rutinas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using System.Configuration;
using System.Text;
using Zalrimex.Services.Estatus_Plan_de_Rutinas;
using oAuth.WebAPI.Consumer;
#endregion

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_Plan_de_RutinasController : BaseApiController
    {
        /// <summary>
        /// Every authorized read and write action calls this service, and the Insert, Update,
        /// Update_Datos_Generales and Delete results are converted to strings and returned to the
        /// client.
        /// </summary>
        IEstatus_Plan_de_RutinasService service;
        /// <summary>
        /// Receives one Spartan_Bitacora_SQL record after each write attempt, including failed and
        /// rejected ones, while the read actions never touch it.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// The tunnel actions append ApiControllerUrl and an action path directly to this value
        /// with no separator, so it must end with '/' for an address such as
        /// "&lt;base&gt;/api/Estatus_Plan_de_Rutinas/GetAll" to come out right.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances, and the constructor rewrites it with the same
        /// constant each time a controller is built, which keeps it set before any tunnel action
        /// reads it.
        /// </summary>
        public static String ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the object identifier argument to every GetBitacora call in this controller,
        /// so all log records written here share it.
        /// </summary>
        private static int object_id = 44615;

        public Estatus_Plan_de_RutinasController(IEstatus_Plan_de_RutinasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString would throw here and the
            // controller could not be built; the DBBaseURL setting is therefore required even by
            // actions that never tunnel.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            Estatus_Plan_de_RutinasController.ApiControllerUrl = "api/Estatus_Plan_de_Rutinas";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Estatus_Plan_de_Rutinas result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Estatus_Plan_de_Rutinas> result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page starting at startRowIndex with at most maximumRows
            // items, filtered by where and sorted by order, and both default to empty strings when
            // the client omits them.
            Estatus_Plan_de_RutinasPagingModel _list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten by a separate count for the same filter, so with 45 matching
            // rows and maximumRows 10 the page holds at most 10 items while RowCount reports 45.
            _list.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, _list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Estatus_Plan_de_Rutinas> result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Where and order go straight to the service, and Web API picks between this overload
            // and the parameterless GetAll by the query parameters present.
            IList<Estatus_Plan_de_Rutinas> result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas)
        {
            string _valor_respuesta = "-1";

            // Invalid model binding skips the service entirely and goes to the 400 branch, which
            // still writes a failed log record.
            if (ModelState.IsValid)
            {
                try {
                    // The service's insert result becomes the response text and is parsed back
                    // with Convert.ToInt32 for the log key just below.
                    _valor_respuesta = Convert.ToString(service.Insert(varEstatus_Plan_de_Rutinas));

                    // The success record carries the new key, INSERT, the procedure name, the JSON
                    // of the posted object, true and no error text; a non-numeric insert result
                    // makes Convert.ToInt32 throw FormatException, which the ServiceException
                    // handler does not catch.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                                  Estatus_Plan_de_RutinasController.object_id,
                                                                                  Convert.ToInt32(_valor_respuesta),
                                                                                  BitacoraHelper.TypeSql.INSERT,
                                                                                  "sp_InsEstatus_Plan_de_Rutinas",
                                                                                  new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                                  true,
                                                                                  null);

                    serviceBitacora.Insert(varBitacora);
                } 
                catch (ServiceException e) {
                    // A failed insert has no key, so 0 is logged along with false and the
                    // exception message, and the message is also returned as a 500 body;
                    // exceptions of other types propagate before any record is written.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                                  Estatus_Plan_de_RutinasController.object_id, 0,
                                                                                  BitacoraHelper.TypeSql.INSERT,
                                                                                  "sp_InsEstatus_Plan_de_Rutinas",
                                                                                  new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                                  false,
                                                                                  e.Message);

                    serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                // Because the value is a string, the JSON formatter sends it quoted, so an insert
                // result of 12 arrives as "12" rather than the number 12.
                return Request.CreateResponse(HttpStatusCode.OK, _valor_respuesta, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every model-state error across all keys, using ErrorMessage unless it
                // is empty and falling back to the exception message, so two bad fields yield a
                // two-item list.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The joined list, for example "msg1,msg2", becomes the error text of a failed
                // INSERT record with key 0.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id, 
                                                                              0, 
                                                                              BitacoraHelper.TypeSql.INSERT,
                                                                              "sp_InsEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                              false,
                                                                              String.Join(",", errors.ToArray()));

                serviceBitacora.Insert(varBitacora);

                // The client gets the error list itself as the 400 body, not the joined string
                // stored in the log.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas)
        {
            string _valor_respuesta = "-1";
            // The route id must equal the body's Folio; a mismatch with otherwise valid input also
            // lands in the 400 branch, where the error list is empty, so the client gets an empty
            // list and the logged error text is "".
            if (ModelState.IsValid && id == varEstatus_Plan_de_Rutinas.Folio)
            {
                try {
                    // Update's result is converted to a string and returned, just as Post returns
                    // Insert's result.
                    _valor_respuesta = Convert.ToString(service.Update(varEstatus_Plan_de_Rutinas));

                    // Update records are keyed by the route id on the success, failure and
                    // rejection paths, so a rejected call with a mismatched Folio is logged under
                    // the id from the URL.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                                  Estatus_Plan_de_RutinasController.object_id,
                                                                                  id,
                                                                                  BitacoraHelper.TypeSql.UPDATE,
                                                                                  "sp_UpdEstatus_Plan_de_Rutinas",
                                                                                  new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                                  true,
                                                                                  null);

                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException e)
                {
                    // On ServiceException the failed record keeps the route id, unlike Post which
                    // logs 0, and the message is returned with status 500.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                                  Estatus_Plan_de_RutinasController.object_id,
                                                                                  id,
                                                                                  BitacoraHelper.TypeSql.UPDATE,
                                                                                  "sp_UpdEstatus_Plan_de_Rutinas",
                                                                                  new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                                  false,
                                                                                  e.Message);

                    serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, _valor_respuesta, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id,
                                                                              id,
                                                                              BitacoraHelper.TypeSql.UPDATE,
                                                                              "sp_UpdEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                              false,
                                                                              String.Join(",", errors.ToArray()));

                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string _valor_respuesta = "-1";
            try {
                // Delete needs only the key, so there is no model validation and no 400 path, and
                // the service result is returned as a string.
                _valor_respuesta = Convert.ToString(service.Delete(id));

                // The logged payload is the id itself serialized by JavaScriptSerializer, so
                // deleting key 7 records "7".
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id,
                                                                              id,
                                                                              BitacoraHelper.TypeSql.DELETE,
                                                                              "sp_DelEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                                                                              true,
                                                                              null);

                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                // The failed delete keeps the id as key and returns the exception message with
                // status 500.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id,
                                                                              id,
                                                                              BitacoraHelper.TypeSql.DELETE,
                                                                              "sp_DelEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                                                                              false,
                                                                              e.Message);

                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _valor_respuesta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas_Datos_Generales)
        {
            string _valor_respuesta = "-1";
            try {
                // Calls Update_Datos_Generales with the bound object as is: there is no route id
                // to compare and no ModelState check, so the body's Folio is the only key.
                _valor_respuesta = Convert.ToString(service.Update_Datos_Generales(varEstatus_Plan_de_Rutinas_Datos_Generales));

                // The log records the same procedure name as Put, with the body's Folio as key on
                // both the success and the failure path.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id,
                                                                              varEstatus_Plan_de_Rutinas_Datos_Generales.Folio,
                                                                              BitacoraHelper.TypeSql.UPDATE,
                                                                              "sp_UpdEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas_Datos_Generales),
                                                                              true,
                                                                              null);

                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id,
                                                                              varEstatus_Plan_de_Rutinas_Datos_Generales.Folio,
                                                                              BitacoraHelper.TypeSql.UPDATE,
                                                                              "sp_UpdEstatus_Plan_de_Rutinas",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas_Datos_Generales),
                                                                              false,
                                                                              e.Message);

                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _valor_respuesta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter such as Estatus_Plan_de_Rutinas.Folio='7' for id 7 and asks for a
            // one-row page from row 1; First throws InvalidOperationException when no row matches,
            // so an unknown id does not yield an empty result.
            Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas = service.ListaSelAll(1, 1, "Estatus_Plan_de_Rutinas.Folio='" + id.ToString() + "'", "").Estatus_Plan_de_Rutinass.First();

            // Only Folio and Descripcion are copied into a fresh object, so the response leaves
            // every other property at its default value.
            Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas_Datos_Generales = new Estatus_Plan_de_Rutinas();
          varEstatus_Plan_de_Rutinas_Datos_Generales.Folio = varEstatus_Plan_de_Rutinas.Folio;
                varEstatus_Plan_de_Rutinas_Datos_Generales.Descripcion = varEstatus_Plan_de_Rutinas.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, varEstatus_Plan_de_Rutinas_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_Plan_de_RutinasGenerateID()
        {
            string _valor_respuesta = "-1";
            // A new object with all properties at their defaults is inserted, so each call of this
            // GET action passes a fresh insert to the service and returns its result as the key.
            Estatus_Plan_de_Rutinas varEstatus_Plan_de_Rutinas = new Estatus_Plan_de_Rutinas();
            try {
                _valor_respuesta = Convert.ToString(service.Insert(varEstatus_Plan_de_Rutinas));

                // Logged like Post but under the procedure name
                // sp_Estatus_Plan_de_RutinasGenerateID with the parsed insert result as key, while
                // a failure logs key 0 and returns 500.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                                 Estatus_Plan_de_RutinasController.object_id,
                                                                                 Convert.ToInt32(_valor_respuesta),
                                                                                 BitacoraHelper.TypeSql.INSERT,
                                                                                 "sp_Estatus_Plan_de_RutinasGenerateID",
                                                                                 new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                                 true,
                                                                                 null);

                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request,
                                                                              Estatus_Plan_de_RutinasController.object_id, 
                                                                              0,
                                                                              BitacoraHelper.TypeSql.INSERT,
                                                                              "sp_Estatus_Plan_de_RutinasGenerateID",
                                                                              new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_Plan_de_Rutinas),
                                                                              false,
                                                                              e.Message);

                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _valor_respuesta, Configuration.Formatters.JsonFormatter);
        }

        #region TUNELLING SERVICES
        /// <summary>
        /// Tunnel actions carry no [Authorize] attribute; the caller's user and password are
        /// instead turned into request headers by TokenManager for the outgoing call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The address is baseApi, then "api/Estatus_Plan_de_Rutinas", then "/GetAll", joined
            // without separators.
            string _url = baseApi + ApiControllerUrl + "/GetAll";

            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the remote call returns an error status, and
            // it is not caught here, so a remote 401 or 500 does not come back with that same
            // status.
            var responseString = proxy.DownloadString(_url);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The JSON body is deserialized into a list and serialized again by the JSON
            // formatter, so properties unknown to Estatus_Plan_de_Rutinas do not pass through.
            List<Estatus_Plan_de_Rutinas> _lista = serializer.Deserialize<List<Estatus_Plan_de_Rutinas>>(responseString);

            return Request.CreateResponse(HttpStatusCode.OK, _lista, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string _url = baseApi + ApiControllerUrl + "/Get?id=" + id;

            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var responseString = proxy.DownloadString(_url);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Estatus_Plan_de_Rutinas _objeto = serializer.Deserialize<Estatus_Plan_de_Rutinas>(responseString);

            return Request.CreateResponse(HttpStatusCode.OK, _objeto, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are escaped with Uri.EscapeDataString and left out when null or
            // empty; startRowIndex 1, maximumRows 10 and Where "Folio=3" give
            // "/ListaSelAll?startRowIndex=1&maximumRows=10&Where=Folio%3D3".
            string _url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set before downloading so non-ASCII text in the remote JSON decodes
            // correctly, whereas the other tunnel actions keep WebClient's default encoding.
            proxy.Encoding = System.Text.Encoding.UTF8;
            var responseString = proxy.DownloadString(_url);

            var _response = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is passed on as plain text without being deserialized, so the paging
            // model, including RowCount, reaches the client exactly as the remote action produced
            // it.
            _response.Content = new StringContent(responseString, Encoding.UTF8, "text/plain");
            return _response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Plan_de_Rutinas emp, string user, string password)
        {
            string _url = baseApi + ApiControllerUrl + "/Post";

            var proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Assigning Headers replaced the whole collection with the token headers, so
            // Content-Type is added afterwards to keep it from being lost.
            proxy.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            // The object is serialized with JavaScriptSerializer and sent as the POST body to the
            // remote Post action.
            string data = serializer.Serialize(emp);

            var uri = new Uri(_url);
            var responseString = proxy.UploadString(uri, "POST", data);

            // The remote reply is already JSON text, but it is returned as a string, so the client
            // receives that JSON encoded once more as a quoted, escaped JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Plan_de_Rutinas emp, string user, string password)
        {
            // The Id query value is taken from emp.Folio, the same object serialized as the body,
            // so the query key and the body's Folio always agree.
            string _url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;

            var proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string data = serializer.Serialize(emp);

            var uri = new Uri(_url);
            var responseString = proxy.UploadString(uri, "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string _url = baseApi + ApiControllerUrl + "/Delete?id=" + id;

            var proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";

            var uri = new Uri(_url);
            // UploadString requires a string body, so an empty one is sent with the DELETE verb
            // and the id travels only in the query.
            var responseString = proxy.UploadString(uri, "DELETE", string.Empty);

            // As with the other write tunnels, the remote reply is returned with status 200 as a
            // JSON-encoded string, whatever text the remote action produced.
            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
