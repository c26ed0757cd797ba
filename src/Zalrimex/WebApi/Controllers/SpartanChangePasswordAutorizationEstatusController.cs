/*
 * Exposes create, read, update, delete and paged-listing endpoints for
 * SpartanChangePasswordAutorizationEstatus records, and returns each result as JSON. The reads and
 * writes hand their work to the injected service and require authorization. The writes check model
 * state first, and a ServiceException becomes a 500 response that carries its message. The
 * "Tunnel" methods send the same operations as HTTP requests to the URL formed by baseApi plus
 * ApiControllerUrl, with headers built from the supplied user and password, and relay the
 * downstream reply. The constructor must run before any tunnel call, because it sets both parts of
 * that URL.
 */
using Zalrimex.Core.Classes.SpartanChangePasswordAutorizationEstatus;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.SpartanChangePasswordAutorizationEstatus;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Security;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SpartanChangePasswordAutorizationEstatusController : BaseApiController
    {
        /// <summary>
        /// Injected service that performs every data operation on the non-tunnel endpoints.
        /// </summary>
        private ISpartanChangePasswordAutorizationEstatusService service;

        /// <summary>
        /// Read from the DBBaseURL app setting. If the key is absent, AppSettings yields null and
        /// ToString throws, so construction fails. No separator is added before ApiControllerUrl,
        /// so the value must end with '/'.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it, and every constructor writes the same route into it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public SpartanChangePasswordAutorizationEstatusController(ISpartanChangePasswordAutorizationEstatusService service)
        {
            this.service = service;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/SpartanChangePasswordAutorizationEstatus";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is returned with 200 whatever it is, including null; this method
            // has no not-found branch.
            SpartanChangePasswordAutorizationEstatus val = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, val, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var lst = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet()]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call, and RowCount is then overwritten by a separate
            // count with the same filter. RowCount is therefore the full filtered total, not the
            // number of rows in this page.
            SpartanChangePasswordAutorizationEstatusPagingModel val = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            val.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, val, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var lst = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var lst = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Post(SpartanChangePasswordAutorizationEstatus varSpartanChangePasswordAutorizationEstatus)
        {
            if (ModelState.IsValid)
            {
                var retVar = "-1";

                try
                {
                    // The service result is converted to a string, so the client receives a JSON
                    // string rather than a number.
                    retVar = Convert.ToString(service.Insert(varSpartanChangePasswordAutorizationEstatus));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retVar, Configuration.Formatters.JsonFormatter);
            }

            // Gathers the messages from every invalid field into one flat list and returns it with
            // 400.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, SpartanChangePasswordAutorizationEstatus varSpartanChangePasswordAutorizationEstatus)
        {
            // The route id must equal the body's Clave. If they differ but the model is valid, the
            // 400 branch returns an empty error list.
            if (ModelState.IsValid && id == varSpartanChangePasswordAutorizationEstatus.Clave)
            {
                var retVar = "-1";

                try
                {
                    retVar = Convert.ToString(service.Update(varSpartanChangePasswordAutorizationEstatus));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retVar, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var retVar = "-1";

            try
            {
                // An exception other than ServiceException is not caught here and propagates.
                retVar = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, retVar, Configuration.Formatters.JsonFormatter);
        }

        #region METODOS TUNEL
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            // Assigning Headers replaces the whole collection, so any extra header must be added
            // after this line, as PostTunnel does with Content-Type.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string json = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var js = new JavaScriptSerializer();
            // The downstream JSON is deserialized into typed records and then serialized again by
            // the Web API JSON formatter.
            var emp = js.Deserialize<List<SpartanChangePasswordAutorizationEstatus>>(json);
            return Request.CreateResponse<List<SpartanChangePasswordAutorizationEstatus>>(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter, so with id 7 the request goes to
            // "<baseApi>api/SpartanChangePasswordAutorizationEstatus/Get?id=7".
            string json = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
            var js = new JavaScriptSerializer();
            var emp = js.Deserialize<SpartanChangePasswordAutorizationEstatus>(json);
            return Request.CreateResponse<SpartanChangePasswordAutorizationEstatus>(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes DownloadString decode the reply as UTF-8, so non-ASCII text survives the
            // pass-through.
            webClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty, and each is escaped. For example,
            // Where "Clave = 1" becomes "&Where=Clave%20%3D%201".
            string json = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Unlike GetAllTunnel, the downstream text is relayed verbatim as text/plain, without
            // being deserialized.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(json, Encoding.UTF8, "text/plain");
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(SpartanChangePasswordAutorizationEstatus emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header replacement above so that it is not lost, and so the downstream
            // Post binds the body as JSON.
            webClient.Headers["Content-Type"] = "application/json";
            string cat = new JavaScriptSerializer().Serialize(emp);
            string json = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", cat);
            // The downstream body is wrapped as a JSON string, so the client gets the downstream
            // JSON encoded inside a string.
            return Request.CreateResponse<string>(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(SpartanChangePasswordAutorizationEstatus emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string cat = new JavaScriptSerializer().Serialize(emp);
            // The Id comes from emp.Clave, which satisfies the downstream Put's check that the
            // route id matches the body.
            string json = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Clave.ToString()), "PUT", cat);
            return Request.CreateResponse<string>(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString sends the DELETE verb with an empty body, and whatever text comes back
            // is relayed as a JSON string.
            string json = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse<string>(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
