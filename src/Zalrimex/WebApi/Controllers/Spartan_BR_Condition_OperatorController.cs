/*
 * Exposes one entity type over HTTP in two ways. The authorized actions pass straight to the
 * injected service and answer with JSON. The "Tunnel" actions take a user name and password, turn
 * them into an authentication header through TokenManager, and call those same authorized actions
 * over HTTP at a base address read from configuration. The tunnel path therefore leaves this
 * process and reaches the service only through the authorized actions. The constructor fills both
 * parts of that target address, so it runs before any tunnel call.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_BR_Condition_Operator;
using Spartan_EntityFramework_Models = Zalrimex.Core.Classes;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Condition_Operator;
using oAuth.WebAPI.Consumer;
#endregion
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps every action of this controller out of the ApiExplorer description, so generated API
    /// help pages do not list them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Condition_OperatorController : BaseApiController
    {
        private readonly ISpartan_BR_Condition_OperatorService service;
        /// <summary>
        /// Prefix for every tunnel request, taken per instance from the DBBaseURL app setting.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances of this class share it, and each construction rewrites it with
        /// the same value. It has no leading slash, so DBBaseURL must end with one: a base "B/"
        /// yields "B/api/Spartan_BR_Condition_Operator/GetAll".
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_BR_Condition_OperatorController(ISpartan_BR_Condition_OperatorService service)
        {
            this.service = service;
            // AppSettings returns null for a missing key, so without DBBaseURL this ToString
            // throws NullReferenceException and the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Condition_Operator";            
        }

        #region ODATA urls

        /// <param name="query"></param>
        /// <returns></returns>
        public string Get(Spartan_EntityFramework_Models.Spartan_BR_Condition_Operator.Spartan_BR_Condition_Operator query)
        {
            return string.Empty;
        }
        #endregion



        /// <summary>
        /// Answers 200 with whatever the service returns for the short key; this action does no
        /// check for a missing record.
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(short id)
        {
            var ObjRet = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, ObjRet, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var ObjLst = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, ObjLst, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Paged listing. where and order default to empty strings when the query string omits
        /// them, and reach the service unchanged for both the page query and the count.
        /// </summary>
        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex,
                                               int maximumRows,
                                               string where = "",
                                               string order = "")
        {

            var ObjLst = service.ListaSelAll(startRowIndex,
                                             maximumRows,
                                             where, order);

            // RowCount is the number of rows matching the filter, not the size of the page, and
            // comes from a separate count with the same where. For example, 47 matching rows with
            // maximumRows 10 lets a caller show 5 pages.
            ObjLst.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, ObjLst, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var ObjLst = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, ObjLst, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Web API chooses this overload over the parameterless GetAll when the request carries
        /// both where and order values.
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where,
                                          string order)
        {
            var ObjLst = service.SelAll(where, order);
            return Request.CreateResponse(HttpStatusCode.OK, ObjLst, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Spartan_BR_Condition_Operator varSpartan_BR_Condition_Operator)
        {

            // Only a valid bound model reaches the service. Otherwise the caller gets 400 with the
            // flat list of binding and validation messages built below.
            if (ModelState.IsValid)
            {
                string rst = "-1";

                try
                {
                    // The service result is returned in its string form. "-1" is only a starting
                    // value, because every path that answers 200 has overwritten it.
                    rst = System.Convert.ToString(service.Insert(varSpartan_BR_Condition_Operator));

                }
                catch (ServiceException ex)
                {

                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception from the service is not handled here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rst, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every model-state entry into one sequence of messages.
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.HttpPut]
        [System.Web.Http.Authorize]
        public HttpResponseMessage Put(short id, Spartan_BR_Condition_Operator varSpartan_BR_Condition_Operator)
        {
            // The route id must equal the body's ConditionOperatorId. Id 5 with a body holding 7
            // fails this test, and if the model is otherwise valid, the 400 below carries an empty
            // error list.
            if (ModelState.IsValid && id == varSpartan_BR_Condition_Operator.ConditionOperatorId)
            {
                string rst = "-1";

                try
                {
                    rst = System.Convert.ToString(service.Update(varSpartan_BR_Condition_Operator));

                }
                catch (ServiceException ex)
                {

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rst, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values
                             from error in v.Errors
                             select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.HttpDelete]
        [System.Web.Http.Authorize]
        public HttpResponseMessage Delete(short id)
        {
            string rst = "-1";

            try
            {
                // Delete has no model to validate. The service result for the key comes back as a
                // string, and a ServiceException becomes a 500, as in Post and Put.
                rst = System.Convert.ToString(service.Delete(id));

            }
            catch (ServiceException ex)
            {

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rst, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var template = new System.Net.WebClient();
            // Exchanges the caller's user and password for the header that the authorized actions
            // require. The tunnel actions carry no Authorize attribute of their own.
            template.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var item = template.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var json = new JavaScriptSerializer();
            // The remote JSON is parsed with JavaScriptSerializer and then written again through
            // the Web API JSON formatter, so the caller gets re-serialized entities rather than
            // the raw text. If the target answers with a non-success status, DownloadString throws
            // WebException, which this action does not catch.
            var jsonobject = json.Deserialize<List<Spartan_BR_Condition_Operator>>(item);

            return Request.CreateResponse(HttpStatusCode.OK, jsonobject, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            var template = new System.Net.WebClient();
            template.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The key travels in the query string of the authorized Get action, and the single
            // entity in the reply is parsed and re-serialized.
            var item = template.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var json = new JavaScriptSerializer();
            var jsonobject = json.Deserialize<Spartan_BR_Condition_Operator>(item);

            return Request.CreateResponse(HttpStatusCode.OK, jsonobject, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex,
                                                     int maximumRows,
                                                     string Where,
                                                     string Order,
                                                     string user,
                                                     string password)
        {
            // UTF-8 is set so DownloadString decodes the reply as UTF-8 text.
            var client = new System.Net.WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };
                
            // Where and Order are appended only when non-empty, which lets the target fall back to
            // its empty-string defaults. EscapeDataString keeps spaces, quotes or ampersands in a
            // filter inside one query value.
            var json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?"
                                             + "startRowIndex=" + startRowIndex
                                             + "&maximumRows=" + maximumRows
                                             + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                                             + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The reply, RowCount included, is relayed verbatim as text/plain instead of being
            // parsed.
            return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Condition_Operator emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // The entity is serialized here and sent with an explicit JSON content type so the
            // target Post action can bind it from the body.
            var json = new JavaScriptSerializer().Serialize(emp);
            var item = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            // item is the target's raw reply text, which is already JSON. The JSON formatter
            // encodes it once more, so the caller receives it as a quoted string.
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Condition_Operator emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // The query id comes from the entity itself, so it matches the ConditionOperatorId
            // that the target Put compares it with.
            var item = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ConditionOperatorId), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // WebClient offers no plain DELETE helper, so UploadString sends the DELETE verb with
            // an empty body; the reply text is relayed as in PostTunnel.
            var item = client.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
    }
}
