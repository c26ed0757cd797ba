/*
 * Exposes create, read, update, delete and paged-listing endpoints for Spartan_Format_Related
 * records keyed by an Int32 Clave. The [Authorize] actions pass their arguments to an injected
 * ISpartan_Format_RelatedService and return its result as JSON. The Tunnel actions never use the
 * service. They build a URL from the DBBaseURL setting plus ApiControllerUrl, call that endpoint
 * over HTTP with headers made from the supplied user and password, and relay the reply.
 * ServiceException from the service becomes a 500 carrying the message; any other exception is not
 * caught here.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Format_Related;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Format_Related;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi hides all of this controller's actions from Web API's ApiExplorer, so generated
    /// API descriptions and help pages do not list them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Format_RelatedController : BaseApiController
    {
        /// <summary>
        /// Injected through the constructor and read only by the [Authorize] actions; the tunnel
        /// actions never touch it.
        /// </summary>
        private ISpartan_Format_RelatedService service;
        /// <summary>
        /// The tunnel URLs are built by plain string concatenation, so this value must end with a
        /// slash for the path to come out as the base followed by api/Spartan_Format_Related.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so all instances share it; each constructor writes the same constant before any
        /// action can run.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_Format_RelatedController(ISpartan_Format_RelatedService service)
        {
            this.service = service;
            // If DBBaseURL is absent from appSettings, the indexer returns null and ToString
            // throws, so the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Format_Related";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // This action produces no status other than 200; whatever the service returns for an
            // unknown id is serialized as it is.
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, string where = "", string order = "")
        {
            // Fetches one page, then a separate count using the same where filter, and writes it
            // into RowCount; order and the paging arguments do not affect the count. For example,
            // startRowIndex 20 and maximumRows 10 with 95 matching rows gives at most 10 items and
            // RowCount 95.
            Spartan_Format_RelatedPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Web API selects this overload over the parameterless GetAll when where and order appear
        /// in the query string.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Format_Related varSpartan_Format_Related)
        {
            if (ModelState.IsValid)
            {
                // Replaced whenever Insert returns, because Insert either returns a value or
                // throws.
                string result = "-1";
                try
                {
                    // Convert.ToString turns whatever the service returns into the string body; a
                    // returned 42, for example, becomes "42".
                    result = Convert.ToString(service.Insert(varSpartan_Format_Related));

                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is mapped to a 500 with its message; any other
                    // exception escapes to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the validation errors of every model property into one list of messages
                // for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Spartan_Format_Related varSpartan_Format_Related)
        {

            // The route id must equal the body's Clave. When the model is valid but the ids
            // differ, the else branch runs with no model errors, so the 400 carries an empty list.
            if (ModelState.IsValid && id == varSpartan_Format_Related.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Format_Related));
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
                return Request.CreateResponse<IEnumerable<string>>(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// The tunnel actions carry no [Authorize]. They take user and password as query parameters
        /// and turn them into request headers for the downstream call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var uri = new Uri(baseApi + ApiControllerUrl + "/" + "GetAll");

            // DownloadString throws WebException when the remote call returns a non-success
            // status. It is not caught here, so the failure propagates out of the action.
            var jsonResult = client.DownloadString(uri);
            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();


            // The reply is parsed into typed records and then written again by the JSON formatter,
            // so the client gets this API's JSON output rather than the remote text.
            List<Spartan_Format_Related> deserializedResult = jss.Deserialize<List<Spartan_Format_Related>>(jsonResult);

            return Request.CreateResponse(HttpStatusCode.OK, deserializedResult, Configuration.Formatters.JsonFormatter);

        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // For id 7, this builds the base followed by api/Spartan_Format_Related/Get?id=7.
            var uri = new Uri(baseApi + ApiControllerUrl + "/" + "Get?id=" + id.ToString());

            var jsonResult = client.DownloadString(uri);
            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();

     
            Spartan_Format_Related deserializedResult = jss.Deserialize<Spartan_Format_Related>(jsonResult);

            return Request.CreateResponse(HttpStatusCode.OK, deserializedResult, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the downloaded bytes as UTF-8, so non-ASCII characters in the reply are read
            // correctly.
            client.Encoding = Encoding.UTF8;

            // Where and Order are added only when they are non-empty, and they are
            // percent-escaped. For example, Where "a = 1" becomes &Where=a%20%3D%201. With both
            // empty, only startRowIndex and maximumRows are sent.
            string parameters = (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var jsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/" + "ListaSelAll" + "?" + "startRowIndex=" + startRowIndex.ToString() + "&" + "maximumRows=" + maximumRows.ToString() + parameters);
            

            // Unlike the other tunnels, this one relays the reply untouched as text/plain, so the
            // paging JSON reaches the client exactly as the remote sent it.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(jsonResult, System.Text.Encoding.UTF8, "text/plain") };

        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Format_Related emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The record is serialized with JavaScriptSerializer and sent as the body; the
            // Content-Type header set above marks that body as JSON.
            var data = jss.Serialize(emp);

            var uri = new Uri(baseApi + ApiControllerUrl + "/" + "Post");
            var jsonResult = client.UploadString(uri, "POST", data);
            // The remote reply stays a string, so the JSON formatter writes it as a quoted JSON
            // string: a remote body of 5 reaches the client as "5".
            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);

        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Format_Related emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";


            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            var data = jss.Serialize(emp);
            // The query id is taken from emp.Clave. When the remote is this controller, that
            // satisfies Put's check that the route id equals Clave.
            var uri = new Uri(baseApi + ApiControllerUrl + "/" + "Put?Id=" + emp.Clave.ToString());
            var jsonResult = client.UploadString(uri, "PUT", data);
            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);

        }



        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var uri = new Uri(baseApi + ApiControllerUrl + "/" + "Delete?id=" + id.ToString());
            // UploadString issues a DELETE with an empty body, and the reply string is relayed as
            // in PostTunnel.
            var jsonResult = client.UploadString(uri, "DELETE", string.Empty);

            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);

        }




    }
}
