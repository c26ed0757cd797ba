/*
 * Serves create, read, update and delete endpoints for Spartan_BR_Action_Param_Type records, and
 * adds "tunnel" actions that call those same endpoints again over HTTP. The authorized CRUD
 * actions pass each request to the injected service and wrap its result in a JSON response. They
 * turn ServiceException into 500 and an invalid model into 400. The tunnel actions carry no
 * Authorize attribute: each builds authentication headers from the given user and password, calls
 * this controller's own route under the configured base URL with WebClient, and passes the reply
 * back. Both kinds of action rely on the constructor having set baseApi and ApiControllerUrl.
 */
using Zalrimex.Core.Classes.Spartan_BR_Action_Param_Type;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Action_Param_Type;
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

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Spartan_BR_Action_Param_Type Web API controller class. Implements GET GET(Id), GET(), LIST(), POST, PUT, DELETE (Id) and CUSTOM REST methods.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Action_Param_TypeController : BaseApiController
    {
        #region Service Delcarations
        /// <summary>
        /// Injected for each controller instance; every CRUD action goes through it, while the
        /// tunnel actions never use it.
        /// </summary>
        private ISpartan_BR_Action_Param_TypeService service;
        /// <summary>
        /// Root URL that the tunnel actions put in front of ApiControllerUrl; the two are joined
        /// with no separator, so the configured value needs a trailing slash to give a well-formed
        /// path.
        /// </summary>
        public string baseApi;

        // check the ApiController base class
        public static string ApiControllerUrl { get; set; }

        #endregion

        #region Constructor

        public Spartan_BR_Action_Param_TypeController(ISpartan_BR_Action_Param_TypeService service)
        {
            this.service = service;
            // If the DBBaseURL key is absent, the indexer yields null and ToString throws, so the
            // controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so every instance of this controller type shares it, and each construction
            // writes the same value into it again.
            ApiControllerUrl = "api/Spartan_BR_Action_Param_Type";
        }

        #endregion


        #region CRUD METHODS

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever the service returns is sent with status 200; this action has no separate
            // not-found branch.
            Spartan_BR_Action_Param_Type spartan_BR_Action_Param_Type = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_BR_Action_Param_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet()]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls are made: one for the page itself, then one for a count that uses
            // the same filter but ignores paging and order. The count goes into RowCount so a
            // caller can work out the number of pages; for example, maximumRows 10 with a count of
            // 35 gives four pages.
            Spartan_BR_Action_Param_TypePagingModel items = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            items.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Action_Param_Type varSpartan_BR_Action_Param_Type)
        {
            // ModelState reflects binding and validation of the posted body; when it fails, only
            // the error message strings are gathered and returned with 400.
            if (this.ModelState.IsValid)
            {
                string ret = "-1";
                try
                {
                    // Whatever Insert returns is turned into a string and sent as JSON; the "-1"
                    // default is replaced whenever Insert returns without throwing.
                    ret = Convert.ToString(this.service.Insert(varSpartan_BR_Action_Param_Type));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is mapped to 500 with its message; any other exception
                    // goes on to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Action_Param_Type varSpartan_BR_Action_Param_Type)
        {
            // The route id must equal the body's ParameterTypeId. For example, id 5 with
            // ParameterTypeId 7 takes the else branch, and because a mismatch adds no model error,
            // that 400 can carry an empty error list.
            if (this.ModelState.IsValid && id == varSpartan_BR_Action_Param_Type.ParameterTypeId)
            {
                string ret = "-1";
                try
                {
                    ret = Convert.ToString(this.service.Update(varSpartan_BR_Action_Param_Type));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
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
            string ret = "-1";
            try
            {
                // Uses the same string result and ServiceException-to-500 mapping as Post and Put.
                ret = Convert.ToString(this.service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }


        #endregion

        #region CUSTOM REST CALLS



        #endregion

        #region TUNNEL METHODS

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();
            // TokenManager turns the user and password into a header collection; the call then
            // passes through the full HTTP stack to this controller's authorized GetAll.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // it is an internal test from server computer to server computer (TUNNEL)
            string data = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The downloaded JSON is parsed into typed objects and serialized again by the JSON
            // formatter. A non-success status from the inner call shows up as a WebException,
            // which is not caught here.
            List<Spartan_BR_Action_Param_Type> items = serializer.Deserialize<List<Spartan_BR_Action_Param_Type>>(data);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // it is an internal test from server computer to server computer (TUNNEL)
            string data = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The single record is deserialized and sent on with status 200, in the same way as
            // the list in GetAllTunnel.
            Spartan_BR_Action_Param_Type item = serializer.Deserialize<Spartan_BR_Action_Param_Type>(data);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Forces UTF-8 decoding of the downloaded text, so non-ASCII characters in the paged
            // data come through intact.
            wc.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped, and each is left out when null or empty. For example,
            // Where "Id=3" is sent as "&Where=Id%3D3", and an empty Order adds nothing, so
            // ListaSelAll uses its "" default.
            string data = wc.DownloadString(baseApi + ApiControllerUrl + 
                    @"/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                    + @"&maximumRows=" + maximumRows.ToString()
                    + (string.IsNullOrEmpty(Where) ? "" : @"&Where=" + Uri.EscapeDataString(Where))
                    + (string.IsNullOrEmpty(Order) ? "" : @"&Order=" + Uri.EscapeDataString(Order)));

            // Unlike the other tunnels, this one passes the reply on word for word as UTF-8
            // text/plain and does not deserialize it.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(data, Encoding.UTF8, "text/plain")
            };
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Action_Param_Type emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set only after Headers has been replaced, because that assignment
            // swaps in a whole new collection.
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer j = new JavaScriptSerializer();
            string DataString = j.Serialize(emp);
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", DataString);
            // The inner response is already JSON text; the JSON formatter sends it again as a
            // string literal wrapping that text.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Action_Param_Type emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer j = new JavaScriptSerializer();
            string DataString = j.Serialize(emp);
            // The query id is taken from the body's ParameterTypeId, so the route id and the body
            // id that Put compares always match.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ParameterTypeId.ToString()), "PUT", DataString);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // DELETE goes through UploadString with an empty body; the inner Delete action binds
            // id from the query string.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
