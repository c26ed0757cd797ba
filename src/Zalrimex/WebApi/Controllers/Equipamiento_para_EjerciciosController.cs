/*
 * Exposes Equipamiento_para_Ejercicios records over Web API. Authorized read actions pass their
 * arguments straight to the injected service and return its result as JSON. Each write action
 * (insert, update, delete, ID generation) calls the service and then stores a Spartan_Bitacora_SQL
 * entry through serviceBitacora, built by BitacoraHelper.GetBitacora from object_id, the affected
 * key, the operation type, a procedure name and the serialized input. When a write fails, an entry
 * is stored before the 500 or 400 response is returned. The Tunnel actions never touch the
 * services: they call this controller's own routes over HTTP at baseApi + ApiControllerUrl, with
 * an authentication header built from the supplied user and password, and relay the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Services.Equipamiento_para_Ejercicios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Equipamiento_para_Ejercicios;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Esta Clase exponde los métodos para manejar el objeto Equipamiento_para_Ejercicios
    /// </summary>
    public class Equipamiento_para_EjerciciosController : BaseApiController
    {
        private IEquipamiento_para_EjerciciosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Fixed value passed as the object identifier to every BitacoraHelper.GetBitacora call in
        /// this controller, so all its Spartan_Bitacora_SQL entries share it.
        /// </summary>
        private static int object_id = 44577;
        /// <summary>
        /// Prefix for every Tunnel URL. ApiControllerUrl is appended directly with no separator, so
        /// the configured DBBaseURL must end with its own slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all controller instances; each constructor reassigns it to
        /// the same constant.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor del Controller he inyecta las dependencias
        /// </summary>
        /// <param name="service">IService<Equipamiento_para_Ejercicios> </param>
        /// <param name="bitacoraService">IService<>Spartan_Bitacora_SQL</param>
        public Equipamiento_para_EjerciciosController(IEquipamiento_para_EjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, the indexer yields null and ToString throws, so the
            // controller cannot be constructed at all.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Equipamiento_para_Ejercicios";
        }

        /// <summary>
        /// Este método obtiene una Equipamiento_para_Ejercicios por su identificador
        /// </summary>
        /// <param name="id">int</param>
        /// <returns>Equipamiento_para_Ejercicios</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Equipamiento_para_Ejercicios emp = service.GetByKey(id);

            // Passing the JSON formatter explicitly makes the response JSON whatever Accept header
            // the client sent; the same pattern is used by every action below.
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método obtiene una lista de Equipamiento_para_Ejercicios
        /// </summary>
        /// <returns><IList<Equipamiento_para_Ejercicios></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Equipamiento_para_Ejercicios> emps = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método obtiene una lista de Equipamiento_para_Ejercicios
        /// </summary>
        /// <returns><IList<Equipamiento_para_Ejercicios></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page of rows for the given start index, page size, filter
            // and order.
            Equipamiento_para_EjerciciosPagingModel List = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten with the count for the same where filter, ignoring paging,
            // so a client can work out the number of pages: 35 matches at 10 rows per page gives 4
            // pages.
            List.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, List, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método obtiene una lista de Equipamiento_para_Ejercicios completo
        /// </summary>
        /// <returns><IList<Equipamiento_para_Ejercicios></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Equipamiento_para_Ejercicios> emps = service.SelAllComplete();
			return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método obtiene una lista de Equipamiento_para_Ejercicios en base a condiciones
        /// </summary>
        /// <param name="where">string</param>
        /// <param name="order">string</param>
        /// <returns>IList<Equipamiento_para_Ejercicios></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are handed to the service unchanged; this overload
            // differs from GetAll() only by taking them.
            IList<Equipamiento_para_Ejercicios> emps = service.SelAll(where, order);

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método inserta una Equipamiento_para_Ejercicios
        /// </summary>
        /// <param name="varEquipamiento_para_Ejercicios">Equipamiento_para_Ejercicios</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage Post(Equipamiento_para_Ejercicios varEquipamiento_para_Ejercicios)
        {
            // ModelState holds the result of model binding and validation for the posted body;
            // only a valid body reaches the service.
            if (ModelState.IsValid)
            {
                // Every caught ServiceException returns early, so on the OK path this holds the
                // string form of whatever Insert returned.
                string requestResponse = "-1";
                try
                {
                    requestResponse = Convert.ToString( service.Insert(varEquipamiento_para_Ejercicios));
                    // The key returned by Insert is parsed back from its string form and becomes
                    // the record id of the success entry.
                    Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, Convert.ToInt32(requestResponse), BitacoraHelper.TypeSql.INSERT, "sp_InsEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios));
                    serviceBitacora.Insert(varSpartan);

                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException se)
                {
                    // No key exists after a failed insert, so 0 stands in as the record id and
                    // false marks the entry as failed; only the serialized input is logged,
                    // without the exception message.
                    Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios), false);
                    serviceBitacora.Insert(varSpartan);

                    // The client receives status 500 with the service's exception message as the
                    // body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, requestResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens all validation errors of all properties into one list, using the
                // error's own message when it is non-empty and otherwise the message of the
                // exception that caused it.
                List<string> ErrorList = (from m in ModelState
                                          from err in m.Value.Errors
                                          select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))
                                            .ToList();
                // The messages are joined with commas for the entry: errors "A" and "B" are stored
                // as "A,B", while the client gets them as a JSON array.
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios), false, string.Join(",", ErrorList.ToArray()));
                serviceBitacora.Insert(varSpartan);
                return Request.CreateResponse(HttpStatusCode.BadRequest, ErrorList);
            }
        }

        /// <summary>
        /// Este método actualiza un Equipamiento_para_Ejercicios
        /// </summary>
        /// <param name="id">int</param>
        /// <param name="varEquipamiento_para_Ejercicios">Equipamiento_para_Ejercicios</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Equipamiento_para_Ejercicios varEquipamiento_para_Ejercicios)
        {

            // The route id must equal the body's Folio. With id 5 and Folio 6 the request falls
            // into the else branch and gets 400 even though ModelState is valid, in which case
            // ErrorList is empty.
            if (ModelState.IsValid && id == varEquipamiento_para_Ejercicios.Folio)
            {
                string requestResponse = "-1";
                try
                {
                    requestResponse = Convert.ToString( service.Update(varEquipamiento_para_Ejercicios));
                    // The route id, which equals Folio here, is the record id of the entry.
                    Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios));
                    serviceBitacora.Insert(varSpartan);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException se)
                {
                    // Unlike the failed insert in Post, the failure entry here also carries the
                    // exception message.
                    Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios), false, se.Message);
                    serviceBitacora.Insert(varSpartan);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, requestResponse, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> ErrorList = (from m in ModelState
                                          from err in m.Value.Errors
                                          select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))
                                            .ToList();
                // For a pure id mismatch the joined error text is an empty string, so the entry
                // records the failure with no reason.
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios), false, string.Join(",", ErrorList.ToArray()));
                serviceBitacora.Insert(varSpartan);
                return Request.CreateResponse(HttpStatusCode.BadRequest, ErrorList);
            }



        }

        /// <summary>
        /// Deletes by key and records the result. The serialized payload is just the id, so id 12
        /// is logged as 12.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string requestResponse = "-1";
            try
            {
                // Any non-ServiceException thrown by the service propagates without a log entry.
                requestResponse = Convert.ToString( service.Delete(id));
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(varSpartan);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException se)
            {
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(id), false, se.Message);
                serviceBitacora.Insert(varSpartan);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, requestResponse, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método actualiza los datos generales de un Equipamiento_para_Ejercicios
        /// </summary>
        /// <param name="varEquipamiento_para_Ejercicios_Datos_Generales">Equipamiento_para_Ejercicios</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Equipamiento_para_Ejercicios varEquipamiento_para_Ejercicios_Datos_Generales)
        {
            // No ModelState check and no id comparison take place: the body is sent to the service
            // as received.
            string requestResponse = "-1";
            try
            {
                requestResponse = Convert.ToString(service.Update_Datos_Generales(varEquipamiento_para_Ejercicios_Datos_Generales));
                // The record id comes from the body's Folio, and the entry carries the same
                // procedure name as a full Put, so both kinds of update look alike in the log.
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, varEquipamiento_para_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios_Datos_Generales));
                serviceBitacora.Insert(varSpartan);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException se)
            {
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, varEquipamiento_para_Ejercicios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEquipamiento_para_Ejercicios", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(varSpartan);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, requestResponse, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Este método obtiene los datos generales de un Equipamiento_para_Ejercicios
        /// </summary>
        /// <param name="id">int</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row through the paged query, with a filter built by concatenating the
            // id: id 7 gives Equipamiento_para_Ejercicios.Folio='7'. First() throws
            // InvalidOperationException when no row matches, so an unknown id never yields an
            // empty result.
            Equipamiento_para_Ejercicios emp = service.ListaSelAll(1, 1, "Equipamiento_para_Ejercicios.Folio='" + id + "'", "").Equipamiento_para_Ejercicioss.First();

            // Only Folio and Descripcion are copied; every other property of the returned object
            // keeps its default value.
            Equipamiento_para_Ejercicios varEquipamiento_para_Ejercicios_Datos_Generales = new Equipamiento_para_Ejercicios()
            {
                Folio = emp.Folio,
                Descripcion = emp.Descripcion ,
            };


            return Request.CreateResponse(HttpStatusCode.OK, varEquipamiento_para_Ejercicios_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Este método genera un nuevo identificador de Equipamiento_para_Ejercicios
        /// </summary>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Equipamiento_para_EjerciciosGenerateID()
        {
            string requestResponse = "-1";
            // An entity with all default property values is inserted, so the returned key belongs
            // to a stored but otherwise empty record.
            Equipamiento_para_Ejercicios varEquipamiento_para_Ejercicios = new Equipamiento_para_Ejercicios();
            try
            {
                requestResponse = Convert.ToString(service.Insert(varEquipamiento_para_Ejercicios));
                // As in Post, the new key is parsed from the string form of Insert's result to
                // serve as the entry's record id.
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, Convert.ToInt32(requestResponse), BitacoraHelper.TypeSql.INSERT, "sp_Equipamiento_para_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios));
                serviceBitacora.Insert(varSpartan);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException se)
            {
                Spartan_Bitacora_SQL varSpartan = BitacoraHelper.GetBitacora(base.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Equipamiento_para_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(varEquipamiento_para_Ejercicios));
                serviceBitacora.Insert(varSpartan);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, requestResponse, Configuration.Formatters.JsonFormatter);

        }
        /// <summary>
        /// Has no [Authorize] attribute. It takes credentials as parameters and obtains the header
        /// for the outgoing call from TokenManager, then calls this controller's GetAll route.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string uriService = baseApi + ApiControllerUrl + "/GetAll";
            // WebClient throws a WebException when the remote call returns an error status, and it
            // reaches the client unhandled.
            var content = client.DownloadString(uriService);
            // The remote JSON is deserialized into entities and serialized again by the JSON
            // formatter, so the client gets the same shape as from GetAll.
            List<Equipamiento_para_Ejercicios> myDeserializedObjList = (new JavaScriptSerializer()).Deserialize<List<Equipamiento_para_Ejercicios>>(content);

            return Request.CreateResponse(HttpStatusCode.OK, myDeserializedObjList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Builds a path such as api/Equipamiento_para_Ejercicios/Get?id=7 on top of baseApi.
            string uriService = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            var content = client.DownloadString(uriService);
            Equipamiento_para_Ejercicios myDeserializedObjList = (new JavaScriptSerializer()).Deserialize<Equipamiento_para_Ejercicios>(content);

            return Request.CreateResponse(HttpStatusCode.OK, myDeserializedObjList, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Setting UTF8 makes non-ASCII characters in the downloaded text decode correctly.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped before going into the query string and are left out when
            // empty. The remote ListaSelAll then falls back to its empty-string defaults.
            string uriService = baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var content = client.DownloadString(uriService);
            // The remote body is relayed unchanged as text/plain, not parsed and re-serialized
            // like the other Tunnel reads, so RowCount and the rows arrive exactly as the remote
            // side produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(content, System.Text.Encoding.UTF8, "text/plain") };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Equipamiento_para_Ejercicios emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The JSON content type lets the remote Post bind the body into an
            // Equipamiento_para_Ejercicios.
            client.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // result is the raw response body. Wrapping it with the JSON formatter sends it to the
            // client as a quoted JSON string rather than as the inner value.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Equipamiento_para_Ejercicios emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // The route Id is taken from emp.Folio, so the remote Put's check that id equals Folio
            // passes for this request.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            // UploadString with the DELETE verb and an empty body is used because the remote
            // action reads the id only from the query string.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);


        }

    }
}
