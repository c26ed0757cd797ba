/*
 * Exposes the Tipo_de_comida_platillos entity over HTTP. The authorized query actions pass ids,
 * paging, filter and order arguments to the injected service and return its results as JSON. Each
 * write action calls the service, builds an entry with BitacoraHelper.GetBitacora from object_id,
 * a stored procedure name and the serialized input, and inserts it through serviceBitacora before
 * answering 200, 500 or 400. The Tunnel actions do no local work: they rebuild a URL from baseApi
 * and ApiControllerUrl, forward the call with a header from TokenManager built from the supplied
 * user and password, and relay the reply. Only ServiceException is caught, and only in the write
 * actions.
 */
#region Directives
using oAuth.WebApi.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Tipo_de_comida_platillos;
using Zalrimex.Services.Tipo_de_comida_platillos;
using oAuth.WebAPI.Consumer;
#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive through the constructor, so whatever builds controllers must be able to
    /// supply both interfaces.
    /// </summary>
    public class Tipo_de_comida_platillosController : BaseApiController
    {
        #region Variables

        /// <summary>
        /// Data service that every query and update action delegates to.
        /// </summary>
        private ITipo_de_comida_platillosService service;
        /// <summary>
        /// Receives one bitacora entry after each write attempt, whether the attempt succeeded or
        /// failed with a ServiceException.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from the DBBaseURL setting and joined to ApiControllerUrl with no separator, so the
        /// setting must end in '/' to produce a well-formed path before
        /// "api/Tipo_de_comida_platillos".
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static value passed as the object identifier of every bitacora entry this controller
        /// writes; it is shared by all instances.
        /// </summary>
        private static int object_id = 44551;

        #endregion

        #region Propiedades

        /// <summary>
        /// Static, so one value is shared across instances; each constructor call sets it to the
        /// relative route that the Tunnel actions append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion

        #region Constructores

        /// <summary>
        /// Runs once per controller instance; indexing AppSettings and calling ToString means a
        /// missing DBBaseURL setting makes construction throw NullReferenceException.
        /// </summary>
        public Tipo_de_comida_platillosController(ITipo_de_comida_platillosService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)

        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipo_de_comida_platillos";
        }

        #endregion

        #region Consultas

        /// <summary>
        /// There is no not-found branch: whatever GetByKey yields for an unknown id is sent with
        /// status 200.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            //Obtiene una entidad por medio del Id
            var item = service.GetByKey(id);

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<Tipo_de_comida_platillos>(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Passing JsonFormatter explicitly makes the body JSON regardless of the request's Accept
        /// header; the same holds for every action that passes it.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            //Obtiene una lista de entidades
            var list = service.SelAll();

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<IList<Tipo_de_comida_platillos>>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Makes two service calls: one for the page of rows, then a count using the same where
        /// filter. Get_Datos_Generales calls this service method with 1 and 1 to fetch a single
        /// row.
        /// </summary>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            //Obtiene una lista de entidades
            var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count takes only the filter, not the paging or order arguments, and overwrites
            // RowCount on the returned paging model.
            list.RowCount = service.ListaSelAllCount(where);

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<Tipo_de_comida_platillosPagingModel>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Same response shape as GetAll, but filled from SelAllComplete.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            //Obtiene una lista de entidades
            var list = service.SelAllComplete();

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<IList<Tipo_de_comida_platillos>>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Web API picks this overload when where and order are both bound. The strings reach
        /// SelAll unchanged, with false as the first argument.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            //Obtiene una lista de entidades
            var list = service.SelAll(false, where, order);

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<IList<Tipo_de_comida_platillos>>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

            return response;
        }

        #endregion

        #region Updates

        /// <summary>
        /// Model state is checked first. A valid body goes to Insert, and the returned key becomes
        /// both the response text and the record id of the bitacora entry. An invalid body is
        /// logged with record id 0 and answered with 400.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_comida_platillos varTipo_de_comida_platillos)
        {
            //Revisa que la entidad corresponda con los atributos solicitados
            if (ModelState.IsValid)
            {
                //Variable que obtiene el ID de la entidad una vez esta sea insertada
                string result = "-1";

                // A ServiceException makes the method return early from the catch block, so the
                // initial "-1" is replaced before any 200 answer.
                try
                {
                    //Datos correctos. Accion
                    result = service.Insert(varTipo_de_comida_platillos).ToString();
                    //Graba el resultado en la bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos));
                    // The key comes back as text and is converted to int for the entry; for
                    // example, an Insert returning 57 yields "57" and then 57.
                    serviceBitacora.Insert(bitacora);
                }
                //Manejo error de negocios esperado
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Crea la bitacora por error en transaccion
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos), false, ex.Message);
                    // The failure entry uses record id 0 because no key exists, and it passes
                    // false together with the exception message.
                    serviceBitacora.Insert(bitacora);

                    // The service's message becomes the body of the 500 response.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                //Resultado a mostrar
                HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

                return response;
            }
            else
            {
                // Collects every error under every model-state key, using ErrorMessage unless it
                // is empty and otherwise the attached exception's message. For example, two
                // failing fields give two strings.
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();

                // The same messages, joined with commas, become the failure text of the entry; the
                // list itself is returned as the 400 body.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos),false,String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);

                //Datos incorrectos con accion tipo Create
                return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorList);
            }
        }

        /// <summary>
        /// Requires valid model state and a route id equal to the body's Folio. With id 5 and Folio
        /// 6 the request falls to the 400 branch even when the model is valid, and errorList is
        /// then empty.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put(Int32 id, Tipo_de_comida_platillos varTipo_de_comida_platillos)
        {
            //Revisa que los valores en la lista correspondan con los valores solicitados
            if (ModelState.IsValid && id == varTipo_de_comida_platillos.Folio)
            {
                //Variable que obtiene el resultado de la actualizacion
                string result = "-1";

                try
                {
                    //Datos correctos. Accion
                    result = service.Update(varTipo_de_comida_platillos).ToString();
                    //Graba el resultado en la bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos));
                    // Unlike Post, the entry's record id is the route id rather than the service's
                    // result.
                    serviceBitacora.Insert(bitacora);
                }
                //Manejo error de negocios esperado
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Crea la bitacora por error en transaccion
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos), false, ex.Message);
                    serviceBitacora.Insert(bitacora);

                    // Answers 500 with the message after logging the failure under the route id.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }


                //Resultado a mostrar
                HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

                return response;
            }
            else
            {
                // Same flattening as in Post. In the Folio mismatch case there are no model
                // errors, so the joined failure text is empty.
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)).ToList()).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);

                //Datos incorrectos con accion tipo Update
                return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorList);
            }
        }

        /// <summary>
        /// Takes no body and checks no model state. The bitacora payload is the serialized id
        /// alone, so id 5 is recorded as the text 5.
        /// </summary>
        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            //Revisa que los valores en la lista correspondan con los valores solicitados
            //Variable que obtiene el resultado de la eliminacion
            string result = "-1";

            try
            {
                //Datos correctos. Accion
                result = service.Delete(id).ToString();
                //Graba el resultado en la bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            //Manejo error de negocios esperado
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Crea la bitacora por error en transaccion
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);

                // A ServiceException from Delete is logged under the route id and answered with
                // 500.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }


            //Resultado a mostrar
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Partial update through Update_Datos_Generales. Unlike Put, it checks neither ModelState
        /// nor a route id: the record id comes from the body's Folio, and it logs under the same
        /// procedure name as Put.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_comida_platillos varTipo_de_comida_platillos_Datos_Generales)
        {
            //Variable que obtiene el resultado de la actualizacion
            string result = "-1";

            try
            {
                //Datos correctos. Accion
                result = service.Update_Datos_Generales(varTipo_de_comida_platillos_Datos_Generales).ToString();
                //Graba el resultado en la bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_comida_platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            //Manejo error de negocios esperado
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Crea la bitacora por error en transaccion
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_comida_platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_comida_platillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipo_de_comida_platillos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            //Resultado a mostrar
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            return response;
        }

        /// <summary>
        /// Builds a filter from id, fetches one row through ListaSelAll, and copies only Folio and
        /// Tipo_de_comida into a fresh object. Every other property keeps the default from its
        /// constructor.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // For id 7 the filter text is Tipo_de_comida_platillos.Folio='7'.
            String where = "Tipo_de_comida_platillos.Folio='" + id + "'";

            // First throws InvalidOperationException when no row matches, and nothing here catches
            // it.
            var list = service.ListaSelAll(1, 1, where, "").Tipo_de_comida_platilloss.First();

            // A new object is used so the response carries only the two copied fields.
            Tipo_de_comida_platillos varTipo_de_comida_platillos_Datos_Generales = new Tipo_de_comida_platillos();

            varTipo_de_comida_platillos_Datos_Generales.Folio = list.Folio;

            varTipo_de_comida_platillos_Datos_Generales.Tipo_de_comida = list.Tipo_de_comida;

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<Tipo_de_comida_platillos>(HttpStatusCode.OK, varTipo_de_comida_platillos_Datos_Generales, Configuration.Formatters.JsonFormatter);

            return response;
        }

        #endregion

        #region Operaciones con Buffer

        /// <summary>
        /// Inserts a freshly constructed entity so that the service allocates a key, then returns
        /// that key as text.
        /// </summary>
        [Authorize, HttpGet]
        public HttpResponseMessage Tipo_de_comida_platillosGenerateID()
        {
            Tipo_de_comida_platillos emp = new Tipo_de_comida_platillos();

            //Variable que obtiene el ID de la entidad una vez esta sea insertada
            string result = "-1";

            try
            {
                // The entity carries only its constructor defaults, and that same object is
                // serialized into the bitacora entry.
                result = service.Insert(emp).ToString();
                //Graba el resultado en la bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_comida_platillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp));
                serviceBitacora.Insert(bitacora);
            }
            //Manejo error de negocios esperado
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Crea la bitacora por error en transaccion
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_comida_platillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp), false, ex.Message);
                serviceBitacora.Insert(bitacora);

                // On failure the entry uses record id 0 and the message is returned with 500.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            //Resultado a mostrar
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            return response;
        }

        #endregion

        #region Acceso API

        /// <summary>
        /// The caller's credentials are turned into an authentication header by TokenManager, and
        /// the GetAll action at baseApi is called with it.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            string uri = baseApi + ApiControllerUrl + "/GetAll";
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a failed request or an error status, and the
            // exception propagates out of the action.
            var json = webClient.DownloadString(uri);

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The reply is deserialized into a list and serialized again with the JSON formatter,
            // so only properties the entity type can bind survive the round trip.
            List<Tipo_de_comida_platillos> list = serializer.Deserialize<List<Tipo_de_comida_platillos>>(json);

            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<List<Tipo_de_comida_platillos>>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

            return response;
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, String user, String password)
        {
            // For id 12 the request goes to baseApi + "api/Tipo_de_comida_platillos/Get?id=12".
            string uri = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var json = webClient.DownloadString(uri);
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            Tipo_de_comida_platillos emp = serializer.Deserialize<Tipo_de_comida_platillos>(json);
            //Crea el HttpResponseMessage que sera retornado
            var response = Request.CreateResponse<Tipo_de_comida_platillos>(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);

            return response;
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, String user, String password)
        {
            // Where and Order are appended only when non-empty, each passed through
            // Uri.EscapeDataString. For example, 1, 10, no Where and Order "Folio" gives
            // ListaSelAll?startRowIndex=1&maximumRows=10&Order=Folio.
            string uri = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                + ((String.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((String.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            WebClient webClient = new WebClient();
            // UTF-8 is set here so the downloaded text decodes as UTF-8; the other tunnels leave
            // WebClient's default encoding.
            webClient.Encoding = Encoding.UTF8;
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var result = webClient.DownloadString(uri);

            // The reply is relayed verbatim as text/plain rather than parsed, so the paging
            // model's JSON, including RowCount, passes through unchanged.
            var response1 = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };

            return response1;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_comida_platillos emp, String user, String password)
        {
            // Forwards to the remote Post, which runs its own validation and logging.
            string uri = baseApi + ApiControllerUrl + "/Post";
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            var json = jsonSerializer.Serialize(emp);
            // The result is the raw reply text. Since Post returns its key already JSON-encoded,
            // that text is encoded again as a JSON string below.
            var result = webClient.UploadString(new Uri(uri), "POST", json);

            //Crea el HttpResponseMessage que sera retornado
            var response1 = Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            return response1;
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_comida_platillos emp, String user, String password)
        {
            // The id is taken from emp.Folio, so the remote Put's check that the id equals Folio
            // holds for the forwarded body.
            string uri = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString();
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            var json = jsonSerializer.Serialize(emp);

            var result = webClient.UploadString(new Uri(uri), "PUT", json);

            //Crea el HttpResponseMessage que sera retornado
            var response1 = Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            return response1;
        }

        /// <summary>
        /// Forwards to the remote Delete using the supplied credentials.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int32 id, String user, String password)
        {
            string uri = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            // UploadString is used because it lets the HTTP verb be chosen; the body sent is the
            // empty string.
            var result = webClient.UploadString(new Uri(uri), "DELETE", "");

            //Crea el HttpResponseMessage que sera retornado
            var response1 = Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            return response1;
        }

        #endregion
    }
}
