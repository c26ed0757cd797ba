/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Enfermedades records.
 * Persistence is delegated to the injected IEnfermedadesService. Each write endpoint also records
 * a Spartan_Bitacora_SQL entry through ISpartan_Bitacora_SQLService, both on success and when the
 * service throws ServiceException, and every entry is tagged with object_id. Read endpoints return
 * service objects through the JSON formatter, while write endpoints return the service result
 * converted to a string. The Tunnel methods have no [Authorize] attribute: they build an
 * authentication header from the supplied user and password and relay the call over HTTP to this
 * controller's own routes, using the baseApi and ApiControllerUrl values set in the constructor.
 */
using System.Web.UI;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Enfermedades;
using Zalrimex.Services.Enfermedades;
using System.Collections;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using System.Text;


namespace Zalrimex.WebApi.Controllers
{
    public class EnfermedadesController : BaseApiController
    {
        private IEnfermedadesService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call in this
        /// controller. Being static, it is shared by all instances.
        /// </summary>
        private static int object_id = 44291;


        /// <summary>
        /// Read from the DBBaseURL app setting and concatenated directly with ApiControllerUrl with
        /// no separator added, so the configured value must end with a slash for the tunnel URLs to
        /// form correctly.
        /// </summary>
        public string baseApi;
        
        /// <summary>
        /// Static and reassigned to the same constant each time a controller is constructed, so all
        /// instances see the same route prefix.
        /// </summary>
        public static String ApiControllerUrl { get; set; }

        public EnfermedadesController(IEnfermedadesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is missing, the indexer returns null and ToString throws, so
            // the controller cannot be constructed and no endpoint, authorized or not, can run.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Enfermedades";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, including null for an unknown id, is written with status
            // 200.
            Enfermedades varEnfermedades = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEnfermedades, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Enfermedades> lista = this.service.SelAll(false);

            return this.Request.CreateResponse(HttpStatusCode.OK, lista, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page of rows comes from ListaSelAll, and RowCount is then overwritten by a
            // separate count query using the same where filter. This gives clients the total
            // matching rows, not just the size of this page.
            EnfermedadesPagingModel vPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            vPagingModel.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, vPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Enfermedades> lista = this.service.SelAllComplete(false);

            return this.Request.CreateResponse(HttpStatusCode.OK, lista, this.Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Enfermedades> lista = this.service.SelAll(false, where, order);

            return this.Request.CreateResponse(HttpStatusCode.OK, lista, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Enfermedades varEnfermedades)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" until the service returns. It is only sent back on the success path,
                // because the failure path returns before reaching it.
                string Result = "-1";
                try
                {                    


                    Result = Convert.ToString(this.service.Insert(varEnfermedades));

           
           
                    // The key returned by Insert is parsed back to int for the log entry. A
                    // non-numeric result would throw FormatException, which the ServiceException
                    // handler does not catch.
                    Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Result), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), true, null);
                    serviceBitacora.Insert(vSpartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    // The failure entry uses 0 as the record key because no key was produced by
                    // the insert.
                    Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), true, null);
                    serviceBitacora.Insert(vSpartan_Bitacora_SQL);
                    // Responds 500 with the exception message as the body. The log entry above is
                    // written first, so a failing log insert would replace this response with its
                    // own exception.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Builds one message per model-state error, falling back to the exception's
                // message when ErrorMessage is empty. For example, two binding errors yield a
                // two-item list returned as the 400 body and joined as "a,b" in the log entry.
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorList);

            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Enfermedades varEnfermedades)
        {
            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // this falls to the 400 branch with an empty error list and an empty log message.
            if (ModelState.IsValid && id == varEnfermedades.Clave)
            {
                string Result = "-1";
                try
                {
                    // The service's update result is converted to text and returned on success.
                    Result = Convert.ToString(this.service.Update(varEnfermedades));

                    Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), true, null);
                    serviceBitacora.Insert(vSpartan_Bitacora_SQL);
                }
                catch (ServiceException e)
                {
                    // Unlike the insert failure path, this entry carries the false flag and the
                    // exception message.
                    Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), false, e.Message);
                    serviceBitacora.Insert(vSpartan_Bitacora_SQL);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model to validate, so only the try/catch decides the outcome.
            string Result = "-1";
            try
            {
                Result = Convert.ToString(this.service.Delete(id));

                // Only the id is serialized as the logged payload, because no entity is available
                // here.
                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(id), true, null);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(id), false, e.Message);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Enfermedades varEnfermedades_Datos_Generales)
        {
            string Result = "-1";
            try
            {
                Result = Convert.ToString(this.service.Update_Datos_Generales(varEnfermedades_Datos_Generales));

                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varEnfermedades_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades_Datos_Generales), true, null);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varEnfermedades_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEnfermedades", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Requests a one-row page filtered on Clave and takes the first row. If nothing
            // matches, First throws InvalidOperationException instead of returning 404.
            Enfermedades varEnfermedadesConsulta = this.service.ListaSelAll(1, 1, "Enfermedades.Clave='" + id.ToString() + "'", "").Enfermedadess.First();

            // Only Clave and Descripcion are copied into a fresh object, so every other property
            // in the response keeps its default value.
            Enfermedades varEnfermedades = new Enfermedades();
varEnfermedades.Clave = varEnfermedadesConsulta.Clave;
varEnfermedades.Descripcion = varEnfermedadesConsulta.Descripcion;
return this.Request.CreateResponse(HttpStatusCode.OK, varEnfermedades, this.Configuration.Formatters.JsonFormatter);

        }


        #region Generar ID

        [Authorize]
        [HttpGet]
        public HttpResponseMessage EnfermedadesGenerateID()
        {
            // An empty Enfermedades is inserted, and the key the service returns is sent back as
            // the response body.
            Enfermedades varEnfermedades= new Enfermedades();
            string Result = "-1";
            try
            {
                 Result = Convert.ToString(this.service.Insert(varEnfermedades));

                // Logged under the sp_EnfermedadesGenerateID name, although the service call is
                // the same Insert used by Post.
                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Result), BitacoraHelper.TypeSql.INSERT,
                    "sp_EnfermedadesGenerateID", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), true, null);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL vSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_EnfermedadesGenerateID", (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(varEnfermedades), true, null);
                serviceBitacora.Insert(vSpartan_Bitacora_SQL);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, Result, this.Configuration.Formatters.JsonFormatter);
        }   

        #endregion


        #region Túnel Provisional

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // TokenManager supplies the header collection for the given credentials.
            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it, so it propagates.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is deserialized into typed objects and then re-serialized by the
            // JSON formatter.
            var listaData = new JavaScriptSerializer().Deserialize<List<Enfermedades>>(json);

            return this.Request.CreateResponse(HttpStatusCode.OK, listaData, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id is appended as a query-string value to this controller's own Get route.
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" +id.ToString());

            var listaData = new JavaScriptSerializer().Deserialize<Enfermedades>(json);

            return this.Request.CreateResponse(HttpStatusCode.OK, listaData, this.Configuration.Formatters.JsonFormatter);
        }        

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are escaped and appended only when non-empty. For example,
            // startRowIndex 0, maximumRows 10 and an empty Where and Order produce
            // ".../ListaSelAll?startRowIndex=0&maximumRows=10".
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Unlike the other tunnels, the downloaded JSON is passed through unchanged as UTF-8
            // text/plain instead of being deserialized and re-serialized.
            var httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            httpResponseMessage.Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain");
            return httpResponseMessage;
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Enfermedades emp, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // Content-Type is set after the header collection has been assigned, so it is added to
            // the TokenManager headers rather than replaced by them.
            client.Headers["Content-Type"] = "application/json";
            string json = (new JavaScriptSerializer()).Serialize(emp);
        
            // The entity is serialized with JavaScriptSerializer and posted to the Post route.
            var postJson = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The relayed response is a raw string, which the JSON formatter serializes again, so
            // the caller receives it as a quoted JSON string.
            return this.Request.CreateResponse(HttpStatusCode.OK, postJson, this.Configuration.Formatters.JsonFormatter);
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Enfermedades emp, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            client.Headers["Content-Type"] = "application/json";

            string json = (new JavaScriptSerializer()).Serialize(emp);
          
            // The id in the URL is taken from emp.Clave, so it matches the body and passes Put's
            // equality check.
            var postJson = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);

            return this.Request.CreateResponse(HttpStatusCode.OK, postJson, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            client.Headers["Content-Type"] = "application/json";
            
            // DELETE is sent with an empty body, and the id travels only in the query string.
            var postJson = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return this.Request.CreateResponse(HttpStatusCode.OK, postJson, this.Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
