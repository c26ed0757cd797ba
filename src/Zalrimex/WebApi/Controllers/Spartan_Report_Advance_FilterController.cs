/*
 * Serves Spartan_Report_Advance_Filter records over HTTP through two groups of actions. The
 * [Authorize] actions call the injected ISpartan_Report_Advance_FilterService directly for single
 * reads, list reads, paged reads, insert, update and delete, and reply through the JSON formatter.
 * The *Tunnel actions never touch the service. Each builds a WebClient with headers that
 * TokenManager produces from the supplied user and password, repeats the matching request against
 * baseApi + ApiControllerUrl, and returns what that server answered. Both URL parts are set in the
 * constructor, so every tunnel call depends on the DBBaseURL app setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Report_Advance_Filter;
using Zalrimex.Services.Spartan_Report_Advance_Filter;

namespace Zalrimex.WebApi.Controllers
{
    using System.Web.Http.Description;

    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Report_Advance_FilterController : BaseApiController
    {
        /// <summary>
        /// Injected through the constructor; the non-tunnel actions do all of their data work
        /// through it.
        /// </summary>
        private ISpartan_Report_Advance_FilterService service;
        /// <summary>
        /// Read from the DBBaseURL app setting. Tunnel URLs append ApiControllerUrl to it with no
        /// separator, so the value must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so one value is shared by every instance of this controller; each construction
        /// rewrites it with the same route prefix.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_Report_Advance_FilterController(ISpartan_Report_Advance_FilterService service)
        {
            this.service = service;
            // Calling ToString on a missing setting throws NullReferenceException, so without a
            // DBBaseURL key the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Report_Advance_Filter";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Replies 200 with whatever GetByKey yields; an unknown id is not mapped to 404 here.
            Spartan_Report_Advance_Filter varSpartan_Report_Advance_Filter = service.GetByKey(id, false);
            return Request.CreateResponse<Spartan_Report_Advance_Filter>(HttpStatusCode.OK, varSpartan_Report_Advance_Filter, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Report_Advance_Filter> reportSpartan_Report_Advance_Filterlist = service.SelAll(false);
            return Request.CreateResponse<IList<Spartan_Report_Advance_Filter>>(HttpStatusCode.OK, reportSpartan_Report_Advance_Filterlist, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls: the first fetches one page, and the second counts every row
            // matching the same where filter, ignoring order. The count goes into RowCount, so 45
            // matches with maximumRows 10 still report 45 while the page holds at most 10.
            Spartan_Report_Advance_FilterPagingModel obj = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            obj.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse<Spartan_Report_Advance_FilterPagingModel>(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Report_Advance_Filter> reportSpartan_Report_Advance_Filterlist = service.SelAllComplete(false);
            return Request.CreateResponse<IList<Spartan_Report_Advance_Filter>>(HttpStatusCode.OK, reportSpartan_Report_Advance_Filterlist, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service unchanged.
            IList<Spartan_Report_Advance_Filter> reportSpartan_Report_Advance_Filterlist = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Spartan_Report_Advance_Filter>>(HttpStatusCode.OK, reportSpartan_Report_Advance_Filterlist, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage Post(Spartan_Report_Advance_Filter varSpartan_Report_Advance_Filter)
        {
            // Binding and validation have already run. An invalid model skips the service and goes
            // straight to the 400 branch.
            if (ModelState.IsValid)
            {
                string resultado = "-1";
                try
                {
                        // The catch returns, so reaching the OK response means this assignment
                        // ran; the body is the Insert result as a string, never the initial "-1".
                        resultado = System.Convert.ToString(service.Insert(varSpartan_Report_Advance_Filter));            
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 carrying its message; any other
                    // exception escapes the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the messages of every ModelState entry into one list, so the 400 body
                // is a JSON array of strings without field names.
                var errors = new List<string>();
                foreach (var state in ModelState)
                {
                    foreach (var error in state.Value.Errors)
                    {
                        errors.Add(error.ErrorMessage);
                    }
                }
                var errorResponse = Request.CreateResponse(HttpStatusCode.BadRequest, errors.AsEnumerable());
                return errorResponse;
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Report_Advance_Filter varSpartan_Report_Advance_Filter)
        {
            // A route id that differs from the body's Clave also lands in the else branch. With an
            // otherwise valid model, id=5 and Clave=7 return 400 with an empty array.
            if (ModelState.IsValid && id == varSpartan_Report_Advance_Filter.Clave)
            {
                string resultado = "-1";
                try
                {
                    resultado = System.Convert.ToString(service.Update(varSpartan_Report_Advance_Filter));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = new List<string>();
                foreach (var state in ModelState)
                {
                    foreach (var error in state.Value.Errors)
                    {
                        errors.Add(error.ErrorMessage);
                    }
                }
                var errorResponse = Request.CreateResponse(HttpStatusCode.BadRequest, errors.AsEnumerable());
                return errorResponse;
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string resultado = "-1";
            try
            {
                // The 200 body is the Delete result as a string, following the same pattern as
                // Post and Put.
                resultado = System.Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Carries no [Authorize]. The caller's user and password become authentication headers for
        /// the remote GetAll, whose JSON is deserialized into a list and serialized again for the
        /// reply.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {           

            var client = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            // DownloadString throws WebException when the remote call fails or returns a
            // non-success status, and nothing here catches it.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var returnObj = new JavaScriptSerializer().Deserialize<List<Spartan_Report_Advance_Filter>>(response);

            return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            var client = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            // The id travels as a query value, so the remote Get receives it as its id parameter.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var returnObj = new JavaScriptSerializer().Deserialize<Spartan_Report_Advance_Filter>(response);

            return Request.CreateResponse(HttpStatusCode.OK, returnObj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Encoding is set to UTF-8 so downloaded bytes are decoded as UTF-8 before being
            // passed through.
            var client = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
                , Encoding = Encoding.UTF8
            };
            // Where and Order are appended only when non-empty, each escaped with
            // EscapeDataString. For example, rows 0 and 10 with Where "Clave = 3" give
            // ListaSelAll?startRowIndex=0&maximumRows=10&Where=Clave%20%3D%203.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote paging JSON is passed through unparsed as text/plain instead of being
            // rebuilt through the JSON formatter.
            var res = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain"),
            };

            return res;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Advance_Filter emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced by the TokenManager collection; setting it earlier
            // would be lost when that collection is assigned.
            client.Headers["Content-Type"] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);
            // The remote reply string is encoded again by the JSON formatter, so a JSON reply
            // reaches the client as a quoted JSON string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Advance_Filter emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var json = new JavaScriptSerializer().Serialize(emp);
            // The query id is taken from emp.Clave, which matches the id-equals-Clave check that
            // Put in this controller performs.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString issues the DELETE with an empty body. As in PostTunnel, the remote
            // reply is returned as a JSON string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        
    }
}
