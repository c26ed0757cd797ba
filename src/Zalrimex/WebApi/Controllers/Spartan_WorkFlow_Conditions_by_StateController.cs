/*
 * Exposes CRUD endpoints over HTTP for Spartan_WorkFlow_Conditions_by_State records. The
 * authorized actions call the injected service directly and return its results as JSON. The tunnel
 * actions do the same work by calling this controller's own routes over HTTP at the configured
 * base address, sending an authentication header built from the user and password they receive.
 * Both sets of actions rely on baseApi and the static ApiControllerUrl, which the constructor
 * fills in before any action runs.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Conditions_by_State;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_WorkFlow_Conditions_by_State;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    ///     Controlador de la Clase Spartan_WorkFlow_Conditions_by_State
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Conditions_by_StateController : BaseApiController
    {
        /// <summary>
        /// Injected service that every non-tunnel action reads from or writes to.
        /// </summary>
        private ISpartan_WorkFlow_Conditions_by_StateService service;
        /// <summary>
        /// Base address read from the DBBaseURL app setting; the tunnel actions put
        /// ApiControllerUrl directly after it, so it needs its own trailing separator.
        /// </summary>
        public string baseApi;

        public Spartan_WorkFlow_Conditions_by_StateController(ISpartan_WorkFlow_Conditions_by_StateService service)
        {
            this.service = service;
            // The DBBaseURL setting must exist, because calling ToString on a missing key's null
            // value throws while the controller is being built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The property is static, so every construction writes the same value, and the tunnel
            // URLs below depend on it.
            ApiControllerUrl = "api/Spartan_WorkFlow_Conditions_by_State";
        }

        public static string ApiControllerUrl { get; set; }

        // GET by primary key

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is returned with status 200 as it stands.
            Spartan_WorkFlow_Conditions_by_State Data = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Data, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_WorkFlow_Conditions_by_State> lista = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        #region cRud methods

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call and the total from a separate count call that
            // uses the same where filter, so RowCount gives the number of matching rows rather
            // than the size of this page.
            var lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lista.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var lista = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service unchanged.
            var lista = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Conditions_by_State varSpartan_WorkFlow_Conditions_by_State)
        {
            // Invalid models skip the insert and fall through to the 400 response built from the
            // binding errors.
            if (ModelState.IsValid)
            {
                // Placeholder that the string form of the insert result replaces on success.
                var Id = "-1";
                try
                {
                    Id = Convert.ToString(service.Insert(varSpartan_WorkFlow_Conditions_by_State));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception is not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every error message from every model-state entry into one sequence.
            var errors = from modelState in ModelState.Values
                from error in modelState.Errors
                select error.ErrorMessage;

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_WorkFlow_Conditions_by_State varSpartan_WorkFlow_Conditions_by_State)
        {
            // The route id must equal the body's Conditions_by_StateId. For example, id 5 with a
            // body id of 7 and a valid model skips the update, and the response is a 400 with an
            // empty error list.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Conditions_by_State.Conditions_by_StateId)
            {
                var Id = "-1";
                try
                {
                    Id = Convert.ToString(service.Update(varSpartan_WorkFlow_Conditions_by_State));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            var errors = from modelState in ModelState.Values
                from error in modelState.Errors
                select error.ErrorMessage;

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var Id = "-1";
            try
            {
                // Returns the service's delete result as a string; a ServiceException becomes a
                // 500 carrying its message.
                Id = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region tunnel methods

        /// <summary>
        /// Has no Authorize attribute; the caller's credentials travel onward as a header on the
        /// inner request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var client = new WebClient();
            // The inner request carries the header built from the caller's user and password, so
            // the target route's Authorize check uses those credentials.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // WebClient throws on a non-success status, and nothing here catches it.
            var Data = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var ser = new JavaScriptSerializer();
            // Deserializes the JSON list so it can be formatted again as this action's JSON
            // response.
            var obj = ser.Deserialize<List<Spartan_WorkFlow_Conditions_by_State>>(Data);

            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Sends the id in the query string of the inner GET request.
            var Data = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var ser = new JavaScriptSerializer();
            var obj = ser.Deserialize<Spartan_WorkFlow_Conditions_by_State>(Data);

            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {

            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Sets UTF-8 so the downloaded text is decoded correctly.
            client.Encoding = Encoding.UTF8;
            // Where and Order are escaped and left out when null or empty. For example, 0, 10 and
            // an empty Where and Order give ListaSelAll?startRowIndex=0&maximumRows=10.
            var Data = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The inner JSON is passed on as plain text without being deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(Data, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Conditions_by_State emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the inner Post action can bind it to the model.
            client.Headers["Content-Type"] = "application/json";

            var ser = new JavaScriptSerializer();
            var json = ser.Serialize(emp);

            // Post DC Data         
            var Data = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // Data is the inner response body as a string, so the client gets that text wrapped
            // once more as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, Data, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Conditions_by_State emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var ser = new JavaScriptSerializer();
            var json = ser.Serialize(emp);

            // The query id comes from the entity itself, so the inner Put action's check that the
            // two ids match holds.
            var Data = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Conditions_by_StateId.ToString()), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, Data, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The header is set even though the DELETE request sends an empty body.
            client.Headers["Content-Type"] = "application/json";

            // UploadString is used with the DELETE method and an empty string so the inner
            // response text can be read back.
            var Data = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, Data, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
