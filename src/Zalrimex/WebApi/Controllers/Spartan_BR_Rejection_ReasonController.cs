/*
 * Exposes one record type, keyed by an int, over HTTP in two ways. The [Authorize] actions call
 * the injected service directly and return its results as JSON. Post, Put and Delete return the
 * service result converted to a string. The Tunnel actions carry no [Authorize]; they turn a user
 * and password into authentication headers and repeat the matching call over HTTP against the
 * api/Spartan_BR_Rejection_Reason route at a base address read from configuration. They rely on
 * the constructor having set baseApi and ApiControllerUrl before any action runs.
 */
using Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason;
using Zalrimex.Services.Spartan_BR_Rejection_Reason;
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
    /// Keeps every action of this controller out of the generated API description, while the routes
    /// themselves still answer requests.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Rejection_ReasonController : BaseApiController
    {

        /// <summary>
        /// Injected through the constructor; every non-tunnel action reads and writes data only
        /// through it.
        /// </summary>
        Zalrimex.Services.Spartan_BR_Rejection_Reason.ISpartan_BR_Rejection_ReasonService service;


        //DANG_LAYOUT_INICIO
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances, but each construction writes the same constant
        /// to it. Tunnel URLs are built as baseApi + ApiControllerUrl with no separator, so the
        /// configured base address must end with a slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }



        public Spartan_BR_Rejection_ReasonController(ISpartan_BR_Rejection_ReasonService service)
        {
            this.service = service;
            // AppSettings returns null for a missing key, so a missing DBBaseURL setting makes
            // ToString throw and the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Rejection_Reason";

        }

        //DANG_LAYOUT_FIM



        [Authorize]
        public HttpResponseMessage Get(int id)
        {

            //DANG_LAYOUT_INICIO
            var Spartan_BR_Rejection_Reason = service.GetByKey(id, false);
            // The status is 200 whenever the service call returns, and the body is whatever object
            // it gave back.
            return Request.CreateResponse<Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason>(HttpStatusCode.OK, Spartan_BR_Rejection_Reason, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]

        public HttpResponseMessage GetAll()
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Rejection_Reasons = service.SelAll(false);
            // Both GetAll overloads share the name; the action is chosen by whether where and
            // order are present in the query string.
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason>>(HttpStatusCode.OK, Spartan_BR_Rejection_Reasons, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Rejection_ReasonsQry = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count is given only the where filter, not startRowIndex or maximumRows, so
            // RowCount is the total number of matching rows and not the size of the returned page.
            // A client can use it to work out how many pages exist.
            Spartan_BR_Rejection_ReasonsQry.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_ReasonPagingModel>(HttpStatusCode.OK, Spartan_BR_Rejection_ReasonsQry, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]

        public HttpResponseMessage GetAllComplete()
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Rejection_Reasons = service.SelAllComplete(false);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason>>(HttpStatusCode.OK, Spartan_BR_Rejection_Reasons, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        /// <summary>
        /// Passes the caller's where and order text straight to the service, along with the same
        /// false flag the other reads use.
        /// </summary>
        [Authorize]

        public HttpResponseMessage GetAll(string where, string order)
        {
            //DANG_LAYOUT_INICIO
            var Spartan_BR_Rejection_Reasons = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason>>(HttpStatusCode.OK, Spartan_BR_Rejection_Reasons, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM

        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason varSpartan_BR_Rejection_Reason)
        {

            //DANG_LAYOUT_INICIO
            if (ModelState.IsValid)
            {
                // The "-1" starting value is replaced as soon as Insert returns. If a
                // ServiceException is thrown, the catch returns before rValue is used.
                string rValue = "-1";
                try
                {
                    rValue = Convert.ToString(service.Insert(varSpartan_BR_Rejection_Reason));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 carrying its message; any other
                    // exception type propagates out of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse<string>(HttpStatusCode.OK, rValue, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every invalid field into one list of messages, which
                // becomes the body of the 400 response.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
            //DANG_LAYOUT_FIM
        }

        /// <summary>
        /// Two checks must pass before Update runs: the model must be valid, and the route id must
        /// equal the body's Key_Rejection_Reason. If only the ids differ, ModelState holds no
        /// errors, so the 400 body is an empty list.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Spartan_BR_Rejection_Reason.Spartan_BR_Rejection_Reason varSpartan_BR_Rejection_Reason)
        {


            //DANG_LAYOUT_INICIO
            if (ModelState.IsValid && id == varSpartan_BR_Rejection_Reason.Key_Rejection_Reason)
            {
                string rValue = "-1";
                try
                {
                    rValue = Convert.ToString(service.Update(varSpartan_BR_Rejection_Reason));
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
        public HttpResponseMessage Delete(int id)
        {
            //DANG_LAYOUT_INICIO
            string rValue = "-1";
            try
            {
                // The id goes straight to the service; the response is 200 with the service result
                // as a string unless a ServiceException is thrown.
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
            // Sends GET to the GetAll action under the configured base address, using headers
            // built from the caller's credentials.
            string rValue = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer ser = new JavaScriptSerializer();
            // The downloaded JSON is parsed into typed objects and then serialized again by the
            // JSON formatter, rather than relayed as raw text.
            List<Spartan_BR_Rejection_Reason> Spartan_BR_Rejection_Reasons = ser.Deserialize<List<Spartan_BR_Rejection_Reason>>(rValue);
            return Request.CreateResponse<List<Spartan_BR_Rejection_Reason>>(HttpStatusCode.OK, Spartan_BR_Rejection_Reasons, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // The query key id matches the parameter name of Get(int id), so the remote call binds
            // to that action.
            string rValue = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer ser = new JavaScriptSerializer();
            Spartan_BR_Rejection_Reason Spartan_BR_Rejection_Reason = ser.Deserialize<Spartan_BR_Rejection_Reason>(rValue);
            return Request.CreateResponse<Spartan_BR_Rejection_Reason>(HttpStatusCode.OK, Spartan_BR_Rejection_Reason, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }




        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            //DANG_LAYOUT_INICIO

            WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 decoding; the other tunnels keep the client's default
            // encoding.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are added only when non-empty and are percent-escaped. For example,
            // Where "Id = 5" is sent as Id%20%3D%205. Paging values are always sent.
            string rValue = client.DownloadString(baseApi
            + ApiControllerUrl + "/ListaSelAll?"
            + "startRowIndex=" + startRowIndex.ToString()
            + "&maximumRows=" + maximumRows.ToString()
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
            + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote page JSON, including RowCount, is relayed untouched as text/plain instead
            // of being parsed.
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(rValue, System.Text.Encoding.UTF8, "text/plain");
            return response;
            //DANG_LAYOUT_FIM
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Rejection_Reason emp, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This overrides whatever Content-Type the token headers carried, so the remote Post
            // reads the body as JSON.
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string data = ser.Serialize(emp);
            // The remote reply is wrapped as a JSON string, so callers receive the inserted result
            // quoted rather than as a number.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Post")), "POST", data);
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Rejection_Reason emp, string user, string password)
        {

            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string data = ser.Serialize(emp);
            // The route id is taken from the entity's own Key_Rejection_Reason, so the id equality
            // check in Put passes for this request.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Put?Id=" + emp.Key_Rejection_Reason.ToString())), "PUT", data);
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM


        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            //DANG_LAYOUT_INICIO
            var client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Issues DELETE through UploadString with an empty body; the id travels only in the
            // query string.
            var response = client.UploadString(new Uri((baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString())), "DELETE", "");
            return Request.CreateResponse<string>(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            //DANG_LAYOUT_FIM
        }


    }
}
