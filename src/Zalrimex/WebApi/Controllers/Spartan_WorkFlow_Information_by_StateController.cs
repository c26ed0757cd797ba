/*
 * Exposes create, read, update, delete and paged listing of Spartan_WorkFlow_Information_by_State
 * records over HTTP. The authorized actions pass each request to the injected service and return
 * its result as JSON. A ServiceException becomes a 500 response, and an invalid model becomes a
 * 400. The Tunnel actions take a user and password, get authentication headers for them, and
 * repeat the call with WebClient against routes of the same names under DBBaseURL plus
 * ApiControllerUrl. Both groups rely on the base address and route that the constructor sets.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Information_by_State;
using Zalrimex.Services.Spartan_WorkFlow_Information_by_State;
using System.Configuration;
using System.Web.Security;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi = true keeps every action of this controller out of the Web API ApiExplorer
    /// description, so help pages built from it do not list them.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Information_by_StateController : BaseApiController
    {
        private ISpartan_WorkFlow_Information_by_StateService service;

        /// <summary>
        /// This is the root that each Tunnel action puts before ApiControllerUrl. The two are
        /// joined with no separator, so the setting must end with a slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// The property is static but set to the same constant by every constructor call, so all
        /// instances and threads see one value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_WorkFlow_Information_by_StateController(ISpartan_WorkFlow_Information_by_StateService service)
        {
            this.service = service;
            // The DBBaseURL app setting must exist, because calling ToString on a missing key
            // throws before the controller can serve anything.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_WorkFlow_Information_by_State";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_WorkFlow_Information_by_State item = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // The service receives the paging and filter arguments unchanged, and this line gets
            // back only the requested page.
            var items = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled by a second query with the same filter but no paging. For
            // example, a request with maximumRows 10 returns at most ten items, while RowCount
            // holds the total number of rows that match where, so the client can work out how many
            // pages there are.
            items.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var items = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_WorkFlow_Information_by_State Spartan_WorkFlow_Information_by_State)
        {
            if (this.ModelState.IsValid)
            {
                // -1 is only a starting value. It is always replaced by the service result or cut
                // short by the catch below.
                string result = "-1";
                try
                {
                    // The service's return value, whatever its type, is turned into a string, so
                    // the JSON body is a string such as "5" and not a number.
                    result = Convert.ToString(this.service.Insert(Spartan_WorkFlow_Information_by_State));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 carrying its message. Any other
                    // exception leaves the action unhandled.
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers every message from every invalid model property into one flat sequence,
                // which becomes the 400 body.
                var errors = 
                    from v in this.ModelState.Values 
                    from error in v.Errors 
                    select error.ErrorMessage;

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_WorkFlow_Information_by_State Spartan_WorkFlow_Information_by_State)
        {
            // The route id must equal the body's Information_by_StateId. If the model is valid but
            // the two differ, the 400 below carries an empty error list.
            if (this.ModelState.IsValid && id == Spartan_WorkFlow_Information_by_State.Information_by_StateId)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(this.service.Update(Spartan_WorkFlow_Information_by_State));
                }
                catch (ServiceException ex)
                {
                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors =
                    from v in this.ModelState.Values
                    from error in v.Errors
                    select error.ErrorMessage;

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model validation. Any id goes to the service, and the service result
            // is returned in the same way as for Post.
            string result = "-1";
            try
            {
                result = Convert.ToString(this.service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            // The header collection from GetAuthenticationHeader replaces the client's headers as
            // a whole, so anything else must be added after this line.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The body is downloaded as text from the remote GetAll route and parsed back into a
            // typed list before it is serialized again by the JSON formatter.
            var s = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var array = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<
                                        System.Collections.Generic.List<Spartan_WorkFlow_Information_by_State>
                                                                                    >(s);
            return this.Request.CreateResponse(HttpStatusCode.OK, array, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var s = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
           
            var array = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Spartan_WorkFlow_Information_by_State>(s);

            return this.Request.CreateResponse(HttpStatusCode.OK, array, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, 
            string Where, string Order, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set here because the downloaded text is passed on to the caller
            // unchanged.
            wc.Encoding = Encoding.UTF8;
// Where and Order are escaped with Uri.EscapeDataString and are added only when they are
// non-empty. For example, startRowIndex 20, maximumRows 10 and an empty Order give a query with
// just those two values plus Where.
var s = wc.DownloadString(
                          baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex +
                          "&maximumRows=" + maximumRows +
                          (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                          (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                                                                                               );
            
            // The remote JSON is returned as plain text without being parsed, so it keeps RowCount
            // and its exact formatting.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(s, System.Text.Encoding.UTF8, "text/plain"),
            };
           
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Information_by_State emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Content-Type is set after the authentication headers have been assigned, so that
            // assignment cannot remove it.
            wc.Headers["Content-Type"] = "application/json";
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

           
                // The remote Post already returns JSON text. Wrapping that string with the JSON
                // formatter again makes the client receive it as a JSON string literal.
                string s = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
             
        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Information_by_State emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            wc.Headers["Content-Type"] = "application/json";
            string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

           
                // The id in the query comes from the body itself, so the remote Put check that the
                // route id matches Information_by_StateId holds for this request.
                string s = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Information_by_StateId), "PUT", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
           
        } 

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            wc.Headers["Content-Type"] = "application/json";

            // UploadString sends the DELETE verb with an empty body, and the remote response text
            // is returned as a JSON string, as in PostTunnel.
            string s = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);

        }
    } 
}
