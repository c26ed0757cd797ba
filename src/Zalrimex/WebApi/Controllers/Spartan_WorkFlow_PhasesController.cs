/*
 * Handles create, read, update, delete and paged listing of Spartan_WorkFlow_Phases records keyed
 * by an int id. The authorized actions call the injected service directly and return JSON. The
 * tunnel actions are not marked [Authorize]; each one takes a user and password, turns them into
 * authentication headers, and calls the matching authorized action over HTTP at baseApi joined
 * with ApiControllerUrl. The constructor fills both of those values, and every tunnel URL depends
 * on them.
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

    using Zalrimex.Core.Classes.Spartan_WorkFlow_Phases;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Spartan_WorkFlow_Phases;


    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_PhasesController : BaseApiController
    {
        /// <summary>
        /// Service that runs every read and write for the authorized actions; the tunnel actions go
        /// over HTTP instead of using it.
        /// </summary>
        private ISpartan_WorkFlow_PhasesService service;

        /// <summary>
        /// Taken from the DBBaseURL app setting and joined with no separator to ApiControllerUrl,
        /// so it has to end with a slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static and shared by all instances; every construction assigns the same route prefix
        /// again before the tunnel actions use it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service"></param>
        public Spartan_WorkFlow_PhasesController(ISpartan_WorkFlow_PhasesService service)
        {
            this.service = service;
            // A missing DBBaseURL key makes AppSettings return null, and ToString then throws, so
            // no instance can be created and no action of this controller can run.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_WorkFlow_Phases";
        }

        #region HTTP Actions

        /// <summary>
        /// HTTP GET
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The entity from GetByKey is sent with status 200 whatever it is, so an unknown id
            // gets no distinct status here.
            Zalrimex.Core.Classes.Spartan_WorkFlow_Phases.Spartan_WorkFlow_Phases objSpartan_WorkFlow_Phases = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, objSpartan_WorkFlow_Phases, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_WorkFlow_Phases> lstSpartan_WorkFlow_Phases = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Phases, Configuration.Formatters.JsonFormatter);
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
            Spartan_WorkFlow_PhasesPagingModel objSpartan_WorkFlow_PhasesListPagingModel = null;

            objSpartan_WorkFlow_PhasesListPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled by a second service call that gets only the where filter, so it
            // holds the number of all matching rows while the model's page holds at most
            // maximumRows of them.
            objSpartan_WorkFlow_PhasesListPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, objSpartan_WorkFlow_PhasesListPagingModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_WorkFlow_Phases> lstSpartan_WorkFlow_Phases = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Phases, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP Get SelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings from the query string reach the service exactly as
            // received, with no check in this action.
            IList<Spartan_WorkFlow_Phases> lstSpartan_WorkFlow_Phases = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Phases, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        /// <param name="varSpartan_WorkFlow_Phases"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Phases varSpartan_WorkFlow_Phases)
        {
            // Validation failures bypass the service and answer 400 with the collected messages.
            if (ModelState.IsValid)
            {
                string key = "-1";

                try
                {
                    // Insert's return value is converted to text and serialized as a JSON string,
                    // so a new key of 7 reaches the client as "7" in quotes.
                    key = Convert.ToString(service.Insert(varSpartan_WorkFlow_Phases));
                }
                catch (ServiceException ex)
                {
                    // ServiceException is the only type turned into a 500 here, with its message
                    // as the body; other exceptions propagate.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, key, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// HTTP PUT
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varSpartan_WorkFlow_Phases"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_WorkFlow_Phases varSpartan_WorkFlow_Phases)
        {
            // The update runs only when the model is valid and the route id equals the body's
            // PhasesId; either failure leads to the same 400 response.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Phases.PhasesId)
            {
                string k = "-1";

                try
                {
                    k = Convert.ToString(service.Update(varSpartan_WorkFlow_Phases));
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
        public HttpResponseMessage Delete(int id)
        {
            string k = "-1";

            try
            {
                // The service's delete result is converted to a string and returned with status
                // 200 unless a ServiceException occurs.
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
            // The header collection TokenManager builds from the credentials replaces any headers
            // the client already had.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The remote GetAll is reached through the configured base address; a failed or
            // non-success response makes DownloadString throw WebException, which is not caught
            // here.
            string content = client.DownloadString(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The downloaded JSON is deserialized into entities and serialized again by the
            // response formatter, so the caller sees GetAll's list shape.
            List<Spartan_WorkFlow_Phases> lstSpartan_WorkFlow_Phases = serializer.Deserialize<List<Spartan_WorkFlow_Phases>>(content);

            return Request.CreateResponse(HttpStatusCode.OK, lstSpartan_WorkFlow_Phases, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP GET
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id goes in the query string of the remote Get, and its single-entity JSON passes
            // through the same deserialize and reserialize step as the list above.
            string content = client.DownloadString(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Spartan_WorkFlow_Phases emp = serializer.Deserialize<Spartan_WorkFlow_Phases>(content);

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
            // UTF-8 is set for reading the response only in this tunnel action; the other actions
            // keep WebClient's default.
            client.Encoding = Encoding.UTF8;

            // Each filter is escaped with Uri.EscapeDataString and left out when null or empty.
            // For example, startRowIndex 5, maximumRows 20 and Order "Name desc" give
            // ListaSelAll?startRowIndex=5&maximumRows=20&Order=Name%20desc.
            string content = client.DownloadString(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/ListaSelAll?" +
                                                    "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                                                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote paging JSON is forwarded unchanged as UTF-8 text/plain rather than
            // rebuilt from objects.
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
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Phases emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This must follow the Headers assignment above, because that assignment replaces the
            // collection and would erase this value.
            client.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var jsonIn = serializer.Serialize(emp);

            // The entity is sent as the JSON request body, and the remote response text comes back
            // as a plain string.
            string jsonOut = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/Post"), "POST", jsonIn);

            // Because jsonOut is already JSON, JsonFormatter wraps it again as a JSON string, so
            // the caller must decode twice to reach the remote value.
            return Request.CreateResponse(HttpStatusCode.OK, jsonOut, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// HTTP PUT
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Phases emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var jsonIn = serializer.Serialize(emp);

            // The Id in the URL is read from emp.PhasesId, so it matches the body and satisfies
            // the remote Put's id comparison.
            string jsonOut = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/Put?Id=" + emp.PhasesId.ToString()), "PUT", jsonIn);

            return Request.CreateResponse(HttpStatusCode.OK, jsonOut, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // The DELETE verb goes through UploadString with an empty body because WebClient has
            // no delete method; only the query string carries the id.
            string res = client.UploadString(new Uri(baseApi + Spartan_WorkFlow_PhasesController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        #endregion
        
    }
}
