/*
 * Exposes Spartan_User records over HTTP in two ways. Authorized actions call ISpartan_UserService
 * directly and return its results through the JSON formatter. Tunnel actions take a user and
 * password, obtain authentication headers from TokenManager, and replay the matching authorized
 * action over HTTP at an address built from the DBBaseURL setting plus ApiControllerUrl. Insert
 * and update turn a ServiceException into a 500 carrying its message, and turn an invalid model
 * into a 400 listing the binding errors. Delete also maps a ServiceException to a 500. The static
 * ApiControllerUrl is reassigned by every construction and read by every tunnel action.
 */
using Zalrimex.Core.Classes.Spartan_User;
using Zalrimex.Core.Exceptions;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services;
using Zalrimex.Services.Spartan_User;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps these actions out of the Web API description, so generated help pages do not list
    /// them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_UserController : BaseApiController
    {
        ISpartan_UserService service;
        /// <summary>
        /// Read from appSettings once per controller instance; if the DBBaseURL key is absent the
        /// indexer yields null and ToString throws during construction. It is joined directly to
        /// ApiControllerUrl with no separator added, so any slash between them must come from this
        /// setting.
        /// </summary>
        public string baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

        /// <summary>
        /// Static, so one value is shared by all instances; each constructor call writes the same
        /// route into it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_UserController(ISpartan_UserService service)
        {
            this.service = service;
            ApiControllerUrl = "api/Spartan_User";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed to the service unchanged; a missing id still answers
            // 200 with whatever GetByKey returns.
            var spartan_User = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_User> spartanUsers = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page, then overwrites its RowCount with a separate count using the same
            // where filter. The client therefore gets the total number of matching rows rather
            // than the page size; order affects only the page query.
            var runList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            runList.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, runList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_User> spartanUsers = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Where and order are forwarded as given; Web API picks this overload when both query
            // parameters are supplied.
            IList<Spartan_User> spartanUsers = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User varSpartan_User)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws, and then the catch returns first, so a 200
                // response always carries the service's converted result.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varSpartan_User));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 with its message; any other exception
                    // from Insert propagates to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Obtém os erros do HTTP request
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                //Devolve a coleção transformada em um HTTP response...
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_User varSpartan_User)
        {
            // Requires the route id to equal the body's Id_User. When only the ids differ,
            // ModelState holds no errors, so the 400 response carries an empty list.
            if (ModelState.IsValid && id == varSpartan_User.Id_User)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_User));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Obtém os erros do HTTP request
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                //Devolve a coleção transformada em um HTTP response...
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // The service's boolean becomes the body, so a false result is still reported with
            // status 200.
            bool result = false;
            try
            {
                result = service.Delete(id);
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The tunnel actions have no Authorize attribute; TokenManager turns the caller's user and
        /// password into the headers sent on the forwarded request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // Calls this controller's GetAll through baseApi. A non-success status makes
            // DownloadString throw a WebException, which is not caught here.
            var result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // Round-trips the body: it is deserialized into Spartan_User objects, then serialized
            // again by the JSON formatter.
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var spartanUsers = serializer.Deserialize<List<Spartan_User>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The int id is appended as it is and needs no escaping.
            var result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var emp = serializer.Deserialize<Spartan_User>(result);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Encoding is set to UTF-8 so the downloaded JSON text is decoded that way before
            // being passed on.
            var wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are added only when non-empty and are percent-encoded, so a filter
            // of a = b is sent as a%20%3D%20b.
            var result = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows 
                + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            
            // The text is returned as text/plain without deserializing, so the remote JSON,
            // including its RowCount, reaches the client as the same text.
            return new HttpResponseMessage(HttpStatusCode.OK){ Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")};            
        }
        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_User emp, string user, string password)
        {
            var wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced; assigning Headers later would discard this
            // Content-Type.
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // JavaScriptSerializer produces the JSON body that the remote Post binds into a
            // Spartan_User.
            var postParameters = serializer.Serialize(emp);
            
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", postParameters);
            
            // Result is the remote response body as raw text, so the client receives that text
            // wrapped again as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_User emp, string user, string password)
        {
            var wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var postParameters = serializer.Serialize(emp);
            
            // The Id query value comes from emp.Id_User, so the remote Put's check that the route
            // id equals Id_User always holds.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Id_User), "PUT", postParameters);
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    }
}
