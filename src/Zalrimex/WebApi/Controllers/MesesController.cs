/*
 * Exposes Meses records over HTTP. Each authorized action passes its work to the injected
 * IMesesService and returns JSON. Each write action (insert, update, delete, key generation) also
 * writes an audit record through the Bitacora service, built by BitacoraHelper from the request,
 * the stored procedure name and the serialized input. Invalid models are logged with their joined
 * validation messages and answered with 400. The Tunnel actions have no Authorize attribute: they
 * take a user and password, turn them into headers through TokenManager, and call this same
 * controller over HTTP at the configured base URL plus ApiControllerUrl, passing the reply back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Net.Mail;

using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Meses;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;
using Helpers = oAuth.WebApi.Helpers;
using Zalrimex.Services.Meses;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    public class MesesController : BaseApiController
    {
        /// <summary>
        /// Data access for Meses; every read and write action goes through it.
        /// </summary>
        private IMesesService service;
        /// <summary>
        /// Receives one audit record per write attempt, whether it succeeded or not.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Object identifier stamped on every audit record this controller writes.
        /// </summary>
        private static int object_id = 44743;
        /// <summary>
        /// Root URL that the Tunnel actions call; read from configuration when the controller is
        /// constructed.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances; each constructor call sets it again to the
        /// same value, and the Tunnel actions append it to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public MesesController(IMesesService service
            , ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;

            // AppSettings returns null for a missing key, so ToString throws and the controller
            // cannot be built without DBBaseURL. No separator is inserted when paths are appended,
            // so the setting needs its trailing slash before api/Meses is added.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Meses";
        }
        
        /// <summary>
        /// Returns whatever GetByKey yields for the key as JSON with status 200; there is no
        /// not-found branch here, so the service result is passed through unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
            {
                var item = service.GetByKey(id);
                return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            
            
        }
        
        /// <summary>
        /// Returns every Meses from SelAll as a JSON list.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
            {
                IList<Meses> item = service.SelAll();
                return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            }

        
        /// <summary>
        /// Paged listing; where and order default to empty strings and are forwarded unchanged to
        /// the service.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            MesesPagingModel item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
                // The count comes from a second call with the same filter, so RowCount covers all
                // matching rows, not just the page returned.
                item.RowCount = service.ListaSelAllCount(where);
                
                return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            
        }
        
        /// <summary>
        /// Same shape as GetAll but read through SelAllComplete.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
            {
                IList<Meses> item = service.SelAllComplete();
                return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            
        }
        
        /// <summary>
        /// Filtered and sorted list; both strings are forwarded to SelAll by named argument.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
            {
                IList<Meses> item = service.SelAll(Where: where,Order: order);
                return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
            
            
        }
        
        /// <summary>
        /// Creates a record. On success the body is the new key as a string. A ServiceException
        /// yields 500 with its message, and an invalid model yields 400 with the validation
        /// messages. Each of the three paths writes one audit record before responding.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Meses varMeses)
            {
                if (ModelState.IsValid)
                {
                    string result = "-1";
                    try
                    {
                        // The key from Insert becomes a string so it can be returned, then is
                        // parsed back to int for the audit record. Only ServiceException is
                        // caught, so any other exception here or in the audit insert leaves the
                        // action.
                        result = System.Convert.ToString(service.Insert(varMeses));

                        var bitacoraData =
                            BitacoraHelper.GetBitacora(  Request, object_id, Convert.ToInt32(result), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                true);
                        serviceBitacora.Insert(bitacoraData);

                    }
                    catch (ServiceException ex)
                    {
                        // No key exists after a failed insert, so 0 is logged as the record key.
                        var bitacoraData =
                            BitacoraHelper.GetBitacora(  Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                true);
                        serviceBitacora.Insert(bitacoraData);
                        return Request.CreateResponse(HttpStatusCode.InternalServerError,
                                                      ex.Message);
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, result,
                        Configuration.Formatters.JsonFormatter);
                }

                // Flattens every error of every ModelState entry. When an error's message is
                // empty, its exception text is used instead; this covers binding errors that carry
                // only an exception.
                List<string> erroresModelo = (from m in ModelState
                                              from err in m.Value.Errors
                                              select (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList();

                // Logged with the success flag false and the messages joined by commas, e.g.
                // "a,b".
                var bitacoraDataNoValid =
                                BitacoraHelper.GetBitacora( Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                Convert.ToBoolean(false), string.Join(",", erroresModelo.ToArray()));
                serviceBitacora.Insert(bitacoraDataNoValid);
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                                              erroresModelo);
            }

        /// <summary>
        /// Updates the record whose key is in the route; the body must carry the same Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Meses varMeses)
            {
                // A key mismatch takes the 400 path even when the model is valid. For id 3 and
                // Clave 5, ModelState holds no errors, so the response is 400 with an empty list
                // and the audit record has an empty error text.
                if (ModelState.IsValid && id == varMeses.Clave)
                {
                    string result = "-1";
                    try
                    {
                        // Update's return value is sent back as a string.
                        result = System.Convert.ToString(service.Update(varMeses));

                        var bitacoraData =
                            BitacoraHelper.GetBitacora( Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                true);
                        serviceBitacora.Insert(bitacoraData);
                        
                    }
                    catch (ServiceException ex)
                    {
                        // Unlike the success record, this one is flagged false and carries the
                        // exception message.
                        var bitacoraData =
                                            BitacoraHelper.GetBitacora( Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                false, ex.Message);
                        serviceBitacora.Insert(bitacoraData);
                        return Request.CreateResponse(HttpStatusCode.InternalServerError,
                                                      ex.Message);
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, result,
                                                  Configuration.Formatters.JsonFormatter);
                }

                List<string> erroresModelo = (from m in ModelState
                                              from err in m.Value.Errors
                                              select (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList();

                var bitacoraDataNoValid =
                                BitacoraHelper.GetBitacora( Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMeses", new JavaScriptSerializer().Serialize(varMeses),
                                                Convert.ToBoolean(false), string.Join(",", erroresModelo.ToArray()));
                serviceBitacora.Insert(bitacoraDataNoValid);
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                                              erroresModelo);
            }

        /// <summary>
        /// Deletes by key with the same 200/500 split as the other writes; there is no model to
        /// validate, so there is no 400 path.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
                string result = "-1";
                try
                {
                    result = System.Convert.ToString(service.Delete(id));

                    // The audit payload is the serialized id, e.g. "12" for id 12.
                    var bitacoraData =
                        BitacoraHelper.GetBitacora( Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMeses", new JavaScriptSerializer().Serialize(id),
                                            true);
                    serviceBitacora.Insert(bitacoraData);

                }
                catch (ServiceException ex)
                {
                    var bitacoraData =
                                        BitacoraHelper.GetBitacora( Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelMeses", new JavaScriptSerializer().Serialize(id),
                                            false, ex.Message);
                    serviceBitacora.Insert(bitacoraData);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,
                                                  ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result,
                                              Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates through Update_Datos_Generales without any ModelState check. The key for the
        /// audit record comes from the body's Clave, since there is no route key.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Meses varMeses_Datos_Generales)
            {
                string result = "-1";
                try
                {
                    result = System.Convert.ToString(service.Update_Datos_Generales(varMeses_Datos_Generales));

                    var bitacoraData =
                        BitacoraHelper.GetBitacora( Request, object_id, varMeses_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMeses", new JavaScriptSerializer().Serialize(varMeses_Datos_Generales),
                                            true);
                    serviceBitacora.Insert(bitacoraData);
                    
                }
                catch (ServiceException ex)
                {
                    var bitacoraData =
                                        BitacoraHelper.GetBitacora( Request, object_id, varMeses_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdMeses", new JavaScriptSerializer().Serialize(varMeses_Datos_Generales),
                                            false, ex.Message);
                    serviceBitacora.Insert(bitacoraData);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,
                                                  ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result,
                                              Configuration.Formatters.JsonFormatter);
            }

        /// <summary>
        /// Returns a Meses holding only Clave, Nombre and Cantidad_de_dias of the matching row; its
        /// other properties keep their defaults.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
                // For id 7 the filter text is Meses.Clave='7', read as a one-row page. If no row
                // matches, First throws InvalidOperationException, which is not caught here.
                IList<Meses> item = service.ListaSelAll(1, 1, string.Concat("Meses.Clave='", id.ToString(), "'"), "").Mesess;
                Meses item_datos_generales = new Meses();
                item_datos_generales.Clave = item.First().Clave;
                item_datos_generales.Nombre = item.First().Nombre;
                item_datos_generales.Cantidad_de_dias = item.First().Cantidad_de_dias;

                return Request.CreateResponse(HttpStatusCode.OK, item_datos_generales,
                                              Configuration.Formatters.JsonFormatter);
            }

        
        /// <summary>
        /// Inserts a default Meses so that a new key exists before any data is filled in. The key
        /// is returned as a string and logged under sp_MesesGenerateID, with 0 as the key on
        /// failure.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MesesGenerateID()
            {
                Meses varMeses = new Meses();
                string result = "-1";
                try
                {
                    result = System.Convert.ToString(service.Insert(varMeses));

                    var bitacoraData =
                        BitacoraHelper.GetBitacora(  Request, object_id, Convert.ToInt32(result), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MesesGenerateID", new JavaScriptSerializer().Serialize(varMeses),
                                            true);
                    serviceBitacora.Insert(bitacoraData);
                    
                }
                catch (ServiceException ex)
                {
                    var bitacoraData =
                        BitacoraHelper.GetBitacora(  Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_MesesGenerateID", new JavaScriptSerializer().Serialize(varMeses),
                                            true);
                    serviceBitacora.Insert(bitacoraData);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError,
                                                  ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result,
                                              Configuration.Formatters.JsonFormatter);
            }

        
        /// <summary>
        /// Para el uso de los sitios externos
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Fetches GetAll from the configured API using credentials turned into headers by
            // TokenManager, deserializes the list and serializes it again as JSON. An error status
            // from the inner call surfaces as a WebException, which is not caught.
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string BlogContent = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var entidad = new JavaScriptSerializer().Deserialize<List<Meses>>(BlogContent);

            return Request.CreateResponse(HttpStatusCode.OK, entidad, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id goes in the query string, e.g. Get?id=5 appended after the base URL and
            // api/Meses.
            string json = wc.DownloadString(string.Concat(baseApi, ApiControllerUrl, "/Get?id=", id.ToString()));
            var entidad = new JavaScriptSerializer().Deserialize<Meses>(json);

            return Request.CreateResponse(HttpStatusCode.OK, entidad, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are escaped and left out when null or empty; Where "Clave=1" becomes
            // "&Where=Clave%3D1".
            var Url = (baseApi + ApiControllerUrl + "/ListaSelAll" +
                      "?startRowIndex=" + startRowIndex +
                      "&maximumRows=" + maximumRows +
                      (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                      (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // UTF-8 is set so that non-ASCII text in the reply is decoded correctly.
            WebClient wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            string BlogContent = wc.DownloadString(Url);
            // The body is passed back unparsed as text/plain, unlike the other Tunnel actions,
            // which return JSON.
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(BlogContent, System.Text.Encoding.UTF8, "text/plain") };

            return response;
        }
        /// <summary>
        /// Serializes the body and posts it to the Post action; the inner response text is wrapped
        /// as a JSON string with status 200.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Meses emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            Uri url = new Uri(string.Concat(baseApi, ApiControllerUrl, "/Post"));
            // UploadString throws WebException when the inner call answers 400 or 500, so those
            // statuses are not passed on to the caller.
            string result = wc.UploadString(url, "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Meses emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            // The route key is taken from emp.Clave, so the inner Put receives matching keys in
            // the route and the body.
            Uri url = new Uri(string.Concat(baseApi, ApiControllerUrl, "/Put?Id=", emp.Clave.ToString()));
            string result = wc.UploadString(url, "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Sends DELETE with an empty body to the Delete action and wraps its response text as
        /// JSON.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            Uri url = new Uri(string.Concat(baseApi, ApiControllerUrl, "/Delete?id=", id.ToString()));
            string result = wc.UploadString(url, "DELETE", string.Empty);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
