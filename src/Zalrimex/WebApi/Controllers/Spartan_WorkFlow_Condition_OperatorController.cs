using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using Zalrimex.Services.Spartan_WorkFlow_Condition_Operator;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Condition_Operator;
using Zalrimex.Core.Exceptions.Service;
using System.Net.Http.Formatting;
using System.Text;
using System.Net.Http.Headers;
using System.Web.Http.Description;
using oAuth.WebAPI.Consumer;
using System.Dynamic;
/// <summary>
/// Class Spartan_WorkFlow_Condition_OperatorController
/// </summary>
/// <returns></returns>
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from ApiExplorer, so none of these actions appear in generated API documentation.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Condition_OperatorController : BaseApiController
    {
        #region fields

        private ISpartan_WorkFlow_Condition_OperatorService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        #endregion fields

        #region constructors

        public Spartan_WorkFlow_Condition_OperatorController(ISpartan_WorkFlow_Condition_OperatorService service)
        {
            this.service = service;

            // A missing "DBBaseURL" key makes this line throw while the controller is being built.
            // The tunnel methods append "api/..." directly to this value, so it must end with "/".
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This static property is reassigned on every construction. All tunnel URLs are built
            // from it, so it has to match this controller's route prefix.
            ApiControllerUrl = "api/Spartan_WorkFlow_Condition_Operator";


        }

        #endregion constructors

        #region actions

        /// <summary>
        /// select a Spartan_WorkFlow_Condition_Operator
        /// </summary>
        /// <param name="id">Id of the Spartan_WorkFlow_Condition_Operator</param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var Spartan_WorkFlow_Condition_Operator = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_WorkFlow_Condition_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// seleact all Spartan_WorkFlow_Condition_Operator
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Spartan_WorkFlow_Condition_Operator = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_WorkFlow_Condition_Operator, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// select all Spartan_WorkFlow_Condition_Operator with paging
        /// </summary>
        /// <param name="startRowIndex">start row index</param>
        /// <param name="maximumRows">number of rows to get</param>
        /// <param name="where">linq where clause without the "Where" word</param>
        /// <param name="order">linq order by clause without the "Order by" words</param>
        /// <returns></returns>
        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count is taken with the same where clause but without paging, so RowCount is the
            // filtered total, not the page size. For example, 3 rows with maximumRows = 10 out of
            // 23 matches gives RowCount 23.
            model.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// select all Spartan_WorkFlow_Condition_Operators
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Spartan_WorkFlow_Condition_Operators = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_WorkFlow_Condition_Operators, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// select all Spartan_WorkFlow_Condition_Operator filtered and sorted
        /// </summary>
        /// <param name="where">linq where clause without the "Where" word</param>
        /// <param name="order">linq order by clause without the "Order by" words</param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var Spartan_WorkFlow_Condition_Operator = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Spartan_WorkFlow_Condition_Operator, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// insert a Spartan_WorkFlow_Condition_Operator
        /// </summary>
        /// <param name="Spartan_WorkFlow_Condition_Operator"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Condition_Operator varSpartan_WorkFlow_Condition_Operator)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                // Only ServiceException is turned into a 500 carrying its message. Any other
                // exception leaves the action unhandled.
                try
                {
                    result = Convert.ToString(service.Insert(varSpartan_WorkFlow_Condition_Operator));
                }
                catch (ServiceException srvex)
                {
                    // The message string is returned without the JSON formatter, so content
                    // negotiation picks the format.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, srvex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {

                // This flattens the per-property ModelState errors into one list of message
                // strings for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        /// <summary>
        /// update a Spartan_WorkFlow_Condition_Operator
        /// </summary>
        /// <param name="id"></param>
        /// Spartan_WorkFlow_Condition_Operator
        /// <param name="Spartan_WorkFlow_Condition_Operator"></param>
        /// <returns></returns>
        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Spartan_WorkFlow_Condition_Operator varSpartan_WorkFlow_Condition_Operator)
        {
            // The route id must equal the body's Condition_OperatorId. On a mismatch with a valid
            // model, the else branch returns 400 with an empty error list, because ModelState
            // holds no errors.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Condition_Operator.Condition_OperatorId)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_WorkFlow_Condition_Operator));
                }
                catch (ServiceException srvex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, srvex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {

                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException srvex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, srvex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion actions


        #region methods

        /// <summary>
        /// select all Spartan_WorkFlow_Condition_Operator for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string json;
            // The header comes from TokenManager using the supplied user and password. This calls
            // this API's own GetAll over HTTP, and DownloadString throws WebException on a
            // non-success status.
            WebClient wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON is deserialized into the entity type and then serialized again below
            // through the JsonFormatter.
            List<Spartan_WorkFlow_Condition_Operator> ObjectList = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Spartan_WorkFlow_Condition_Operator>>(json);


            return Request.CreateResponse(HttpStatusCode.OK, ObjectList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// select one Spartan_WorkFlow_Condition_Operator for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="id">Spartan_WorkFlow_Condition_Operator id to get</param>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            string json;
            WebClient wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // This calls the Get action by its query-string id against the same base URL.
            json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            Spartan_WorkFlow_Condition_Operator ObjectList = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Spartan_WorkFlow_Condition_Operator>(json);


            return Request.CreateResponse(HttpStatusCode.OK, ObjectList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// select all Spartan_WorkFlow_Condition_Operator with paging for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="startRowIndex">start row index</param>
        /// <param name="maximumRows">number of rows to get</param>
        /// <param name="where">linq where clause without the "Where" word</param>
        /// <param name="order">linq order by clause without the "Order by" words</param>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            string json;
            // Setting UTF8 here makes DownloadString decode the response as UTF-8, which keeps
            // non-ASCII text intact before it is re-wrapped below.
            WebClient wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            // Where and Order are escaped with Uri.EscapeDataString and left out entirely when
            // null or empty, so ListaSelAll falls back to its "" defaults. The body is passed on
            // as raw text/plain JSON without being deserialized.
            json = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
        }


        /// <summary>
        /// inser a Spartan_WorkFlow_Condition_Operator for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Condition_Operator emp, string user, string password)
        {

            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON Content-Type is needed so that the target action's model binder reads the
            // serialized entity from the body.
            wc.Headers["Content-Type"] = "application/json";

            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The target's response text, which is Insert's id converted to a string, is returned
            // wrapped as a JSON string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);



            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// update a Spartan_WorkFlow_Condition_Operator for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Condition_Operator emp, string user, string password)
        {

            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

            // The route id is taken from the body's Condition_OperatorId so that Put's check that
            // the id matches the body passes.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Condition_OperatorId.ToString()), "PUT", json);



            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// delete a Spartan_WorkFlow_Condition_Operator for uses from other services wihtout to pass by all the rote of a server
        /// </summary>
        /// <param name="id">id of emp to delete</param>
        /// <param name="user">crm login username</param>
        /// <param name="password">crm login password</param>
        /// <returns></returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // UploadString with an empty body is used here to issue an HTTP DELETE with the auth
            // header attached.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");



            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion methods

    }
}
