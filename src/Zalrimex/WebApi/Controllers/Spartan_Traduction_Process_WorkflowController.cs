using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Net.Http;
using System.Net;

using Zalrimex.Services.Spartan_Traduction_Process_Workflow;
using Zalrimex.Core.Classes.Spartan_Traduction_Process_Workflow;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;
using System.Web.Script.Serialization;
using Zalrimex.WebApi;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Kept out of the API explorer, so help pages omit these actions; routes still resolve.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Traduction_Process_WorkflowController : BaseApiController
    {
        ISpartan_Traduction_Process_WorkflowService service;
        public string baseApi;
        /// <summary>
        /// Static, and every constructor writes it, so one value is shared by all instances; the
        /// tunnel actions append their action names to it.
        /// </summary>
        public static String ApiControllerUrl { get; set; }

        public Spartan_Traduction_Process_WorkflowController(ISpartan_Traduction_Process_WorkflowService service)
        {
            this.service = service;
            // If DBBaseURL is absent the indexer yields null and ToString throws, failing
            // construction. The value is joined directly to ApiControllerUrl, so it needs a
            // trailing slash.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Traduction_Process_Workflow";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Traduction_Process_Workflow varSpartan_Traduction_Process_Workflow = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_Workflow, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Traduction_Process_Workflow> varSpartan_Traduction_Process_WorkflowS = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_WorkflowS, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int object_id, int process)
        {
            Spartan_Traduction_Process_WorkflowPagingModel varSpartan_Traduction_Process_WorkflowS = service.ListaSelAll(object_id, process);
            varSpartan_Traduction_Process_WorkflowS.RowCount = varSpartan_Traduction_Process_WorkflowS.RowCount;
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_WorkflowS, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The two ListaSelAll overloads are told apart by query parameter names: object_id with
        /// process binds the one above, startRowIndex with maximumRows binds this one.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Traduction_Process_WorkflowPagingModel varSpartan_Traduction_Process_WorkflowS = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Counted from the filter alone, so RowCount reports all matching rows whatever the
            // window: 45 matches with startRowIndex 40 and maximumRows 10 still give RowCount 45.
            varSpartan_Traduction_Process_WorkflowS.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_WorkflowS, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Traduction_Process_Workflow> varSpartan_Traduction_Process_WorkflowS = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_WorkflowS, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Traduction_Process_Workflow> varSpartan_Traduction_Process_WorkflowS = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Traduction_Process_WorkflowS, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Traduction_Process_Workflow varSpartan_Traduction_Process_Workflow)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                // Only ServiceException is turned into a 500 with its message; other exceptions
                // escape the action. The catch returns, so a 200 always holds the service result
                // rather than the "-1" seed.
                try
                {
                    result = Convert.ToString(service.Insert(varSpartan_Traduction_Process_Workflow));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects the messages of every invalid property into a single list for the 400
                // body.
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Traduction_Process_Workflow varSpartan_Traduction_Process_Workflow)
        {
            // An id that differs from the body's Clave also takes the 400 branch; with an
            // otherwise valid model the list returned is empty.
            if (ModelState.IsValid && id == varSpartan_Traduction_Process_Workflow.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Traduction_Process_Workflow));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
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
        /// No [Authorize] on tunnel actions: the supplied user and password become an
        /// authentication header for a call to the matching authorized action through baseApi. A
        /// failing status from that call is thrown as a WebException.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient client = new System.Net.WebClient { Headers = headers };
            string ReturnedData = client.DownloadString(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/GetAll");

            JavaScriptSerializer js = new JavaScriptSerializer();
            List<Spartan_Traduction_Process_Workflow> emps = js.Deserialize<List<Spartan_Traduction_Process_Workflow>>(ReturnedData);
            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            System.Net.WebClient client = new System.Net.WebClient { Headers = headers };
            string ReturnedData = client.DownloadString(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer js = new JavaScriptSerializer();
            Spartan_Traduction_Process_Workflow emps = js.Deserialize<Spartan_Traduction_Process_Workflow>(ReturnedData);
            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8; the rest decode with WebClient's default encoding. The
            // downloaded text is passed back as text/plain, unparsed.
            System.Net.WebClient client = new System.Net.WebClient { Headers = headers, Encoding = System.Text.Encoding.UTF8 };
            // Where and Order are appended only when non-empty and are escaped so characters like
            // spaces, '=' and '&' stay inside one value: "a = 1" is sent as "a%20%3D%201". Their
            // capitalised names bind to where and order because query binding is case-insensitive.
            string ReturnedData = client.DownloadString(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            System.Net.Http.HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(ReturnedData, System.Text.Encoding.UTF8, "text/plain");
            return (response);
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Traduction_Process_Workflow emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            var parameters = js.Serialize(emp);
            // The remote body comes back as plain text and is then encoded as a JSON string again
            // by CreateResponse.
            string response = client.UploadString(new System.Uri(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/Post"), "POST", parameters);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Traduction_Process_Workflow emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            // Content-Type has to be set after this line, which swaps in a new header collection.
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer js = new JavaScriptSerializer();
            var parameters = js.Serialize(emp);
            // Taking the query Id from emp.Clave keeps it equal to the body's key, which Put
            // requires.
            string response = client.UploadString(new System.Uri(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", parameters);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // WebClient offers no delete method; UploadString with the DELETE verb and an empty
            // body performs the request.
            string response = client.UploadString(new System.Uri(this.baseApi + Spartan_Traduction_Process_WorkflowController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


    }
}
