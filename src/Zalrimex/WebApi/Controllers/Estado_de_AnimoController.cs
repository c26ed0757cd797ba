/*
 * Exposes HTTP endpoints for Estado_de_Animo records in two groups. The local actions pass each
 * call to the injected IEstado_de_AnimoService and return its result as JSON. The Tunnel actions
 * rebuild the same request against baseApi plus ApiControllerUrl with a WebClient and relay the
 * remote reply. Each write action calls the service first and then inserts a model built by
 * BitacoraHelper.GetBitacora through serviceBitacora: true after success, false plus the error
 * text when a ServiceException is caught or validation fails. The constructor sets the instance
 * baseApi and the static ApiControllerUrl, and the Tunnel URLs depend on both.
 */
using System.Web.Http;
namespace Zalrimex.WebApi.Controllers
{
    using oAuth.WebApi.Helpers;
    using Zalrimex.Core.Classes.Estado_de_Animo;
    using Zalrimex.Services.Estado_de_Animo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;

    public class Estado_de_AnimoController : BaseApiController
    {
        /// <summary>
        /// Passed as the second argument of every GetBitacora call in this controller; being
        /// static, it is shared by all instances.
        /// </summary>
        static int object_id = 44330;
        /// <summary>
        /// Set once by the constructor; every local action reads or writes Estado_de_Animo data
        /// only through this service.
        /// </summary>
        Zalrimex.Services.Estado_de_Animo.IEstado_de_AnimoService service;
        /// <summary>
        /// Only ever used for Insert, once per write attempt, whether the attempt succeeded or
        /// failed.
        /// </summary>
        Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix of every Tunnel URL. ApiControllerUrl is appended with no separator, so a baseApi
        /// ending in '/' yields '&lt;baseApi&gt;api/Estado_de_Animo/GetAll'.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so each construction overwrites the value seen by all instances, always with the
        /// same literal.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Estado_de_AnimoController(Zalrimex.Services.Estado_de_Animo.IEstado_de_AnimoService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so without DBBaseURL this ToString
            // throws and the controller cannot be constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estado_de_Animo";
        }
#region WepApi WebSite Local
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch: whatever GetByKey returns is serialized with 200 OK.
            var entity = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var entity = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Paging values and the where/order strings are forwarded unchanged; this controller
            // does not interpret them.
            var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count query using the same where but no order, so the
            // client receives one page plus the total matching rows, e.g. 10 items with RowCount
            // 57.
            list.RowCount = service.ListaSelAllCount(where);
            
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var entity = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of the parameterless GetAll; Web API picks it when where and order are
            // present in the query string.
            var entity = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo varEstado_de_Animo)
        {
            if (ModelState.IsValid)
            { 
                // Stays "-1" only if Insert throws, but that path returns early, so a 200 reply
                // always carries the service's value.
                string id = "-1";
                try
                {
                    // The inserted key comes back as a string, then is turned back into an int for
                    // the model. Convert.ToInt32 throws FormatException on non-numeric text, and
                    // the catch below does not handle it.
                    id = Convert.ToString(service.Insert(varEstado_de_Animo));
                    var model = BitacoraHelper.GetBitacora(Request, object_id,
                       Convert.ToInt32(id),
                       BitacoraHelper.TypeSql.INSERT,
                       "sp_InsEstado_de_Animo",
                       new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo), true);
                    // Inside the try, so a ServiceException raised while recording here also leads
                    // to the 500 reply, even though the Insert above already ran.
                    serviceBitacora.Insert(model);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Key 0 because no key exists when the insert failed.
                    var model = BitacoraHelper.GetBitacora(Request, object_id,
                           0,
                           BitacoraHelper.TypeSql.INSERT,
                           "sp_InsEstado_de_Animo",
                           new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo),
                           false, ex.Message);
                    serviceBitacora.Insert(model);

                    // Only the exception message is returned, as the body of a 500.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }

            // Flattens every error on every field into one list. An empty ErrorMessage falls back
            // to the binding exception's message, e.g. a non-numeric value sent for an int
            // property.
            List<string> errorsModels = ModelState.SelectMany(m => m.Value.Errors
                .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // The messages are joined with commas into a single string for the recorded entry.
            var modelError = BitacoraHelper.GetBitacora(Request, object_id,
                           0,
                           BitacoraHelper.TypeSql.INSERT,
                           "sp_InsEstado_de_Animo",
                           new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo),
                           false, string.Join(",", errorsModels.ToArray()));
            serviceBitacora.Insert(modelError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errorsModels);
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo varEstado_de_Animo)
        {
            // The route id must equal the body's Clave. If the model is valid but ids differ, e.g.
            // 5 and 7, ModelState has no errors, so the 400 below carries an empty list and the
            // recorded message is empty.
            if (ModelState.IsValid && id == varEstado_de_Animo.Clave)
            {
                // Overwritten by Update's return value; the catch returns before it is read
                // otherwise.
                string result = "-1";

                try
                {
                    result = Convert.ToString(service.Update(varEstado_de_Animo));
                    var model = BitacoraHelper.GetBitacora(Request, object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstado_de_Animo",
                        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo),
                        true);
                    serviceBitacora.Insert(model);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var model = BitacoraHelper.GetBitacora(Request, object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstado_de_Animo",
                        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo),
                        false, ex.Message);
                    serviceBitacora.Insert(model);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            List<string> list = ModelState.SelectMany(m => m.Value.Errors
                .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            // Uses the route id as the key, not the body's Clave.
            var modelError = BitacoraHelper.GetBitacora(Request, object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstado_de_Animo",
                        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo),
                        false, string.Join(",", list.ToArray()));
            serviceBitacora.Insert(modelError);
            return Request.CreateResponse(HttpStatusCode.BadRequest, list);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";

            try
            {
                // The service's return value is sent back as a string.
                result = Convert.ToString(service.Delete(id));
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstado_de_Animo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                    true);
                serviceBitacora.Insert(model);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    id,
                    BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstado_de_Animo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                    false, ex.Message);
                serviceBitacora.Insert(model);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo varEstado_de_Animo_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varEstado_de_Animo_Datos_Generales));
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    varEstado_de_Animo_Datos_Generales.Clave, 
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstado_de_Animo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo_Datos_Generales),
                       true);
                serviceBitacora.Insert(model);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    varEstado_de_Animo_Datos_Generales.Clave, 
                    BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstado_de_Animo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_de_Animo_Datos_Generales),
                       false, ex.Message);
                serviceBitacora.Insert(model);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a where on Clave and asks for one row starting at 1. The id is an int, so
            // only digits reach the string. If no row matches, First() throws
            // InvalidOperationException, which nothing here catches.
            var entity = service.ListaSelAll(1, 1, "Estado_de_Animo.Clave='" + id.ToString() + "'", "").Estado_de_Animos.First();
            // Only Clave and Descripcion are copied, so every other property of the reply keeps
            // its default value.
            Estado_de_Animo objResult = new Estado_de_Animo();
            objResult.Clave = entity.Clave;
            objResult.Descripcion = entity.Descripcion;
            
            return Request.CreateResponse(HttpStatusCode.OK, objResult, Configuration.Formatters.JsonFormatter);
        }        

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estado_de_AnimoGenerateID()
        {
            // A blank entity is inserted so the service hands back a newly created key, which the
            // client receives as a string.
            var objEstado_de_Animo = new Estado_de_Animo();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(objEstado_de_Animo));
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT,
                    "sp_Estado_de_AnimoGenerateID",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objEstado_de_Animo), true);
                serviceBitacora.Insert(model);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var model = BitacoraHelper.GetBitacora(Request, object_id,
                    0, BitacoraHelper.TypeSql.INSERT,
                    "sp_Estado_de_AnimoGenerateID",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objEstado_de_Animo), false, ex.Message);
                serviceBitacora.Insert(model);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
#endregion
#region Tunnel
        /// <summary>
        /// Tunnel actions carry no [Authorize]. Their credentials go to TokenManager to build the
        /// headers for the outgoing call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var request = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection with the authentication headers.
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string url = baseApi + ApiControllerUrl + "/GetAll";
            // DownloadString throws WebException on a non-success status. It is not caught, so
            // remote failures surface as errors from this action.
            var responseFromServer = request.DownloadString(url);
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The remote JSON is deserialized into entities and re-serialized by this API's JSON
            // formatter.
            var entity = serializer.Deserialize<List<Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo>>(responseFromServer);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }        
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // HTTP GET
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            // Same pattern as GetAllTunnel, but for a single entity selected by id in the query
            // string.
            var responseFromServer = client.DownloadString(url);
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var entity = serializer.Deserialize<Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo>(responseFromServer);

            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the body as UTF-8, matching the encoding used in the
            // reply below.
            client.Encoding = System.Text.Encoding.UTF8;
            // HTTP GET
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var responseFromServer = client.DownloadString(url);
            // The remote body is passed through as raw text/plain without deserializing, unlike
            // the other Tunnel actions.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(responseFromServer, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo emp, string user, string password)
        {
            var request = new System.Net.WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced, so it survives alongside the authentication headers.
            request.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var jsondata = serializer.Serialize(emp);
            // The remote reply is kept as a string and then wrapped again by the JSON formatter,
            // so the client gets a JSON string containing the remote JSON.
            var responseFromServer = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsondata);

            return Request.CreateResponse(HttpStatusCode.OK, responseFromServer, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Estado_de_Animo.Estado_de_Animo emp, string user, string password)
        {
            var request = new System.Net.WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var jsondata = serializer.Serialize(emp);
            // Id is taken from emp.Clave, so the remote Put's check that the id equals Clave holds
            // by construction.
            var responseFromServer = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", jsondata);
            return Request.CreateResponse(HttpStatusCode.OK, responseFromServer, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var request = new System.Net.WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            var responseFromServer = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, responseFromServer, Configuration.Formatters.JsonFormatter);
        }
#endregion
    }
}
