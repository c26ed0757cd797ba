/*
 * Exposes HTTP endpoints that read, page, create, update and delete Detalle_Terapia_Hormonal
 * records by passing each request to the injected IDetalle_Terapia_HormonalService and returning
 * its result as JSON. The write actions (Post, Put, Delete, Put_Datos_Generales and
 * Detalle_Terapia_HormonalGenerateID) build an audit entry with BitacoraHelper.GetBitacora after
 * the service call and store it through ISpartan_Bitacora_SQLService, on both the normal path and
 * the ServiceException path. The Tunnel actions do not call the service. They get an
 * authentication header for the supplied user and password, call this controller's own routes over
 * HTTP at baseApi plus ApiControllerUrl, and pass the answer back. The constructor sets both of
 * those values, so it runs before any tunnel call can build its URL.
 */
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Detalle_Terapia_Hormonal;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services;
using Zalrimex.Services.Detalle_Terapia_Hormonal;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebApi.Providers;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.Http;


namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Terapia_HormonalController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes. It is
        /// static, so all instances share it.
        /// </summary>
        private static int object_id = 44345;
        private IDetalle_Terapia_HormonalService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        public string baseApi;
        /// <summary>
        /// Static and shared by all instances, so each constructor call writes the same value
        /// again. The tunnel actions read it to build the route path.
        /// </summary>
        public static String ApiControllerUrl { get; set; }

        public Detalle_Terapia_HormonalController(IDetalle_Terapia_HormonalService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If DBBaseURL is missing from the app settings, the indexer returns null and ToString
            // throws, so the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Terapia_Hormonal";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // The false flag is passed to the service unchanged, and whatever item comes back is
            // serialized as is.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // Fetches only the requested page. where and order default to empty strings and are
            // passed through unchanged.
            var Detalle_Terapia_HormonalList = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            // The total comes from a separate count query with the same filter, so clients can
            // work out the page count. For example, with 45 matching rows and maximumRows 20, the
            // list holds at most 20 items while RowCount is 45.
            Detalle_Terapia_HormonalList.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, Detalle_Terapia_HormonalList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // This overload of GetAll lets the caller pass a filter and a sort order through to
            // the same selection call.
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Detalle_Terapia_Hormonal
        [Authorize]
        public HttpResponseMessage Post(Detalle_Terapia_Hormonal varDetalle_Terapia_Hormonal)
        {
            // Only a model that binds and validates reaches the service. Otherwise the else branch
            // logs the errors and answers 400.
            if (ModelState.IsValid)
            {
                // On success the insert result overwrites this value. If a ServiceException
                // occurs, the action returns 500 first, so "-1" is never sent from here.
                String Result = "-1";
                try
                {
                    Result = Convert.ToString(service.Insert(varDetalle_Terapia_Hormonal));

                    // The insert result is converted back to an integer and used as the audit key.
                    // Only ServiceException is caught below, so any other exception, including a
                    // failed conversion, leaves the action unhandled.
                    var postWitacore = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Result), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), true, null);
                    serviceBitacora.Insert(postWitacore);

                }
                catch (ServiceException ex)
                {
                    // No key was produced, so the audit entry uses 0 as the record key.
                    var postWitacore = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), true, null);
                    serviceBitacora.Insert(postWitacore);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // For each model-state error, takes its message, or the message of its exception
                // when that message is empty.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // Stores the audit entry with the failure flag and all error messages joined by
                // commas.
                var postWitacore = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(postWitacore);


                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/Detalle_Terapia_Hormonal/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Detalle_Terapia_Hormonal varDetalle_Terapia_Hormonal)
        {
            // The route id must equal the body's Folio. If the model is valid but the two differ,
            // the else branch runs with an empty error list: the audit text is an empty string and
            // the 400 body is an empty array.
            if (ModelState.IsValid && id == varDetalle_Terapia_Hormonal.Folio)
            {
                String Result = "-1";
                try
                {
                    Result = Convert.ToString(service.Update(varDetalle_Terapia_Hormonal));

                    // The audit key is the route id, which matches Folio at this point.
                    var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), true, null);
                    serviceBitacora.Insert(putWitacore);

                }
                catch (ServiceException ex)
                {
                    // The failure entry keeps the route id and carries the exception message.
                    var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), false, ex.Message);
                    serviceBitacora.Insert(putWitacore);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error gathering as in Post.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(putWitacore);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            String Result = "-1";
            try
            {
                Result = Convert.ToString(service.Delete(id));

                // The audit payload is the serialized id, so id 7 is logged as "7".
                var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(putWitacore);

            }
            catch (ServiceException ex)
            {
                // A failed delete is logged with the failure flag and the service's message before
                // the 500 response.
                var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(putWitacore);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/Detalle_Terapia_Hormonal/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Terapia_Hormonal varDetalle_Terapia_Hormonal_Datos_Generales)
        {
            {
                // Unlike Put, this action checks neither ModelState nor a route id. The record key
                // is taken only from the body's Folio.
                String Result = "-1";
                try
                {
                    // Calls the service's Datos_Generales update rather than the full Update.
                    Result = Convert.ToString(service.Update_Datos_Generales(varDetalle_Terapia_Hormonal_Datos_Generales));

                    // Logged under the same procedure name that Put uses, so the audit trail does
                    // not tell the two update paths apart.
                    var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Terapia_Hormonal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal_Datos_Generales), true, null);
                    serviceBitacora.Insert(putWitacore);

                }
                catch (ServiceException ex)
                {
                    var putWitacore = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Terapia_Hormonal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Terapia_Hormonal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Terapia_Hormonal_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(putWitacore);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
            }
        }

        // GET api/Detalle_Terapia_Hormonal/5
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a single row filtered on Folio. First throws InvalidOperationException when
            // no row matches, and nothing here catches it.
            Detalle_Terapia_Hormonal Detalle_Terapia_Hormonal_Datos_Generales = service.ListaSelAll(1, 1, "Detalle_Terapia_Hormonal.Folio='" + id.ToString() + "'", "").Detalle_Terapia_Hormonals.First();
            // A new object gets only Folio, Nombre and Dosis copied in, so every other property in
            // the response keeps its default value.
            Detalle_Terapia_Hormonal Detalle_Terapia_Hormonal = new Detalle_Terapia_Hormonal();
            Detalle_Terapia_Hormonal.Folio = Detalle_Terapia_Hormonal_Datos_Generales.Folio;
            Detalle_Terapia_Hormonal.Nombre = Detalle_Terapia_Hormonal_Datos_Generales.Nombre;
            Detalle_Terapia_Hormonal.Dosis = Detalle_Terapia_Hormonal_Datos_Generales.Dosis;
            return Request.CreateResponse(HttpStatusCode.OK, Detalle_Terapia_Hormonal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Terapia_HormonalGenerateID() {

            // Inserts an empty record. The service's insert result is returned as the new
            // identifier.
            Detalle_Terapia_Hormonal Detalle_Terapia_Hormonal = new Detalle_Terapia_Hormonal();
            String Result = "-1";
            try
            {
                Result = Convert.ToString(service.Insert(Detalle_Terapia_Hormonal));

                // The audit entry is stored under the GenerateID procedure name, keyed by the
                // converted insert result.
                var postWitacore = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Result), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Terapia_HormonalGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Detalle_Terapia_Hormonal), true, null);
                serviceBitacora.Insert(postWitacore);

            }
            catch (ServiceException ex)
            {
                // A failed generation is logged with key 0 before the 500 response.
                var postWitacore = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Terapia_HormonalGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Detalle_Terapia_Hormonal), true, null);
                serviceBitacora.Insert(postWitacore);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Result, Configuration.Formatters.JsonFormatter);
        }

        //GETALL read
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            //API Call link ex http://localhost:58198/api/Detalle_Terapia_Hormonal/GetAllTunnel?user=admin&password=admin

            System.Net.WebClient client = new System.Net.WebClient();
            // Assigning Headers replaces the whole header collection with the one built from the
            // given credentials.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Calls this controller's own GetAll route. The pieces are joined with no separator,
            // so baseApi needs its own trailing slash. An error status from the remote call
            // surfaces as a WebException from DownloadString.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            System.Web.Script.Serialization.JavaScriptSerializer jsonserializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Turns the JSON text back into typed records, which are then serialized again for
            // this response.
            List<Detalle_Terapia_Hormonal> details = (List<Detalle_Terapia_Hormonal>)jsonserializer.Deserialize(response, typeof(List<Detalle_Terapia_Hormonal>));

            return Request.CreateResponse(HttpStatusCode.OK, details, Configuration.Formatters.JsonFormatter);

        }

        //GET read
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //API Call link ex http://localhost:58198/api/Detalle_Terapia_Hormonal/GetTunnel?id=1&user=admin&password=admin

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Forwards the id as a query parameter to the plain Get route.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            System.Web.Script.Serialization.JavaScriptSerializer jsonserializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Deserializes the single record returned by Get before it is serialized again for
            // this response.
            Detalle_Terapia_Hormonal details = (Detalle_Terapia_Hormonal)jsonserializer.Deserialize(response, typeof(Detalle_Terapia_Hormonal));

            return Request.CreateResponse(HttpStatusCode.OK, details, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.HttpGet]
        //GET by paging
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, string Where, string Order, string user, string password)
        {
            //API Call link ex http://localhost:58198/api/Detalle_Terapia_Hormonal/ListaSelAllTunnel?startRowIndex=0&maximumRows=2000&user=admin&password=admin
            System.Net.WebClient client = new System.Net.WebClient();
            // Decodes the downloaded text as UTF-8 so non-ASCII characters in field values survive
            // the relay.
            client.Encoding = System.Text.Encoding.UTF8;
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are appended only when they are non-empty, and they are
            // percent-escaped. For example, Where "Folio=3" becomes "&Where=Folio%3D3".
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downloaded text is not parsed. It is sent back unchanged as text/plain, RowCount
            // included.
            HttpResponseMessage responseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            responseMessage.Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain");

            return responseMessage;

        }

        [System.Web.Http.HttpPost]
        //POST create
        public HttpResponseMessage PostTunnel(Detalle_Terapia_Hormonal emp, string user, string password)
        {
            //API Call link ex http://localhost:58198/api/Detalle_Terapia_Hormonal/PostTunnel?user=admin&password=admin

            System.Net.WebClient client = new System.Net.WebClient();
            // The credential headers are set first because assigning Headers replaces the
            // collection. Setting Content-Type afterwards keeps it.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var json = serializer.Serialize(emp);

            // Posts the serialized record to this controller's Post route and receives the raw
            // response text.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The raw text, which is already JSON, is wrapped again as a JSON string, so callers
            // get the Post result encoded twice.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        //PUT update
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Terapia_Hormonal emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            // As in PostTunnel, the content type must come after the header replacement.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var json = serializer.Serialize(emp);

            // The query id is taken from emp.Folio, so the id check in Put sees equal values.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        //DELETE remove
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // Sends a DELETE with an empty body. The id travels only in the query string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            // The response text from Delete is relayed as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
