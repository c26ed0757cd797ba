/*
 * Exposes one record type, keyed by a short ScopeId, over HTTP in two ways. The [Authorize]
 * actions call the injected service directly and return JSON. Post, Put and Delete return the
 * service result converted to a string, or a 500 carrying a ServiceException's message. The Tunnel
 * actions carry no [Authorize]; they build authentication headers from a user and password and
 * replay the matching call over HTTP against the api/Spartan_BR_Scope route at the configured base
 * address. This requires the constructor to have set baseApi and ApiControllerUrl before any
 * action runs.
 */
using Zalrimex.Core.Classes.Spartan_BR_Scope;
using Zalrimex.Services.Spartan_BR_Scope;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides all of these actions from the generated API description without disabling their
    /// routes.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_ScopeController : BaseApiController
    {

        /// <summary>
        /// Supplied through the constructor and used by every action except the tunnels, which go
        /// over HTTP instead.
        /// </summary>
        Zalrimex.Services.Spartan_BR_Scope.ISpartan_BR_ScopeService service;


        //DANG_LAYOUT_INICIO
        public string baseApi;
        /// <summary>
        /// Shared across instances; every construction assigns the same route. Because it is
        /// appended directly to baseApi, the DBBaseURL setting must end with a slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }



        public Spartan_BR_ScopeController(ISpartan_BR_ScopeService service)
        {
            this.service = service;
            // A missing DBBaseURL key yields null from AppSettings, and ToString then throws, so
            // construction fails.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Scope";

        }

        //DANG_LAYOUT_FIM



        [Authorize]
        public HttpResponseMessage Get(short id)
        {

            //DANG_LAYOUT_INICIO
            var Spartan_BR_Scope = service.GetByKey(id, false);
            // The key is a short, so only ids from -32768 to 32767 can be requested. The response
            // is 200 with whatever GetByKey returned.
            return Request.CreateResponse<Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope>(HttpStatusCode.OK, Spartan_BR_Scope, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]

        public HttpResponseMessage GetAll()
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Scopes = service.SelAll(false);
            // Has the same action name as GetAll(where, order); which one runs depends on the
            // query parameters supplied.
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope>>(HttpStatusCode.OK, Spartan_BR_Scopes, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_ScopesQry = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is counted with only the where filter, so it reports every matching row
            // rather than the rows on this page. For example, with 45 matches and maximumRows 10,
            // RowCount is still 45.
            Spartan_BR_ScopesQry.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_ScopePagingModel>(HttpStatusCode.OK, Spartan_BR_ScopesQry, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]

        public HttpResponseMessage GetAllComplete()
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Scopes = service.SelAllComplete(false);
            // Calls a different service method from GetAll but serializes the same list type.
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope>>(HttpStatusCode.OK, Spartan_BR_Scopes, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]

        public HttpResponseMessage GetAll(string where, string order)
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Scopes = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope>>(HttpStatusCode.OK, Spartan_BR_Scopes, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope varSpartan_BR_Scope)
        {

            //DANG_LAYOUT_INICIO
            if (ModelState.IsValid)
            {
                string rValue = "-1";
                try
                {
                    // rValue keeps "-1" only until Insert returns. A ServiceException exits
                    // through the 500 branch before rValue is read.
                    rValue = Convert.ToString(service.Insert(varSpartan_BR_Scope));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, rValue, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the messages of all failing fields into one sequence for the 400 body.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
            //DANG_LAYOUT_FIM
        }

        /// <summary>
        /// Update runs only when the model is valid and the route id equals the body's ScopeId. A
        /// valid body with a different ScopeId still gets a 400, but with an empty message list.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Zalrimex.Core.Classes.Spartan_BR_Scope.Spartan_BR_Scope varSpartan_BR_Scope)
        {


            //DANG_LAYOUT_INICIO
            if (ModelState.IsValid && id == varSpartan_BR_Scope.ScopeId)
            {
                string rValue = "-1";
                try
                {
                    rValue = Convert.ToString(service.Update(varSpartan_BR_Scope));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, rValue, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
            //DANG_LAYOUT_FIM


        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
            //DANG_LAYOUT_INICIO
            string rValue = "-1";
            try
            {
                // Exceptions other than ServiceException are not caught here and leave the action
                // unhandled.
                rValue = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, rValue, Configuration.Formatters.JsonFormatter);
        }





        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // Calls the remote GetAll action with the caller's credential headers; a failing
            // remote call throws out of this action.
            string rValue = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer ser = new JavaScriptSerializer();
            // Parses the remote JSON into typed objects, which the JSON formatter then writes out
            // again.
            List<Spartan_BR_Scope> Spartan_BR_Scopes = ser.Deserialize<List<Spartan_BR_Scope>>(rValue);
            return Request.CreateResponse<List<Spartan_BR_Scope>>(HttpStatusCode.OK, Spartan_BR_Scopes, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // The query key id binds to the short parameter of the remote Get action.
            string rValue = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer ser = new JavaScriptSerializer();
            Spartan_BR_Scope Spartan_BR_Scope = ser.Deserialize<Spartan_BR_Scope>(rValue);
            return Request.CreateResponse<Spartan_BR_Scope>(HttpStatusCode.OK, Spartan_BR_Scope, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }




        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            //DANG_LAYOUT_INICIO

            WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the remote reply as UTF-8; the other tunnels leave the client's default
            // encoding in place.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are included only when non-empty and are escaped. For example, Order
            // "Name desc" is sent as Name%20desc.
            string rValue = client.DownloadString(baseApi
            + ApiControllerUrl + "/ListaSelAll?"
            + "startRowIndex=" + startRowIndex.ToString()
            + "&maximumRows=" + maximumRows.ToString()
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
            + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            var response = new HttpResponseMessage(HttpStatusCode.OK);
            // Forwards the remote paging JSON as plain text without parsing it.
            response.Content = new StringContent(rValue, System.Text.Encoding.UTF8, "text/plain");
            return response;
            //DANG_LAYOUT_FIM
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Scope emp, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Sets the body type to JSON after the token headers are installed, so it is not lost
            // when Headers is assigned.
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string data = ser.Serialize(emp);
            // Returns the remote reply wrapped as a JSON string.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Post")), "POST", data);
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Scope emp, string user, string password)
        {

            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string data = ser.Serialize(emp);
            // The query id comes from emp.ScopeId, so it always agrees with the body that Put
            // compares against.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Put?Id=" + emp.ScopeId.ToString())), "PUT", data);
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM


        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Uses UploadString with the DELETE verb and an empty body, so the key is passed only
            // as the id query value.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString())), "DELETE", "");
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }


    }
}
