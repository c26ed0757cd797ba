/*
 * Exposes CRUD and paging endpoints for Estatus_por_Suscripcion records, each handing the work to
 * the injected IEstatus_por_SuscripcionService. Write endpoints also add one audit entry through
 * the Spartan_Bitacora_SQL service, on success or failure. Reads return the service result through
 * the JSON formatter. Writes return the service result converted to a string, a 500 carrying the
 * message when a ServiceException is thrown, or a 400 listing the model errors. The tunnel methods
 * take a user and password, build request headers from them, and call this same controller's
 * routes on the host named by the DBBaseURL app setting, passing the replies back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Estatus_por_Suscripcion;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_por_Suscripcion;
using oAuth.WebApi.Helpers;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Configuration;
using System.Net.Http.Headers;
using oAuth.WebAPI.Consumer;


namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_por_SuscripcionController : BaseApiController
    {
    	/// <summary>
    	/// Data service behind every read and write endpoint of this controller.
    	/// </summary>
    	private IEstatus_por_SuscripcionService service;
        /// <summary>
        /// Audit service; each write endpoint inserts one entry per attempt, whether the operation
        /// succeeded or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
    	
        /// <summary>
        /// Object id stamped on every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44397;
        //********************************************************************//
        public string baseApi;
        /// <summary>
        /// Relative route of this controller, appended to baseApi by the tunnel methods; it is
        /// static, so all instances share it, and each constructor reassigns the same value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        //********************************************************************//

        //********************************************************************//
        public Estatus_por_SuscripcionController(IEstatus_por_SuscripcionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Calling ToString on the indexer result throws NullReferenceException when the
            // DBBaseURL key is absent, so construction fails without it; the value is concatenated
            // directly with ApiControllerUrl, so it must end with a slash to form a valid path.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_por_Suscripcion";
        }
        //********************************************************************//

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through to GetByKey unchanged, and whatever the service
            // returns is serialized as-is.
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion item = service.GetByKey(id,false);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion> Estatus_por_Suscripcion = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, Estatus_por_Suscripcion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two separate service calls using the same where
            // filter.
            Estatus_por_SuscripcionPagingModel Estatus_por_SuscripcionPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count overwrites RowCount on the page model, so the client receives both the
            // rows and the total number of matching records.
            Estatus_por_SuscripcionPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_por_SuscripcionPagingModel, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]

        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion> Estatus_por_Suscripcion = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, Estatus_por_Suscripcion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion> Estatus_por_Suscripcion = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Estatus_por_Suscripcion, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion varEstatus_por_Suscripcion)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws; on success it holds the value Insert returns.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varEstatus_por_Suscripcion));

                    // The returned value becomes the audit record id, so Convert.ToInt32 requires
                    // Insert to return something numeric; the whole entity, serialized to JSON, is
                    // logged as the payload.
                    Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), true, null);
                    serviceBitacora.Insert(spbit);
                }
                catch (ServiceException ex)
                {
                    // Failed inserts are logged with record id 0 and the exception message. Only
                    // ServiceException is caught, so any other exception leaves this method with
                    // no audit entry.
                    Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), false, ex.Message);
                    serviceBitacora.Insert(spbit);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every model error into one list, using the error message when it is present
            // and otherwise the message of the exception that caused it.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // The log joins the errors with commas, while the response returns them as a list.
            Spartan_Bitacora_SQL spbitErr = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(spbitErr);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion varEstatus_por_Suscripcion)
        {
            // The route id must equal the body's Clave. A mismatch with an otherwise valid model
            // falls to the 400 branch with an empty error list: id=5 with Clave=7 returns 400 with
            // [] and logs an empty message.
            if (ModelState.IsValid && id == varEstatus_por_Suscripcion.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varEstatus_por_Suscripcion));
                    // Logged with the route id, which equals Clave on this path.
                    Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), true, null);
                    serviceBitacora.Insert(spbit);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), false, ex.Message);
                    serviceBitacora.Insert(spbit);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

            Spartan_Bitacora_SQL spbitErr = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(spbitErr);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Holds the string form of the value Delete returns, or "-1" if it throws.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // Only the id is serialized as the logged payload, so the log holds a bare number
                // such as 5.
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(spbit);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(spbit);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion varEstatus_por_Suscripcion_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, this makes no ModelState check or id comparison and goes through
                // Update_Datos_Generales. The key comes only from the body's Clave, and the audit
                // entry names the same procedure as a full update.
                result = Convert.ToString(service.Update_Datos_Generales(varEstatus_por_Suscripcion_Datos_Generales));
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_por_Suscripcion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion_Datos_Generales), true, null);
                serviceBitacora.Insert(spbit);
            }
            catch (ServiceException ex)
            {
                
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_por_Suscripcion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_por_Suscripcion", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(spbit);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter such as Estatus_por_Suscripcion.Clave='5' for id 5 and asks
            // ListaSelAll for one row starting at index 1.
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_SuscripcionPagingModel dt = service.ListaSelAll(1, 1, "Estatus_por_Suscripcion.Clave='" + id.ToString() + "'", "");
            // First throws InvalidOperationException when no row matches, and nothing here catches
            // it.
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion item = dt.Estatus_por_Suscripcions.First();
            // Only Clave and Descripcion are copied into the new object, so every other property
            // in the response keeps its default value.
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion item_return = new Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion();
            item_return.Clave = item.Clave;
            			item_return.Descripcion = item.Descripcion;
            			 
            
            return Request.CreateResponse(HttpStatusCode.OK, item_return, Configuration.Formatters.JsonFormatter);
        }
        //********************************************************************//
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_por_SuscripcionGenerateID()
        {
            // An empty entity is inserted so that the service assigns a new key. That key is
            // returned as the response body and used as the audit record id.
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion varEstatus_por_Suscripcion = new Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varEstatus_por_Suscripcion));
                // The audit entry names a GenerateID procedure rather than the regular insert
                // procedure, which keeps these inserts distinguishable in the log.
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_por_SuscripcionGenerateID", new JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), true, null);
                serviceBitacora.Insert(spbit);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL spbit = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_por_SuscripcionGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstatus_por_Suscripcion), false, ex.Message);
                serviceBitacora.Insert(spbit);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        //********************************************************************//

        //********************************************************************//
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // No [Authorize] attribute here. The user and password arrive as parameters and are
            // turned into headers for the outgoing request to GetAll at baseApi plus
            // ApiControllerUrl.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion> result;
            // The remote JSON is deserialized into entities and then serialized again with this
            // API's JSON formatter.
            result = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion>>(response);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Calls the remote Get with the id in the query string; when the remote call fails,
            // DownloadString throws a WebException, which nothing here catches.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion result;
            result = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the remote response as UTF-8 so that non-ASCII text in descriptions comes
            // through intact.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped with Uri.EscapeDataString and left out when null or
            // empty. Example: startRowIndex=0, maximumRows=10 and an empty Where and Order give
            // ListaSelAll?startRowIndex=0&maximumRows=10.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
            + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
            );

            // The remote body is returned verbatim as UTF-8 text/plain, not deserialized, so the
            // client receives the paging model exactly as the remote side produced it.
            return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
            { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The remote Post binds the body as JSON, so the content type is set before the
            // serialized entity is uploaded.
            client.Headers["Content-Type"] = "application/json";
            string serializedParameter = new JavaScriptSerializer().Serialize(emp);
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedParameter);
            // The remote reply string is wrapped as a JSON string value rather than parsed.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Estatus_por_Suscripcion.Estatus_por_Suscripcion emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string serializedParameter = new JavaScriptSerializer().Serialize(emp);
            // The query id is taken from emp.Clave, so the id check in the remote Put compares
            // Clave with itself and passes whenever the model is valid.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", serializedParameter);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // WebClient has no dedicated delete call, so UploadString sends the DELETE verb with
            // an empty body and the id in the query string.
            string response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        //********************************************************************//
    }
}
