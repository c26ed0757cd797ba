/*
 * Exposes Web API actions that read, page, insert, update and delete Detalle_Pagos_Especialistas
 * records by passing the work to IDetalle_Pagos_EspecialistasService. Each non-tunnel write action
 * follows one pattern. It calls the service, then builds an entry with BitacoraHelper.GetBitacora
 * carrying the operation type, a stored procedure name, the JavaScriptSerializer text of the input
 * and a success flag, and inserts it through ISpartan_Bitacora_SQLService. On ServiceException the
 * entry carries the exception message and the action answers 500. The Tunnel actions turn a user
 * and password into headers via TokenManager and call the api/Detalle_Pagos_Especialistas routes
 * over HTTP at the configured base address, relaying the result.
 */
using Autofac.Integration.WebApi;
using Newtonsoft.Json;
using Zalrimex.Services.Detalle_Pagos_Especialistas;
using oAuth.WebAPI.Consumer;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Pagos_EspecialistasController : BaseApiController
    {
         /// <summary>
         /// Both services are injected through the constructor; service does the data work and
         /// serviceBitacora only receives the entries built after each write.
         /// </summary>
         private readonly IDetalle_Pagos_EspecialistasService service;
         private readonly ISpartan_Bitacora_SQLService serviceBitacora;
         /// <summary>
         /// Read from the DBBaseURL app setting and used only as the prefix of the tunnel URLs. It
         /// must end with a slash, because ApiControllerUrl is appended with no leading one.
         /// </summary>
         public string baseApi;

        /// <summary>
        /// Passed as the object identifier in every GetBitacora call in this controller.
        /// </summary>
        static int object_id = 44425;
        /// <summary>
        /// Static, so one value is shared by all instances; each constructor call sets it to the
        /// same route prefix, and the tunnel actions read it through the class name.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Detalle_Pagos_EspecialistasController(IDetalle_Pagos_EspecialistasService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer yields null and ToString throws, so the
            // controller cannot be constructed for any request.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Pagos_Especialistas";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {

            // Answers 200 with whatever GetByKey returns; this action has no not-found branch.
            var item = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
          
            var list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // Fetches one page of rows matching where and order.
            var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same filter but no paging, so RowCount is the total across all
            // pages, not the size of this page.
            list.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            
            var list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            
            var list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas varDetalle_Pagos_Especialistas)
        {

            // Only a valid model reaches the service; otherwise the errors are logged and returned
            // as 400.
            if (ModelState.IsValid)
            {
                // Starts as "-1" but is overwritten by the service result on every path that
                // reaches the OK response.
                string response = "-1";
                try
                {

	              response = Convert.ToString(service.Insert(varDetalle_Pagos_Especialistas));
	              // The insert result is parsed back to an int to key the entry. Because the log
	              // insert sits inside the try, a ServiceException from it is caught below and
	              // answers 500 after service.Insert has already run.
	              var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas), true, null);
                      serviceBitacora.Insert(_bitacora);
                 }
                catch (ServiceException e)
                {
                    // Key 0 is used because a failed insert produced no key.
                    var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas), false, e.Message);
                    serviceBitacora.Insert(_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                
                
                // Flattens every property's errors into one list. Where an error has an empty
                // message, the message of its attached exception is used instead.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage == String.Empty ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();

                // Joins the messages with commas, so errors "A" and "B" are stored as "A,B" in the
                // entry's message.
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas),false, String.Join(",", errors.ToArray()));
                   serviceBitacora.Insert(_bitacora);

               // The 400 body is the list of messages itself, not the joined string.
               return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas varDetalle_Pagos_Especialistas)
        {
           

            // The route id must equal the body's Folio. For example, id 7 with Folio 8 on an
            // otherwise valid model takes the else branch and answers 400 with an empty error
            // list.
            if (ModelState.IsValid && id == varDetalle_Pagos_Especialistas.Folio)
            {
                string response = "-1";
                try
                {

                    // Update's result is returned to the caller as a string.
                    response = Convert.ToString(service.Update(varDetalle_Pagos_Especialistas));
                    // The entry is keyed by the route id, which the check above made equal to
                    // Folio.
                    var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas), true, null);
                    serviceBitacora.Insert(_bitacora);
                }
                catch (ServiceException e)
                {
                    var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas), false, e.Message);
                    serviceBitacora.Insert(_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                
                
                // In the id-mismatch case ModelState holds no errors, so this list and the logged
                // message are empty.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage == String.Empty ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();

                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas), false, String.Join(",", errors.ToArray()));
                   serviceBitacora.Insert(_bitacora);

               return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string response = "-1";
            try
            {

                // Delete's result is returned as a string; a non-ServiceException from the service
                // is not caught here.
                response = Convert.ToString(service.Delete(id));
                // Only the id is serialized as the payload, so id 12 is logged as "12".
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(_bitacora);
            }
            catch (ServiceException e)
            {
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas varDetalle_Pagos_Especialistas_Datos_Generales)
        {
            
            // Unlike Put, this action checks neither ModelState nor a route id; the key comes only
            // from the body's Folio.
            var response = "-1";
            try
            {

              // Update_Datos_Generales does the write. The entry below uses the same procedure
              // name as Put, so the two actions log identically apart from the payload.
              response = Convert.ToString(service.Update_Datos_Generales(varDetalle_Pagos_Especialistas_Datos_Generales));
              var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Especialistas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas_Datos_Generales), true,null);
                    serviceBitacora.Insert(_bitacora);
            }
            catch (ServiceException e)
            {
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Pagos_Especialistas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Pagos_Especialistas", new JavaScriptSerializer().Serialize(varDetalle_Pagos_Especialistas_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            
           // Asks for one row filtered on Folio and takes the first result. For example, id 15
           // builds the filter Detalle_Pagos_Especialistas.Folio='15'. If no row matches, First
           // throws and nothing here handles it.
           var item = service.ListaSelAll(1, 1, "Detalle_Pagos_Especialistas.Folio='" + id.ToString() + "'", "").Detalle_Pagos_Especialistass.First();


            // A fresh object receives only the fields copied below, so every other property of the
            // response keeps its default value.
            Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas info = new Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas();
            info.Folio = item.Folio;
            info.Plan_de_Suscripcion = item.Plan_de_Suscripcion;
            info.Plan_de_Suscripcion_Planes_de_Suscripcion_Especialistas = item.Plan_de_Suscripcion_Planes_de_Suscripcion_Especialistas;
            info.Concepto_de_Pago = item.Concepto_de_Pago;
            info.Fecha_Limite_de_Pago = item.Fecha_Limite_de_Pago;
            info.Recordatorio_dias = item.Recordatorio_dias;
            info.Forma_de_Pago = item.Forma_de_Pago;
            info.Forma_de_Pago_Formas_de_Pago = item.Forma_de_Pago_Formas_de_Pago;
            info.Fecha_de_Pago = item.Fecha_de_Pago;
            info.Estatus = item.Estatus;
            info.Estatus_Estatus_de_Pago = item.Estatus_Estatus_de_Pago;
            info.Fecha_de_Suscripcion = item.Fecha_de_Suscripcion;
            info.Numero_de_Pago = item.Numero_de_Pago;
            info.De_Total_de_Pagos = item.De_Total_de_Pagos;

            return Request.CreateResponse(HttpStatusCode.OK, info, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Pagos_EspecialistasGenerateID()
        {
            
            // An empty entity is inserted so that the service assigns a new key. The key string is
            // returned to the caller, who can then fill the record in through the update actions.
            var item = new Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas();
            var response = "-1";
            try
            {

                response = Convert.ToString(service.Insert(item));
                // Logged under sp_Detalle_Pagos_EspecialistasGenerateID even though the call made
                // is service.Insert.
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(response), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(item), true, null);
                serviceBitacora.Insert(_bitacora);
            }
            catch (ServiceException e)
            {
                var _bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Pagos_EspecialistasGenerateID", new JavaScriptSerializer().Serialize(item), false, e.Message);
                serviceBitacora.Insert(_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            // The supplied credentials are exchanged for the authentication headers that the HTTP
            // call sends.
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            var client = new WebClient { Headers = headers };

            // Calls the GetAll route at baseApi. A non-success status makes DownloadString throw,
            // and that exception propagates out of this action.
            string result = client.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/GetAll");

            var JSONObj = new List<Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas>();
            var ser = new JavaScriptSerializer();
            // The downloaded JSON is turned into a typed list, then serialized again by the JSON
            // formatter on the way out.
            JSONObj = (List<Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas>)ser.Deserialize(result, typeof(List<Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas>));

            return Request.CreateResponse(HttpStatusCode.OK, JSONObj, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            var headers = TokenManager.GetAuthenticationHeader(user, password);

            var client = new WebClient { Headers = headers };

            // The id is appended as a query value to the Get route.
            string result = client.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/Get?id=" + id);

            var JSONObj = new Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas();
            JSONObj = (Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas)new JavaScriptSerializer().Deserialize(result, typeof(Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas));

            return Request.CreateResponse(HttpStatusCode.OK, JSONObj, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            var headers = TokenManager.GetAuthenticationHeader(user, password);

            // Only this tunnel sets UTF-8 on the client, so the downloaded text is decoded as
            // UTF-8.
            var client = new WebClient { Headers = headers, Encoding = Encoding.UTF8 };

            // Where and Order are appended only when non-empty, and each is URL-encoded. For
            // example, a Where of "a b" is sent as "&Where=a+b", and empty values leave just
            // startRowIndex and maximumRows.
            string result =  client.DownloadString(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? ("") : ("&Where=" + HttpUtility.UrlEncode(Where))) + (String.IsNullOrEmpty(Order) ? ("") : ("&Order=" + HttpUtility.UrlEncode(Order))));

            // The upstream body is relayed as plain text without deserializing, so it keeps the
            // page object with its RowCount exactly as received.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas emp, string user, string password)
        {

            var headers = TokenManager.GetAuthenticationHeader(user, password);

            var client = new WebClient { Headers = headers };

            // Declares the body as JSON so the Post route's formatter binds it into the entity.
            client.Headers["Content-Type"] = "application/json";

            var ser = new JavaScriptSerializer();
            string payload = ser.Serialize(emp);

            // UploadString returns the upstream body, which is already JSON text. The formatter
            // then encodes that whole text as a single JSON string value for the caller.
            string result = client.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/Post"), "POST", payload);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Pagos_Especialistas.Detalle_Pagos_Especialistas emp, string user, string password)
        {

            var headers = TokenManager.GetAuthenticationHeader(user, password);

            var client = new WebClient { Headers = headers };

            client.Headers["Content-Type"] = "application/json";

            var ser = new JavaScriptSerializer();
            string payload = ser.Serialize(emp);

            // The route Id is taken from emp.Folio, so the id-equals-Folio check in Put is met
            // whenever Folio is set.
            string result = client.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", payload);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            var headers = TokenManager.GetAuthenticationHeader(user, password);

            var client = new WebClient { Headers = headers };

            client.Headers["Content-Type"] = "application/json";

            // Sends DELETE with an empty body to the Delete route, passing the id in the query
            // string; the result is relayed the same way as in the other upload tunnels.
            string result = client.UploadString(new Uri(baseApi + Zalrimex.WebApi.Controllers.Detalle_Pagos_EspecialistasController.ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

       
    }
}
