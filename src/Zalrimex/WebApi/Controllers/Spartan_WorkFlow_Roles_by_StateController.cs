/*
 * Exposes create, read, update, delete and paged-query endpoints for
 * Spartan_WorkFlow_Roles_by_State records through ASP.NET Web API. The direct actions pass each
 * request to the injected service and return its result as JSON. Insert, update and delete turn a
 * ServiceException into a 500 response and an invalid model into a 400 response carrying the
 * validation messages. The tunnel actions take a user and password as parameters, get an
 * authentication header for them, and call this same controller's direct actions over HTTP. Their
 * target address comes from the DBBaseURL setting plus ApiControllerUrl, and the constructor sets
 * both before any tunnel call can run.
 */
using Zalrimex.Core.Classes.Spartan_WorkFlow_Roles_by_State;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_WorkFlow_Roles_by_State;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides these routes from Web API's ApiExplorer, so they are left out of generated API
    /// descriptions.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Roles_by_StateController: BaseApiController
    {
        /// <summary>
        /// Every direct action delegates to this injected service; the tunnel actions reach it only
        /// through an HTTP round trip back into this controller.
        /// </summary>
        private ISpartan_WorkFlow_Roles_by_StateService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }


        public Spartan_WorkFlow_Roles_by_StateController(ISpartan_WorkFlow_Roles_by_StateService service)
        {
          
            
            this.service = service;
            // If DBBaseURL is missing, the indexer yields null and ToString throws, so the
            // controller cannot be constructed. The tunnel URLs append "api/..." with no
            // separator, so the setting must end with a slash.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This static property is rewritten with the same constant on every construction and
            // is shared by all instances.
            ApiControllerUrl = "api/Spartan_WorkFlow_Roles_by_State";
        }


        // GET api/Spartan_WorkFlow_Roles_by_State/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result goes back with status 200 whatever the service returns, including when it
            // finds no record.
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        // GET api/Spartan_WorkFlow_Roles_by_State/GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var list = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // For example, startRowIndex=20 and maximumRows=10 ask the service for one page of ten
            // rows, filtered by where and sorted by order.
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count with the same filter, so a client can work out
            // how many pages exist beyond the current one.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Web API chooses this overload over the parameterless GetAll when the query string
        /// supplies where and order.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var list = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        // POST api/Spartan_WorkFlow_Roles_by_State
        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Roles_by_State varSpartan_WorkFlow_Roles_by_State)
        {
            if (ModelState.IsValid)
            {
                string retorno = "-1";
                try
                {
                    // The service's return value is sent back as its string form. Only
                    // ServiceException is caught; any other exception passes out of the action.
                    retorno = Convert.ToString(service.Insert(varSpartan_WorkFlow_Roles_by_State));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the error messages of every invalid model property into one list for
                // the 400 body.
                IEnumerable<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        // PUT api/Spartan_WorkFlow_Roles_by_State/5

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_WorkFlow_Roles_by_State varSpartan_WorkFlow_Roles_by_State)
        {
            // The route id must equal the body's Roles_by_StateId. When the model is valid but the
            // ids differ, this branch returns 400 with an empty error list.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Roles_by_State.Roles_by_StateId)
            {
                string retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Update(varSpartan_WorkFlow_Roles_by_State));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }


                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                IEnumerable<string> errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string retorno = "-1";
            try
            {
                // Same contract as Post and Put: the service result as a string on success, or 500
                // with the exception message.
                retorno = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }


            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        #region tunnel methods

        /// <summary>
        /// helper methods to allow for calling the apis through a browser
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Unlike the direct actions, the tunnel actions have no Authorize attribute. They
            // create a new WebClient per call and build credentials from the query parameters.
            System.Net.WebClient wc = new System.Net.WebClient();

            // Replaces the whole header collection with the one built from user and password, so
            // any header must be added after this assignment.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

             string result = wc.DownloadString(baseApi + ApiControllerUrl + @"/GetAll");

            System.Web.Script.Serialization.JavaScriptSerializer j = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The JSON is parsed into typed objects and then serialized again by Web API's
            // formatter.
            var limits = j.Deserialize<List<Spartan_WorkFlow_Roles_by_State>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, limits, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();

            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Targets the Get action with the id in the query string; the response is deserialized
            // as a single record.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + @"/Get?id=" + id.ToString());


            System.Web.Script.Serialization.JavaScriptSerializer j = new System.Web.Script.Serialization.JavaScriptSerializer();

            var emp = j.Deserialize<Spartan_WorkFlow_Roles_by_State>(result);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

       





        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();

            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // UTF-8 decoding keeps non-ASCII characters in the downloaded JSON intact.
            wc.Encoding = System.Text.Encoding.UTF8;

            // For example, startRowIndex=0, maximumRows=10, an empty Where and Order "Id desc"
            // produce ".../ListaSelAll?startRowIndex=0&maximumRows=10&Order=Id%20desc". An empty
            // filter or sort is left out entirely.
            string result = wc.DownloadString(baseApi + ApiControllerUrl + @"/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + @"&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : @"&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));


            // The downstream body is passed on unparsed as text/plain, so RowCount and the rows
            // reach the caller exactly as the direct action produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Roles_by_State emp, string user, string password)
        {
            System.Net.WebClient wb = new System.Net.WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // This must follow the header assignment above, which would otherwise discard it. It
            // marks the body as JSON so the Post action can bind it.
            wb.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer j = new System.Web.Script.Serialization.JavaScriptSerializer();

            string json = j.Serialize(emp);

            // The reply string, holding the direct action's serialized result, is wrapped again as
            // a JSON string value in this response.
            string ut = wb.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, ut, Configuration.Formatters.JsonFormatter);

        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Roles_by_State emp, string user, string password)
        {
            System.Net.WebClient wb = new System.Net.WebClient();

            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wb.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer j = new System.Web.Script.Serialization.JavaScriptSerializer();

            string json = j.Serialize(emp);

            // The route id is taken from the record itself, so it always matches the body and
            // passes the id check in Put.
            string ut = wb.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Put?Id=" + emp.Roles_by_StateId.ToString()), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, ut, Configuration.Formatters.JsonFormatter);
        }

  

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wb = new System.Net.WebClient();

            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            wb.Headers["Content-Type"] = "application/json";

            // DELETE is sent with an empty body; the id travels only in the query string.
            string ut = wb.UploadString(new Uri(baseApi + ApiControllerUrl + @"/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, ut, Configuration.Formatters.JsonFormatter);


        }





        #endregion tunnel methods


    }
}
