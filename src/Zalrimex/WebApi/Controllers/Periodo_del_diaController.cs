/*
 * Exposes Periodo_del_dia records over authorized Web API actions, each of which calls
 * IPeriodo_del_diaService and returns the result as JSON. Every write action (insert, update,
 * delete, ID generation) then builds a record through BitacoraHelper.GetBitacora and stores it
 * through ISpartan_Bitacora_SQLService, on both the success and the ServiceException path. The
 * tunnel actions take a user and password, get headers from TokenManager and call this same API
 * again over HTTP at baseApi plus ApiControllerUrl. The constructor must run before any tunnel
 * action, because it fills both parts of that URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Periodo_del_dia;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Periodo_del_dia;
using oAuth.WebAPI.Consumer;
using System.Configuration;
using System.Net.Http.Formatting;
using oAuth.WebApi.Helpers;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Only ServiceException is caught in these actions; any other exception from the service, the
    /// BitacoraHelper calls or WebClient propagates to the Web API pipeline.
    /// </summary>
    public class Periodo_del_diaController : BaseApiController
    {
        /// <summary>
        /// Passed unchanged as the second argument of every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44329;
        private IPeriodo_del_diaService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from the DBBaseURL app setting. It is concatenated directly with ApiControllerUrl,
        /// so it must end with a slash for the tunnel URLs to be well formed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every controller instance shares it. It is reassigned to the same value in
        /// each constructor call and used only to build tunnel URLs.
        /// </summary>
        public static string ApiControllerUrl{get;set;}

        public Periodo_del_diaController(IPeriodo_del_diaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, the indexer yields null and ToString throws
            // NullReferenceException, so the controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Periodo_del_dia";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            var Periodo_del_diaEntity = this.service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Periodo_del_diaEntity, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Periodo_del_dia> Periodo_del_dias = this.service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, Periodo_del_dias, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The paging call and the count call are separate service calls with the same where
        /// filter. RowCount therefore describes the whole filtered set, not just the returned page.
        /// </summary>
        [Authorize,HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where="", string order="")
        {
            Periodo_del_diaPagingModel Periodo_del_dias = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites whatever RowCount the paging call set, so the count query is
            // authoritative.
            Periodo_del_dias.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Periodo_del_dias, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Periodo_del_dia> publicacioness = this.service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, publicacioness, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Periodo_del_dia> Periodo_del_dias = this.service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Periodo_del_dias, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Periodo_del_dia varPeriodo_del_dia)
        {
            if (this.ModelState.IsValid)
            {
                string operation_result="-1";
                try
                {
                    // The service's insert result is kept as a string for the response body. It is
                    // then converted back with Convert.ToInt32 to key the record, so it must be
                    // numeric text or a FormatException escapes the catch.
                    operation_result = Convert.ToString(this.service.Insert(varPeriodo_del_dia));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(operation_result), BitacoraHelper.TypeSql.INSERT, "sp_InsPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),true,null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException serviceException)
                {
                    // No key exists when the insert fails, so 0 is passed in its place.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,0, BitacoraHelper.TypeSql.INSERT, "sp_InsPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),true,null);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, operation_result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects one message per model error, using the exception text when ErrorMessage
                // is empty, and joins them with commas for the record.
                List<string> errors = (from m in this.ModelState
                                       from err in m.Value.Errors
                                       select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))
                          .ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,0, BitacoraHelper.TypeSql.INSERT, "sp_InsPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),false,String.Join(",",errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Periodo_del_dia varPeriodo_del_dia)
        {
            // The route id must equal the body's Clave. When only the ids differ, ModelState has
            // no errors, so the 400 response carries an empty list.
            if (this.ModelState.IsValid && id == varPeriodo_del_dia.Clave)
            {
                string operation_result="-1";
                try
                {
                    // The route id, not the service result, keys the record on every path of this
                    // action.
                    operation_result =Convert.ToString(this.service.Update(varPeriodo_del_dia));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),true,null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException serviceException)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),false,serviceException.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, operation_result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = (from m in this.ModelState
                                       from err in m.Value.Errors
                                       select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message))
                             .ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia),false,String.Join(",",errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Stays "-1" only if Delete throws, and in that case the action returns 500 before
            // reaching the OK response.
            string operation_result="-1";
            try
            {
                operation_result =Convert.ToString(this.service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.DELETE, "sp_DelPeriodo_del_dia", new JavaScriptSerializer().Serialize(id),true,null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException serviceException)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.DELETE, "sp_DelPeriodo_del_dia", new JavaScriptSerializer().Serialize(id),false,serviceException.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, operation_result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action has no ModelState check and no route id; the record key comes
        /// from the body's Clave.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Periodo_del_dia varPeriodo_del_dia_Datos_Generales)
        {        
                string operation_result="-1";
                try
                {
                    // Delegates to Update_Datos_Generales, while the record still names
                    // sp_UpdPeriodo_del_dia.
                    operation_result =Convert.ToString(this.service.Update_Datos_Generales(varPeriodo_del_dia_Datos_Generales));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,varPeriodo_del_dia_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia_Datos_Generales),true,null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException serviceException)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id,varPeriodo_del_dia_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPeriodo_del_dia", new JavaScriptSerializer().Serialize(varPeriodo_del_dia_Datos_Generales),false,serviceException.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, operation_result, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Builds a where clause from the integer id, for example id 7 gives
            // Periodo_del_dia.Clave='7', and passes 1 and 1 as start index and maximum rows. First
            // throws InvalidOperationException when no row matches.
            var Periodo_del_diaEntity = this.service.ListaSelAll(1, 1,"Periodo_del_dia.Clave='"+id.ToString()+"'","").Periodo_del_dias.First();
            // Copies only Clave and Descripcion into a fresh object, so the response omits every
            // other field the service returned.
            Periodo_del_dia _Periodo_del_dia=new Periodo_del_dia();
            _Periodo_del_dia.Clave=Periodo_del_diaEntity.Clave;
            _Periodo_del_dia.Descripcion=Periodo_del_diaEntity.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, _Periodo_del_dia, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage Periodo_del_diaGenerateID()
        {

            // Inserts an otherwise empty entity so that the service assigns a new key. That key
            // comes back as the response body, and the client can then fill in the rest of the
            // record.
            Periodo_del_dia Periodo_del_dia = new Periodo_del_dia();
            string operation_result="-1";
            try
            {
                operation_result = Convert.ToString(this.service.Insert(Periodo_del_dia));
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id, Convert.ToInt32(operation_result), BitacoraHelper.TypeSql.INSERT, "sp_Periodo_del_diaGenerateID", new JavaScriptSerializer().Serialize(Periodo_del_dia),true,null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException serviceException)
            {
                // As in Post, the failure record uses key 0 because no key was generated.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id,0, BitacoraHelper.TypeSql.INSERT, "sp_Periodo_del_diaGenerateID", new JavaScriptSerializer().Serialize(Periodo_del_dia),true,null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, operation_result, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnels Consumo
        /// <summary>
        /// The tunnel actions carry no Authorize attribute. Instead, each one turns the caller's
        /// user and password into request headers through TokenManager and forwards the call to the
        /// matching authorized action.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Builds baseApi + "api/Periodo_del_dia/GetAll". WebClient throws WebException if the
            // call returns an error status, and nothing here catches it.
            string getResult = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // Deserializes into concrete objects before re-serializing, so the response is
            // reshaped by the Periodo_del_dia type.
            List<Periodo_del_dia> emp = new JavaScriptSerializer().Deserialize<List<Periodo_del_dia>>(getResult);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as the query string of the Get action, for example /Get?id=5.
            string getResult = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Periodo_del_dia emp = new JavaScriptSerializer().Deserialize<Periodo_del_dia>(getResult);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII text in the downstream response decodes correctly.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped and appended only when non-empty. For example, Where
            // "Clave=3" becomes &Where=Clave%3D3, while empty values send just the paging
            // arguments.
            string getResult = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // Passes the downstream JSON through as text/plain without deserializing it, unlike
            // the other tunnels.
            response.Content = new StringContent(getResult, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Periodo_del_dia emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the downstream Post bind the serialized body to a
            // Periodo_del_dia.
            wc.Headers["Content-Type"] = "application/json";
            var serialize_obj = new JavaScriptSerializer().Serialize(emp);
            // The result is the downstream response body as a raw string. It is sent back wrapped
            // as a JSON string value rather than parsed.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serialize_obj);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Periodo_del_dia emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var serialize_obj = new JavaScriptSerializer().Serialize(emp);
            // The Id query value comes from emp.Clave, so the downstream Put's id check compares
            // the entity with itself.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serialize_obj);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body. UploadString is used because DownloadString cannot
            // set the HTTP method.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
