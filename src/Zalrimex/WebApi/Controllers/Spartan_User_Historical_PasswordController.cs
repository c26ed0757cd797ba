/*
 * Serves historical password records over HTTP in two ways: direct endpoints call the injected
 * service and return its results as JSON, and the "Tunnel" endpoints forward the same operations
 * over HTTP to the API at the configured base URL. Direct write actions turn a ServiceException
 * into a 500 response carrying its message, and turn invalid model state into a 400 listing each
 * validation message. Tunnel URLs are formed by plain concatenation of baseApi, ApiControllerUrl
 * and the action name, so DBBaseURL must end with a slash for the result to be a valid address.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_User_Historical_Password;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_User_Historical_Password;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Provides a set of functions for access the data in the Spartan_User_Historical_Password table
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Historical_PasswordController : BaseApiController
    {
        /// <summary>
        /// Inject the service goes to the constructor from Ioc.cs
        /// </summary>
        /// <param name="service"></param>

        private ISpartan_User_Historical_PasswordService service;
        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor; every tunnel request is sent to
        /// this address.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so one value is shared by every instance; each construction assigns it the same
        /// relative path.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_User_Historical_PasswordController(ISpartan_User_Historical_PasswordService service)
        {
            this.service = service;
            // ToString is applied directly to the setting, so a missing DBBaseURL key throws here
            // and the controller cannot be created.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_User_Historical_Password";
        }

        /// <summary>
        /// Call from the service to select the only one record by pkey.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var result = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Call from the service to select all the records
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select and return a list of records based on simple filter
        /// </summary>
        /// <returns></returns>		
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same where filter but ignores paging, so RowCount is the total
            // number of matches. For example, startRowIndex 20 and maximumRows 10 return at most
            // 10 rows, while RowCount could be 57.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select all the records but doesn't return the id
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select all the records with a filter and sort expression
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service passing the object to insert the new record.
        /// </summary>
        /// <param name="varSpartan_User_Historical_Password"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Historical_Password varSpartan_User_Historical_Password)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The service result is converted to text, so the client receives a JSON
                    // string such as "5" rather than a number; "-1" is sent only if the service
                    // returns -1.
                    result = Convert.ToString(service.Insert(varSpartan_User_Historical_Password));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is caught; any other exception from the service
                    // escapes this method.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Call from the service passing the object to update one existing record.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varSpartan_User_Historical_Password"></param>
        /// <returns></returns>
        [Authorize, AcceptVerbs("PUT")]
        public HttpResponseMessage Put(int id, Spartan_User_Historical_Password varSpartan_User_Historical_Password)
        {
            // The route id must equal the body's Clave; a mismatch falls into the 400 branch,
            // whose error list can be empty when the model itself is valid.
            if (ModelState.IsValid && id == varSpartan_User_Historical_Password.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_User_Historical_Password));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Responds to both PUT and DELETE requests; DeleteTunnel relies on the DELETE verb.
        /// </summary>
        [Authorize, AcceptVerbs("PUT")]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Like Post and Put, the service result is returned as text.
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This endpoint has no Authorize attribute. Access to the data depends on the user and
        /// password passed in the query, which are turned into headers for the forwarded request.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws a WebException if the remote API answers with an error status,
            // so that status is not passed on as a response code.
            String obj = reqObj.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into typed records and then serialized again with
            // this API's JSON formatter.
            List<Spartan_User_Historical_Password> empObj = new JavaScriptSerializer().Deserialize<List<Spartan_User_Historical_Password>>(obj);
            return Request.CreateResponse(HttpStatusCode.OK, empObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter to the remote Get action.
            String obj = reqObj.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Spartan_User_Historical_Password empObj = new JavaScriptSerializer().Deserialize<Spartan_User_Historical_Password>(obj);
            return Request.CreateResponse(HttpStatusCode.OK, empObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set explicitly because the body is passed through as text rather
            // than deserialized.
            reqObj.Encoding = Encoding.UTF8;
            // Where and Order are left out when null or empty, and otherwise URL-escaped so that
            // spaces, quotes or ampersands in the expressions do not break the query string.
            String obj = reqObj.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body, including its RowCount, is returned unchanged as text/plain instead
            // of being re-serialized.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(obj, Encoding.UTF8, "text/plain") };
        }

        [AcceptVerbs("POST")]
        public HttpResponseMessage PostTunnel(Spartan_User_Historical_Password emp, string user, string password)
        {
            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The remote Post binds its parameter from a JSON body, so the content type has to be
            // set before the upload.
            reqObj.Headers["Content-Type"] = "application/json";
            string serializedParent = new JavaScriptSerializer().Serialize(emp);
            string resurl = reqObj.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedParent);
            // resurl is the raw remote JSON text. Passing it through the JSON formatter encodes it
            // again as a string, so a remote "5" reaches the client as "\"5\"".
            return Request.CreateResponse(HttpStatusCode.OK, resurl, Configuration.Formatters.JsonFormatter);
        }

        [AcceptVerbs("PUT")]
        public HttpResponseMessage PutTunnel(Spartan_User_Historical_Password emp, string user, string password)
        {
            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            reqObj.Headers["Content-Type"] = "application/json";
            string serializedParent = new JavaScriptSerializer().Serialize(emp);
            // The id in the URL comes from emp.Clave, so it always matches the body, which the
            // remote Put requires before it will update.
            string resurl = reqObj.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializedParent);
            return Request.CreateResponse(HttpStatusCode.OK, resurl, Configuration.Formatters.JsonFormatter);
        }
        [AcceptVerbs("DELETE")]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient reqObj = new WebClient();
            reqObj.Headers = TokenManager.GetAuthenticationHeader(user, password);
            reqObj.Headers["Content-Type"] = "application/json";
            // Sends an empty body with the DELETE verb; the remote Delete reads only the id from
            // the query string.
            string resurl = reqObj.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, resurl, Configuration.Formatters.JsonFormatter);
        }
    }
}
