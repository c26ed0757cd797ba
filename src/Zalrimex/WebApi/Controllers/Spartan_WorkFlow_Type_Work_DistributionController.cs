/*
 * Exposes one entity type over HTTP in two ways: authorized actions that call the injected service
 * and return its results as JSON, and tunnel actions that take a user name and password, get
 * authentication headers from TokenManager, and repeat the call over HTTP against baseApi plus
 * ApiControllerUrl. The constructor reads the base address and sets the route prefix, and every
 * tunnel URL is built from both. Tunnel paths name this controller's own actions (GetAll, Get,
 * ListaSelAll, Post, Put, Delete), so renaming a web method means changing the matching tunnel
 * string. Write actions reply with the service's result as text, or with a ServiceException
 * message as a 500.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Type_Work_Distribution;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_WorkFlow_Type_Work_Distribution;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Type_Work_DistributionController : BaseApiController
    {
        #region Constructors


        /// <summary>
        /// Static, so one value is shared by all instances; each construction writes the same
        /// string again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        
        private ISpartan_WorkFlow_Type_Work_DistributionService service;

        
        public Spartan_WorkFlow_Type_Work_DistributionController(ISpartan_WorkFlow_Type_Work_DistributionService service)
            : base()
        {
            this.service = service;
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_WorkFlow_Type_Work_Distribution";
        }


        #endregion


        #region API Web Methods

        public string baseApi;

        [Authorize]
        public HttpResponseMessage Get(Int16 id)
        {
            // Whatever the service returns, null included, is sent with status 200.
            Spartan_WorkFlow_Type_Work_Distribution obj = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        // GET /Spartan_WorkFlow_Type_Work_Distribution/SelAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_WorkFlow_Type_Work_Distribution> obj = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        // GET /Spartan_WorkFlow_Type_Work_Distribution/ListaSelAll
        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total come from two separate service calls with the same filter.
            // RowCount therefore holds ListaSelAllCount's figure for the whole filtered set, not
            // the number of rows in this page.
            Spartan_WorkFlow_Type_Work_DistributionPagingModel obj = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            obj.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        // GET /Spartan_WorkFlow_Type_Work_Distribution/SelAllComplete
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_WorkFlow_Type_Work_Distribution> obj = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        // GET /Spartan_WorkFlow_Type_Work_Distribution/SelAll
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_WorkFlow_Type_Work_Distribution> obj = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        // POST /Spartan_WorkFlow_Type_Work_Distribution/Insert
        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Type_Work_Distribution varSpartan_WorkFlow_Type_Work_Distribution)
        {
            if (ModelState.IsValid)
            {
                string message = "-1";
                try
                {
                    // Convert.ToString turns the service's return value into the text body sent
                    // back to the caller.
                    message = Convert.ToString(this.service.Insert(varSpartan_WorkFlow_Type_Work_Distribution));
                }
                catch (ServiceException serviceException)
                {
                    // Only ServiceException is mapped to a 500 with its message. Any other
                    // exception leaves this method and goes to Web API's default error handling.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the error messages from every model-state entry into one list for the
                // 400 body.
                IEnumerable<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT /Spartan_WorkFlow_Type_Work_Distribution/Update
        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(Int16 id, Spartan_WorkFlow_Type_Work_Distribution varSpartan_WorkFlow_Type_Work_Distribution)
        {
            // The id in the URL must equal the body's Type_of_Work_DistributionId. A mismatch with
            // an otherwise valid model still takes the else branch.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Type_Work_Distribution.Type_of_Work_DistributionId)
            {
                string message = "-1";
                try
                {
                    message = Convert.ToString(this.service.Update(varSpartan_WorkFlow_Type_Work_Distribution));
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When only the id check failed, ModelState holds no errors, so this 400 carries
                // an empty list.
                IEnumerable<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(Int16 id)
        {
            string message = "-1";
            try
            {
                // No model-state check here; the id goes straight to the service, with the same
                // ServiceException-to-500 mapping.
                message = Convert.ToString(this.service.Delete(id));
            }
            catch (ServiceException serviceException)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, message, Configuration.Formatters.JsonFormatter);
        }



        #endregion

        #region API Tunnel Methods



        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var request = new WebClient();
            // Replaces the WebClient's whole header collection with the one from TokenManager. It
            // is built per request from the credentials passed in.
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var url = baseApi + ApiControllerUrl + "/GetAll";
            // DownloadString throws WebException on a non-success status. Nothing here catches it,
            // so the failure surfaces as this action's error rather than as the upstream status.
            var respuesta = request.DownloadString(url);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The upstream JSON is deserialized and then serialized again by this side's
            // JsonFormatter. The caller gets that re-serialization, not the upstream bytes.
            List<Spartan_WorkFlow_Type_Work_Distribution> varSpartan_WorkFlow_Type_Work_Distribution = serializer.Deserialize<List<Spartan_WorkFlow_Type_Work_Distribution>>(respuesta);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_WorkFlow_Type_Work_Distribution, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(Int16 id, string user, string password)
        {
            var request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The short id is appended as decimal text, for example id 7 gives "/Get?id=7".
            var url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            var respuesta = request.DownloadString(url);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Spartan_WorkFlow_Type_Work_Distribution varObj = serializer.Deserialize<Spartan_WorkFlow_Type_Work_Distribution>(respuesta);

            return Request.CreateResponse(HttpStatusCode.OK, varObj, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set explicitly here so the upstream text is decoded as UTF-8. The other
            // tunnel methods keep WebClient's default encoding.
            var request = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };

            // Where and Order are added only when non-empty, and are escaped. For example,
            // startRowIndex 0, maximumRows 10 and Order "Name desc" give
            // "/ListaSelAll?startRowIndex=0&maximumRows=10&Order=Name%20desc".
            var url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            var respuesta = request.DownloadString(url);

            // Unlike the other tunnels, the upstream body is passed through unparsed as
            // text/plain, so the paging JSON arrives as the upstream wrote it.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(respuesta, Encoding.UTF8, "text/plain") };
        }


        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Type_Work_Distribution emp, string user, string password)
        {
            var request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is assigned, because the assignment would otherwise
            // replace it.
            request.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string jsonInString = serializer.Serialize(emp);

            // The result is the upstream response body as a string. Sending it through the
            // JsonFormatter wraps it as a JSON string literal.
            string result = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", jsonInString); // response

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Type_Work_Distribution emp, string user, string password)
        {
            var request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);

            request.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string jsonInString = serializer.Serialize(emp);

            // The id in the URL is taken from the body itself, so it always matches the body and
            // passes Put's id check.
            string result = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Type_of_Work_DistributionId.ToString()), "PUT", jsonInString); // response

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int16 id, string user, string password)
        {
            var request = new WebClient();
            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            // Issues a DELETE with an empty body. The upstream Delete reads only the id from the
            // query string.
            string result = request.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }





        #endregion
    }
}
