/*
 * Exposes CRUD and paging endpoints for Sexo records over ASP.NET Web API, delegating data access
 * to ISexoService. Each write (insert, update, delete, ID generation) records a
 * Spartan_Bitacora_SQL entry through serviceBitacora on success, on ServiceException and on failed
 * validation, so every write outcome leaves one log row. The "Tunnel" actions take a user and
 * password, obtain authentication headers from TokenManager, and call this same controller's
 * routes over HTTP at baseApi plus ApiControllerUrl. They therefore depend on the constructor
 * having set both values first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Web.Http;
using System.Net.Http;
using Zalrimex.Services.Sexo;
using Zalrimex.Core.Classes.Sexo;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Each action builds its response with Request.CreateResponse. Most actions pass the JSON
    /// formatter explicitly, so those bodies are JSON whatever the client's Accept header asks for.
    /// </summary>
    public class SexoController : BaseApiController
    {
        private ISexoService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL read from the DBBaseURL app setting; the Tunnel actions prepend it to
        /// ApiControllerUrl to reach this controller's own routes.
        /// </summary>
        public String baseApi;

        /// <summary>
        /// Static, so it is shared by all instances; every constructor call resets it to the same
        /// route prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// If the DBBaseURL setting is absent, the ToString call on the null lookup throws, so the
        /// controller cannot be constructed.
        /// </summary>
        public SexoController(ISexoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Sexo";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Returns one page of rows plus the total count, so a client can compute the number of
        /// pages.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            //PAGINATION HANDLER
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Counts with the same where filter but without paging, so RowCount is the total of
            // matching rows, not the size of this page.
            result.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserts a new record and returns the service's result as a string, which the log entry
        /// also parses as the new record's key.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Sexo varSexo)
        {
            if (ModelState.IsValid)
            {
                // Placeholder only; it is overwritten before any response is sent, because failure
                // paths return their own bodies.
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varSexo));

                    // The success entry uses the inserted key as the record id and stores the
                    // submitted object serialized as JSON.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), true, null);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    // The insert failed, so there is no key; 0 is logged as the record id together
                    // with the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSexo",
                        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), false, ex.Message);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }

            else
            {
                // Flattens all model-binding errors into one list. An entry with an empty
                // ErrorMessage falls back to its exception's message; for example, a
                // type-conversion failure often has only an exception.
                var errors = ModelState.SelectMany(m => m.Value.Errors
                                .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), false, String.Join(",", errors.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }


        }

        /// <summary>
        /// Updates an existing record; the route id must equal the body's Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Sexo varSexo)
        {
            // When the model is valid but id and Clave differ, control falls to the else branch
            // with no model errors. The response is then 400 with an empty list, and the log text
            // is an empty string.
            if (ModelState.IsValid && id == varSexo.Clave)
            {
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSexo));

                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), true, null);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSexo",
                        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), false, ex.Message);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Same error flattening as in Post; the log entry here keeps the route id instead
                // of 0.
                var errors = ModelState.SelectMany(m => m.Value.Errors
                                .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), false, String.Join(",", errors.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }


        }

        /// <summary>
        /// Deletes by key; no body is read, so only the id is serialized into the log entry.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                // The success and failure entries both log the requested id, since the key is
                // known before the delete runs.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSexo",
                new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Updates the general-data section using the key carried in the body. It skips the
        /// ModelState check that Put performs.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Sexo varSexo_Datos_Generales)
        {
            var result = "-1";
            try
            {
                // Logged under the same procedure name as Put, so log entries from the two actions
                // are told apart only by their payloads.
                result = Convert.ToString(service.Update_Datos_Generales(varSexo_Datos_Generales));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varSexo_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo_Datos_Generales), true, null);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varSexo_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdSexo",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

        }


        /// <summary>
        /// Fetches one record through the paged query, filtered to its key, and returns only the
        /// general-data fields.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Asks for a page of one row. If no row matches the key, First throws
            // InvalidOperationException, so the request fails rather than returning an empty
            // object.
            Sexo temporal = service.ListaSelAll(1, 1, "Sexo.Clave='" + id.ToString() + "'", "").Sexos.First();

            // Copies only Clave and Descripcion into a fresh object, so any other fields reach the
            // client with their default values.
            Sexo varSexo_Datos_Generales = new Sexo();
            varSexo_Datos_Generales.Clave = temporal.Clave;
            varSexo_Datos_Generales.Descripcion = temporal.Descripcion;


            return Request.CreateResponse(HttpStatusCode.OK, varSexo_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Creates a new record from an empty Sexo so that the caller receives a freshly assigned
        /// key as a string.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage SexoGenerateID()
        {
            var varSexo = new Sexo();
            string result = "-1";
            try
            {
                // This GET writes to the data store: each call inserts one more default row.
                result = Convert.ToString(service.Insert(varSexo));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_SexoGenerateID",
                            new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), true, null);

                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_SexoGenerateID",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSexo), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region VersionCompleta


        /// <summary>
        /// Reads all records through this API's own GetAll route using the supplied credentials,
        /// then re-serializes the list.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            var client = new WebClient();
            // Replaces the whole header collection, so any header set before this line would be
            // lost.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // Deserializes into typed objects, so the fields returned are only those that Sexo
            // declares.
            var model = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Sexo>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            
            var model = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Sexo>(result);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards a paging request to ListaSelAll and passes the downstream body back untouched.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and are omitted entirely when empty. For example,
            // startRowIndex 1, maximumRows 10, an empty Where and Order "Clave" give
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave".
            var webPageUrl = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            var result = client.DownloadString(webPageUrl);
            // The body is returned as plain text without being parsed; the UTF-8 setting on the
            // client and on this content keeps non-ASCII characters intact end to end.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Sends the record as JSON to this API's Post route and wraps the downstream response
        /// string in a JSON response.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Sexo emp, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // UploadString throws WebException on a non-success status from the downstream call,
            // so that call's 400 or 500 surfaces here as an exception, not as an OK response.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Sexo emp, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The Id query value is taken from emp.Clave, which always satisfies Put's check that
            // the route id equals the body's key.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id,String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            
            // DELETE is sent with an empty body; the key travels only in the query string.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 43966;
    }
}
