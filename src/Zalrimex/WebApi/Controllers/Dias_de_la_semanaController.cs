/*
 * Exposes one weekday-style record over authorized REST endpoints for reading, paged listing,
 * inserting, updating and deleting, and forwards the work to the injected service. Each write
 * writes an audit entry through the logging service, whether it succeeds, fails in the service or
 * fails model validation. The Tunnels region re-issues the same calls over HTTP against the base
 * URL from configuration plus the shared route prefix. It authenticates with a header built from
 * the caller's user and password, then relays the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Configuration;
using oAuth.WebApi.Helpers;
using System.Xml.Serialization;
using System.Net.Cache;
using System.Web.Script.Serialization;
using System.Data.Sql;
using System.Web.Configuration;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Dias_de_la_semana;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Dias_de_la_semanaController : BaseApiController
    {
        private Zalrimex.Services.Dias_de_la_semana.IDias_de_la_semanaService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier to every audit entry this controller writes.
        /// </summary>
        private static int object_id = 43962;
        public string baseApi;
        public Dias_de_la_semanaController(Zalrimex.Services.Dias_de_la_semana.IDias_de_la_semanaService service, 
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // Read on every construction; if the "DBBaseURL" key is absent, the ToString call
            // throws NullReferenceException and the controller cannot be created.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The route prefix is static, so every instance writes the same value into shared
            // state that the tunnel methods read when they build URLs.
            ApiControllerUrl = "api/Dias_de_la_semana";
        }

        public static string ApiControllerUrl { get; set; }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through to the service unchanged, as in the other read
            // methods here.
            var varDias_de_la_semana = service.GetByKey(id, false);
            return Request.CreateResponse(
              HttpStatusCode.OK,
              varDias_de_la_semana,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var emps = service.SelAll(false);
            return Request.CreateResponse(
              HttpStatusCode.OK,
              emps,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page is fetched first and then stamped with the total count for the same filter,
            // so a client can compute page numbers. The order filter is not used in the count,
            // because it cannot change the total.
            var emps = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            emps.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(
              HttpStatusCode.OK,
              emps,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var emps = service.SelAllComplete(false);
            return Request.CreateResponse(
              HttpStatusCode.OK,
              emps,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var emps = service.SelAll(false, where, order);
            return Request.CreateResponse(
              HttpStatusCode.OK,
              emps,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana varDias_de_la_semana)
        {
            // Invalid input never reaches the service, but it is still logged as a failed insert
            // in the else branch.
            if (ModelState.IsValid)
            {

                // The value stays "-1" only until Insert returns. When the service throws, the
                // method returns early, so "-1" is never sent on that path.
                var tmp = "-1";
                try
                {
                    // The service result becomes the response body and, converted back to an int,
                    // the record key in the audit entry.
                    tmp = Convert.ToString(service.Insert(varDias_de_la_semana));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(tmp), BitacoraHelper.TypeSql.INSERT, "sp_InsDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException err)
                {
                    // No key exists after a failed insert, so the audit entry uses 0.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), false, err.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Each validation error contributes its message, or the message of the exception
                // behind it when the text is empty. For example, two failed fields give a two-item
                // list: the list is returned as the 400 body, and the items are joined with commas
                // for the audit entry.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [System.Web.Http.Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana varDias_de_la_semana)
        {
            // The route id must equal the body's Clave. For example, PUT with id=3 and a body with
            // Clave=4 goes to the else branch, even when the model is valid. It then returns 400
            // with an empty error list and logs a failed update with an empty message.
            if (ModelState.IsValid && id == varDias_de_la_semana.Clave)
            {
                var tmp = "-1";
                try
                {
                    tmp = Convert.ToString(service.Update(varDias_de_la_semana));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException err)
                {
                    // Unlike a failed insert, the audit entry keeps the route id, because the key
                    // is known before the call.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), false, err.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message); ;
                }
                return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDias_de_la_semana), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [System.Web.Http.Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var tmp = "-1";
            try
            {
                tmp = Convert.ToString(service.Delete(id));
                // Only the id is serialized for the log, as a JSON number, since no body is
                // received.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDias_de_la_semana", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message); ;
            }
            return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana varDias_de_la_semana_Datos_Generales)
        {
            // Unlike Put, this method skips model-state validation and takes the key only from the
            // body's Clave, with no route id to compare.
            var tmp = "-1";

            try
            {
                tmp = Convert.ToString(service.Update_Datos_Generales(varDias_de_la_semana_Datos_Generales));
                // The log names the same procedure as a full update, so the audit trail does not
                // tell the two update paths apart.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDias_de_la_semana_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDias_de_la_semana", new JavaScriptSerializer().Serialize(varDias_de_la_semana_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDias_de_la_semana_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDias_de_la_semana", new JavaScriptSerializer().Serialize(varDias_de_la_semana_Datos_Generales), false, err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message); ;
            }

            return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The filter compares the key column with the int id, and the call asks for one row
            // starting at index 1. First throws InvalidOperationException when no row matches, so
            // the client gets an error instead of a 404.
            var Dias_de_la_semana = service.ListaSelAll(1, 1, "Dias_de_la_semana.Clave='" + id.ToString() + "'", "").Dias_de_la_semanas.First();

            // Only Clave, Texto and Dia are copied into a fresh object, so any other property in
            // the response keeps its default value.
            var Dias_de_la_semanaO = new Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana();
            Dias_de_la_semanaO.Clave = Dias_de_la_semana.Clave;
            Dias_de_la_semanaO.Texto = Dias_de_la_semana.Texto;
            Dias_de_la_semanaO.Dia = Dias_de_la_semana.Dia;

            return Request.CreateResponse(
              HttpStatusCode.OK,
              Dias_de_la_semanaO,
              Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize, HttpGet]
        public HttpResponseMessage Dias_de_la_semanaGenerateID()
        {
            // An empty record is inserted so that the service allocates a new key, which is
            // returned to the client as the body.
            var Dias_de_la_semana = new Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana();

            var tmp = "-1";

            try
            {
                tmp = Convert.ToString(service.Insert(Dias_de_la_semana));
                // The audit entry names a GenerateID procedure, though the insert goes through the
                // same service Insert as Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(tmp), BitacoraHelper.TypeSql.INSERT, "sp_Dias_de_la_semanaGenerateID", new JavaScriptSerializer().Serialize(Dias_de_la_semana), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Dias_de_la_semanaGenerateID", new JavaScriptSerializer().Serialize(Dias_de_la_semana), false, err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message); ;
            }

            return Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);

        }

        #region Tunnels

        /// <summary>
        /// Tunnel methods carry no Authorize attribute. Credentials instead travel as query values
        /// and are turned into an authentication header for the forwarded request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string URL2 = baseApi + ApiControllerUrl + "/GetAll";
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws WebException when the downstream call returns a non-success status,
            // so an error response is not passed on as-is.
            string data = Client.DownloadString(URL2);
            // The JSON text is deserialized into typed objects and then serialized again by the
            // JSON formatter for the caller.
            List<Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana> Dias_de_la_semana = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana>>(data);
            return Request.CreateResponse(HttpStatusCode.OK, Dias_de_la_semana, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id goes into the query string of the downstream Get route.
            string URL2 = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string data = Client.DownloadString(URL2);
            Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana Dias_de_la_semana = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana>(data);
            return Request.CreateResponse(HttpStatusCode.OK, Dias_de_la_semana, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are escaped and appended only when they are non-empty. For example,
            // Where "Clave=1" with an empty Order gives "...&maximumRows=10&Where=Clave%3D1" and
            // no Order parameter.
            string URL2 = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set before the download so that non-ASCII text in the JSON decodes
            // correctly, since the body is passed through untouched.
            Client.Encoding = System.Text.Encoding.UTF8;
            string data = Client.DownloadString(URL2);
            // The downstream JSON is returned verbatim as text/plain rather than deserialized, so
            // the row count and page keep their exact shape.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(data, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana emp, string user, string password)
        {
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the headers collection is replaced, because the assignment
            // above would discard it.
            Client.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The downstream response is a string, and the JSON formatter wraps it again, so the
            // caller receives a JSON string that contains the downstream body.
            string response = Client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Dias_de_la_semana.Dias_de_la_semana emp, string user, string password)
        {
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            Client.Headers["Content-Type"] = "application/json";
            string data = new JavaScriptSerializer().Serialize(emp);
            // The key for the downstream Put route comes from the body's Clave, so the id check in
            // Put always passes for tunnelled updates.
            string response = Client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient Client = new WebClient();
            Client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            Client.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, because WebClient has no
            // dedicated delete method; the id travels only in the query string.
            string response = Client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion

    }
}
