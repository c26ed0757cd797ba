/*
 * Serves create, read, update, delete and paged-list requests for Spartan_WorkFlow_Operator
 * records keyed by a short id, in two groups of actions. The authorized group passes each request
 * to the injected service and wraps the result in a JSON response. The tunnel group carries no
 * [Authorize]; each action builds authentication headers from the user and password it is given
 * and repeats the request over HTTP at baseApi plus ApiControllerUrl, reaching the authorized
 * actions through that configured address. The constructor sets both of those values, so it must
 * succeed before any tunnel action can build a URL.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Net;
    using System.Linq;
    using System.Text;
    using System.Data;
    using System.Web;
    using System.Web.Http;
    using System.Web.Http.ModelBinding;
    using System.Net.Http;
    using System.Web.Script.Serialization;
    using System.Collections;
    using System.Configuration;

    using System.Collections.Generic;

    using Zalrimex.Core.Classes.Spartan_WorkFlow_Operator;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Spartan_WorkFlow_Operator;


    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_OperatorController : BaseApiController
    {
        /// <summary>
        /// Injected service that does all the data work of the authorized actions; the tunnel
        /// actions never call it directly.
        /// </summary>
        private ISpartan_WorkFlow_OperatorService service;

        /// <summary>
        /// Base address read from the DBBaseURL app setting; tunnel actions join it directly to
        /// ApiControllerUrl, so it needs a trailing slash for the joined path to be valid.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so one value is shared by every controller instance; each constructor call
        /// writes the same value again before any action reads it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service"></param>
        public Spartan_WorkFlow_OperatorController(ISpartan_WorkFlow_OperatorService service)
        {
            this.service = service;
            // AppSettings returns null for a missing key, and ToString on null throws, so a
            // missing DBBaseURL stops the controller from being built for every action, authorized
            // ones included.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_WorkFlow_Operator";
        }

        #region HTTP Actions

        /// <summary>
        /// HTTP GET
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // Whatever GetByKey returns for an id, including an unknown one, is serialized and
            // sent with status 200; no not-found branch exists here.
            Zalrimex.Core.Classes.Spartan_WorkFlow_Operator.Spartan_WorkFlow_Operator objSpartan_WorkFlow_Operator = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, objSpartan_WorkFlow_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_WorkFlow_Operator> lstSpartan_WorkFlow_Operator = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP ListaSelAll
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_WorkFlow_OperatorPagingModel objSpartan_WorkFlow_OperatorListPagingModel = null;

            objSpartan_WorkFlow_OperatorListPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page and the total come from two separate service calls; RowCount gets
            // ListaSelAllCount with the same where filter but no paging arguments, so it counts
            // all matching rows rather than the returned page.
            objSpartan_WorkFlow_OperatorListPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, objSpartan_WorkFlow_OperatorListPagingModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_WorkFlow_Operator> lstSpartan_WorkFlow_Operator = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_WorkFlow_Operator> lstSpartan_WorkFlow_Operator = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        /// <param name="varSpartan_WorkFlow_Operator"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Operator varSpartan_WorkFlow_Operator)
        {
            // An invalid body never reaches the service; binding and validation messages go back
            // with status 400 instead.
            if (ModelState.IsValid)
            {
                string key = "-1";

                try
                {
                    // The value Insert returns goes through Convert.ToString and is sent as a JSON
                    // string, so a key of 15 reaches the client as "15" in quotes.
                    key = Convert.ToString(service.Insert(varSpartan_WorkFlow_Operator));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception type goes on up to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, key, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers the error messages of every model-state entry into one flat sequence for
                // the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// HTTP PUT
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varSpartan_WorkFlow_Operator"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Spartan_WorkFlow_Operator varSpartan_WorkFlow_Operator)
        {
            // A failed validation and a route id that differs from the body's OperatorId both take
            // the 400 branch, so the URL id and the record's own key must agree before Update
            // runs.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Operator.OperatorId)
            {
                string k = "-1";

                try
                {
                    k = Convert.ToString(service.Update(varSpartan_WorkFlow_Operator));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, k, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
            string k = "-1";

            try
            {
                // Delete's result is returned as a string in the same way Insert's key is in Post.
                k = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, k, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region HTTP Actions Tunnel

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient client = new WebClient();
            // Assigning Headers replaces the client's whole header collection with the one
            // TokenManager builds from the caller's credentials.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException when the remote call fails or returns a
            // non-success status, and nothing in this action catches it.
            string content = client.DownloadString(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The remote JSON is turned back into entities and serialized again by JsonFormatter,
            // so callers get the same shape that GetAll produces.
            List<Spartan_WorkFlow_Operator> lstSpartan_WorkFlow_Operator = serializer.Deserialize<List<Spartan_WorkFlow_Operator>>(content);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP GET
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            string content = client.DownloadString(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Spartan_WorkFlow_Operator emp = serializer.Deserialize<Spartan_WorkFlow_Operator>(content);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP ListaSelAll
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel action sets UTF-8 for reading the response; the others use
            // WebClient's default encoding.
            client.Encoding = Encoding.UTF8;

            // Where and Order are escaped with Uri.EscapeDataString and left out when null or
            // empty, so the remote action falls back to its empty defaults. For example,
            // startRowIndex 0, maximumRows 10 and Where "a = 1" give
            // ListaSelAll?startRowIndex=0&maximumRows=10&Where=a%20%3D%201.
            string content = client.DownloadString(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/ListaSelAll?" +
                                                    "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                                                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote paging JSON goes out unchanged as UTF-8 text/plain, with no deserialize
            // and reserialize step.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(content, Encoding.UTF8, "text/plain")
            };
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Operator emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This is set after the Headers assignment because that assignment replaces the whole
            // collection and would drop this value.
            client.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var jsonIn = serializer.Serialize(emp);

            // UploadString sends the serialized entity as the body and returns the remote response
            // text, which here is whatever the remote Post returned.
            string jsonOut = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/Post"), "POST", jsonIn);

            // jsonOut is already JSON text, and JsonFormatter encodes it again as a JSON string,
            // so the caller gets a string whose content is the remote JSON.
            return Request.CreateResponse(HttpStatusCode.OK, jsonOut, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP PUT
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Operator emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var jsonIn = serializer.Serialize(emp);

            // The Id query value comes from emp.OperatorId, so it matches the body and passes the
            // id check in the remote Put.
            string jsonOut = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/Put?Id=" + emp.OperatorId.ToString()), "PUT", jsonIn);

            return Request.CreateResponse(HttpStatusCode.OK, jsonOut, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // WebClient has no dedicated delete method, so the DELETE verb is sent through
            // UploadString with an empty body, and the id travels only in the query string.
            string res = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_OperatorController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        #endregion

    }
}
