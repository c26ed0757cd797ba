/*
 * Exposes Estado_Civil records over HTTP by passing reads and writes to an injected
 * IEstado_CivilService and returning the results through the JSON formatter. After a write ends in
 * success, invalid model state or a ServiceException, the same request also builds a record with
 * BitacoraHelper.GetBitacora and stores it through the Spartan_Bitacora_SQL service, marked true
 * or false, with the error text on failure. The Tunnel methods carry no Authorize attribute; they
 * get headers from TokenManager for a user and password and call this same controller over HTTP.
 * They build their addresses from baseApi and the static ApiControllerUrl, so they depend on the
 * constructor having run.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Estado_Civil;
using Zalrimex.Services.Estado_Civil;
using System; using System.IO; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Net; using System.Net.Http; using System.Configuration; using System.Text; using System.Web; using System.Web.Http; using System.Web.Http.Description; using HttpResponse = System.Net.Http.HttpResponseMessage;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers{ 

    public class Estado_CivilController : BaseApiController
    {                 
        /// <summary>
        /// Passed unchanged as the second argument of every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44331;
        private IEstado_CivilService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        #region CRUD
        /// <summary>
        /// If DBBaseURL is missing from the application settings, the indexer returns null and
        /// ToString throws, so the controller cannot be constructed.
        /// </summary>
        public Estado_CivilController(IEstado_CivilService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so every construction overwrites it with the same value. The Tunnel methods
            // join baseApi and this value with no separator, so the configured base must end in
            // one.
            ApiControllerUrl = "api/Estado_Civil";
        }

        [System.Web.Http.Authorize]
        public HttpResponse Get(int id)
        {
            // The response is always 200 with whatever the service returns; this method produces
            // no not-found status.
            var item = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponse GetAll()
        {
            var item = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponse ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // where and order are passed to the service as given; empty strings are the defaults
            // when the query omits them.
            var item = service.ListaSelAll(startRowIndex, maximumRows, where,  order);
            // The count uses the same filter but no paging, so RowCount is the total number of
            // matching rows rather than the size of this page.
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponse GetAllComplete()
        {
            var item = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponse GetAll(String where, String order)
        {
            var item = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponse Post(Estado_Civil varEstado_Civil)
        {
            if (!ModelState.IsValid)
            {
                // Each model-state error contributes its ErrorMessage. When that is empty, the
                // error's Exception message is used instead, which is the case for binding
                // failures.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                // A failed validation is recorded with key 0, since no row was created.
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
            // The "-1" never reaches the response: a ServiceException returns early, and any other
            // exception propagates.
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varEstado_Civil));
                // The key returned by Insert is converted back to int for the record. By this
                // point the insert has already run.
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), true);
                serviceBitacora.Insert(bitacoraModel);
            }
            catch (ServiceException e)
            {
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), false, e.Message);
                serviceBitacora.Insert(bitacoraModel);
                // The client receives 500 with the service's message as the body.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            // result is a string, so the JSON formatter sends it quoted; a new key of 15 arrives
            // as "15" with quotes.
            return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponse Put(int id, Estado_Civil varEstado_Civil)
        {
            // Also rejects a route id that differs from the body's Clave, such as id 5 with Clave
            // 7. If the model itself is valid, the errors list is empty, the client gets an empty
            // array, and String.Join stores an empty message.
            if (!ModelState.IsValid || id != varEstado_Civil.Clave)
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

            var result = "-1";
            try
            {
                // The route id has been checked equal to Clave, so the id logged below is the key
                // that was updated.
                result = Convert.ToString(service.Update(varEstado_Civil));
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), true);
                serviceBitacora.Insert(bitacoraModel);
            }
            catch (ServiceException e)
            {                
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil), false, e.Message);
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }         

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponse Delete(int id)
        {
            // The only parameter is an int, so model state fails only when binding id fails.
            if (!ModelState.IsValid)
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                // The id itself, serialized, is stored as the payload, because there is no body
                // object.
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

            var result = "-1";
            try
            {
                // Whatever Delete returns is passed back as a string, the same way Insert and
                // Update results are.
                result = Convert.ToString(service.Delete(id));
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacoraModel);
            }
            catch (ServiceException e)
            {                
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }         

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponse Put_Datos_Generales(Estado_Civil varEstado_Civil_Datos_Generales)
        {                     

            // No model-state or id check here; the key comes only from the body's Clave.
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varEstado_Civil_Datos_Generales));
                // Recorded under the same procedure name as Put, so the two updates cannot be told
                // apart by that field.
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, varEstado_Civil_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil_Datos_Generales), true);
                serviceBitacora.Insert(bitacoraModel);
            }
            catch (ServiceException e)
            {                
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, varEstado_Civil_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstado_Civil", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varEstado_Civil_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }   

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponse Get_Datos_Generales(int id)
        {
            // For id 5 the filter becomes Estado_Civil.Clave='5', and the page requested is (1,
            // 1). First throws InvalidOperationException when no row matches, so a missing id
            // becomes an unhandled error rather than an empty response.
            var original = service.ListaSelAll(1, 1, "Estado_Civil.Clave='" + id.ToString() + "'", "").Estado_Civils.First();
            // Only Clave and Descripcion are copied; any other property of the returned object
            // keeps its default value.
            var tmp = new Estado_Civil() { Clave = original.Clave, Descripcion = original.Descripcion };

            return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponse Estado_CivilGenerateID()
        {
            // An Estado_Civil with every property at its default is inserted, so each call creates
            // a new row; the service's return value is sent back as the generated key.
            var obj = new Estado_Civil();

            var result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(obj));
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Estado_CivilGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(obj), true);
                serviceBitacora.Insert(bitacoraModel);
            }
            catch (ServiceException e)
            {
                // On failure the record uses key 0, since no key was obtained.
                var bitacoraModel = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estado_CivilGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(obj), false, e.Message);
                serviceBitacora.Insert(bitacoraModel);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Tunel        

        [System.Web.Http.HttpGet]
        public HttpResponse GetAllTunnel(string user, string password)
        {
            // The header collection from TokenManager replaces the client's own. A non-success
            // reply from the remote call surfaces as a WebException from DownloadString, which is
            // not caught here.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); 
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The remote JSON is parsed with JavaScriptSerializer into typed objects, then written
            // out again through Web API's JSON formatter.
            var emps = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Estado_Civil.Estado_Civil>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponse GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // id is appended as the query value that the remote Get action binds.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Estado_Civil.Estado_Civil emp = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Estado_Civil.Estado_Civil>(result);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponse ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // The encoding is set to UTF-8 so that DownloadString decodes the body as UTF-8.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are appended only when non-empty and are escaped with
                // EscapeDataString, so a filter containing a space such as "a b" is sent as a%20b.
                var result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));                
                // Unlike the other Tunnel reads, the remote body is passed through as text/plain
                // without being parsed.
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
            }
        }

        [System.Web.Http.HttpPost]
        public HttpResponse PostTunnel(Zalrimex.Core.Classes.Estado_Civil.Estado_Civil emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header assignment on the previous line, which replaces the whole
            // collection; setting it first would lose it.
            client.Headers["Content-Type"] = "application/json";
            var serialisedObject = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            Uri uri = new Uri(baseApi + ApiControllerUrl +"/Post");
            // The remote Post returns a quoted JSON string. Wrapping that string again below
            // encodes it a second time, so a key of 15 reaches the caller with escaped quotes.
            string result = client.UploadString(uri, "POST", serialisedObject);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponse PutTunnel(Zalrimex.Core.Classes.Estado_Civil.Estado_Civil emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serialisedObject = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Using emp.Clave as the route id makes it equal to the body's Clave, which satisfies
            // the id check in Put.
            Uri uri = new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave);
            string result = client.UploadString(uri, "PUT", serialisedObject);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponse DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            Uri uri = new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id);
            // WebClient sends DELETE through UploadString with an empty body; the id travels only
            // in the query string.
            var result = client.UploadString(uri, "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }      
        #endregion

    }
}
