using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Spartan_Report_Presentation_View;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Report_Presentation_View;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Class Spartan_Report_Presentation_ViewController,File Spartan_Report_Presentation_ViewController.cs
    /// Created date 2017-07-10
    /// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Report_Presentation_ViewController : BaseApiController
    {
        private ISpartan_Report_Presentation_ViewService service;
        public string baseApi;
        public static string ApiControllerUrl {
            get; set; }

        /// <summary>
        /// Constructor Spartan_Report_Presentation_ViewController
        /// </summary>
        /// <param name="service">Interface ISpartan_Report_Presentation_ViewService</param>
        public Spartan_Report_Presentation_ViewController(ISpartan_Report_Presentation_ViewService service)
        {
            this.service = service;
            // The DBBaseURL app setting must exist. If the key is missing, the indexer returns
            // null and ToString throws, so the controller cannot be built for any request. Tunnel
            // URIs put ApiControllerUrl straight after this value, so it has to end with a slash.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so all instances share it and each construction sets it again. It has no
            // leading slash; tunnel actions add the action name after it, as in
            // "api/Spartan_Report_Presentation_View" + "/GetAll".
            ApiControllerUrl = "api/Spartan_Report_Presentation_View";
        }

        // GET: api/Spartan_Report_Presentation_View/5
        /// <summary>
        /// Get data from  Spartan_Report_Presentation_View table by id Spartan_Report_Presentation_View
        /// </summary>
        /// <param name="id">PresentationViewId</param>
        /// <returns>HttpResponseMessage Object of Spartan_Report_Presentation_View which is json or string type</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Report_Presentation_View varSpartan_Report_Presentation_View = service.GetByKey(id);
            // The JSON formatter is forced, so the body is JSON whatever the Accept header asks
            // for.
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report_Presentation_View, Configuration.Formatters.JsonFormatter);
        }

        // GET: all data from api/Spartan_Report_Presentation_View
        /// <summary>
        /// Get all records from Spartan_Report_Presentation_View
        /// </summary>
        /// <returns>List of Spartan_Report_Presentation_View Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Report_Presentation_View> lst = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all records from Spartan_Report_Presentation_View with Paging
        /// </summary>
        /// <param name="startRowIndex">Start index</param>
        /// <param name="maximumRows">Page size</param>
        /// <param name="where">Where condition</param>
        /// <param name="order">Order by</param>
        /// <returns>List of Spartan_Report_Presentation_View Object</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where="", string order="")
        {
            var spartan_Report_Presentation_ViewPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // ListaSelAllCount gets only the where filter, not startRowIndex or maximumRows, so
            // RowCount does not depend on which page was asked for.
            spartan_Report_Presentation_ViewPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_Report_Presentation_ViewPagingModel, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Get all records from Spartan_Report_Presentation_View Complete
        /// </summary>
        /// <returns>List of Spartan_Report_Presentation_View Object</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Report_Presentation_View> lst = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all records from Spartan_Report_Presentation_View with condition where and order by
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="order">Order by</param>
        /// <returns>List of Spartan_Report_Presentation_View Object</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Named arguments bind each value to its parameter. Both are strings, so swapping them
            // would still compile.
            IList<Spartan_Report_Presentation_View> lst = service.SelAll(where: where, order: order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        // POST: api/Spartan_Report_Presentation_View
        /// <summary>
        /// Post data from Spartan_Report_Presentation_View
        /// </summary>
        /// <param name="varSpartan_Report_Presentation_View">Object Spartan_Report_Presentation_View</param>
        /// <returns>Key of last row inserted into Spartan_Report_Presentation_View</returns>
		[Authorize]
        public HttpResponseMessage Post(Spartan_Report_Presentation_View varSpartan_Report_Presentation_View)
        {
            // An invalid body skips the insert and falls through to a 400 listing every binding
            // and validation message.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // Whatever key Insert returns is made a string, so the client receives a JSON
                    // string such as "42" with quotes, not a number.
                    result = System.Convert.ToString(service.Insert(varSpartan_Report_Presentation_View));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }

            // Gathers the errors of every property into one flat list of message strings.
            var errors = ModelState.Values.SelectMany(v => v.Errors)
                .Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        // PUT: api/Spartan_Report_Presentation_View/5
        /// <summary>
        /// Put data from Spartan_Report_Presentation_View
        /// </summary>
        /// <param name="id">PresentationViewId</param>
        /// <param name="varSpartan_Report_Presentation_View">Object Spartan_Report_Presentation_View</param>
        /// <returns>Afected row in database Spartan_Report_Presentation_View</returns>
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Report_Presentation_View varSpartan_Report_Presentation_View)
        {

            // The route id must equal the body's PresentationViewId. When only the ids differ,
            // ModelState holds no errors, so the 400 body is an empty list.
            if (ModelState.IsValid && id == varSpartan_Report_Presentation_View.PresentationViewId)
            {
                string result = "-1";
                try
                {
                    result = System.Convert.ToString(service.Update(varSpartan_Report_Presentation_View));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

            }

            var errors = ModelState.Values.SelectMany(v => v.Errors)
                .Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);

        }

		/// <summary>
		/// No model check here; the id from the route or query string goes straight to the service.
		/// </summary>
		[Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = System.Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all data from Spartan_Report_Presentation_View tunnel connection
        /// </summary>
        /// <param name="user">string</param>
        /// <param name="password">string</param>
        /// <returns>List Object of Spartan_Report_Presentation_View</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            /// Read from tunnel connection
            WebClient client = new WebClient();
            // The tunnel actions carry no [Authorize]. TokenManager turns the caller's user and
            // password into headers for the request sent to the host named by DBBaseURL.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security

            string uri = this.baseApi + ApiControllerUrl + "/GetAll";

            // DownloadString blocks and throws WebException on a failed status. Nothing here
            // catches it.
            var json = client.DownloadString(uri);
            // The JSON is turned into objects and back, so only properties the model class
            // declares reach the caller.
            List<Spartan_Report_Presentation_View> lst = new JavaScriptSerializer().Deserialize<List<Spartan_Report_Presentation_View>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Get data by id from Spartan_Report_Presentation_View tunnel connection
        /// </summary>
        /// <param name="id">Pk</param>
        /// <param name="user">string</param>
        /// <param name="password">string</param>
        /// <returns>Object of Spartan_Report_Presentation_View</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            /// Read from tunnel connection
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security

            var uri = this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();

            var json = client.DownloadString(uri);
            Spartan_Report_Presentation_View emp = new JavaScriptSerializer().Deserialize<Spartan_Report_Presentation_View>(json);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Get all data from Spartan_Report_Presentation_View tunnel connection with paging
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="Where"></param>
        /// <param name="Order"></param>
        /// <param name="user">string</param>
        /// <param name="password">string</param>
        /// <returns>List Object of Spartan_Report_Presentation_View</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            /// Read from tunnel connection
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security
            // WebClient decodes the response text with this encoding; UTF-8 keeps non-ASCII
            // characters in the listed rows intact.
            client.Encoding = Encoding.UTF8;

            string uri = this.baseApi + ApiControllerUrl + "/ListaSelAll?";
            uri += "startRowIndex=" + startRowIndex.ToString();
            uri += "&maximumRows=" + maximumRows.ToString();
            // Where and Order are left off when null or empty, so the remote action uses its empty
            // defaults. Escaping keeps spaces, = and & inside a filter from splitting the query:
            // "Id = 5" is sent as "Id%20%3D%205".
            uri += string.IsNullOrEmpty(Where) ? "" : "&Where=" + System.Uri.EscapeDataString(Where);
            uri += string.IsNullOrEmpty(Order) ? "" : "&Order=" + System.Uri.EscapeDataString(Order);
            var json = client.DownloadString(uri);
            // The remote JSON, RowCount included, passes through unparsed as text/plain, so
            // callers must parse the body themselves.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };

        }

        /// <summary>
        /// Post a new data Spartan_Report_Presentation_View tunnel connection
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Presentation_View emp, string user, string password)
        {
            ///Write to tunnel connection
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security
            // Makes the remote Post read the body as JSON.
            client.Headers["Content-Type"] = "application/json";
            var jsonPOST = new JavaScriptSerializer().Serialize(emp);

            var uri = this.baseApi + ApiControllerUrl + @"/Post";
            // The reply is the remote Post's raw body, already JSON text such as "42" in quotes.
            // Wrapping it again yields a JSON string that contains those quotes.
            string response = client.UploadString(new System.Uri(uri), "POST", jsonPOST);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Put data from Spartan_Report_Presentation_View tunnel connection
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Affected row in Spartan_Report_Presentation_View</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Presentation_View emp, string user, string password)
        {
            ///Write to tunnel connection
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security
            client.Headers["Content-Type"] = "application/json";
            var jsonPOST = new JavaScriptSerializer().Serialize(emp);

            // The id is taken from the body itself, so the remote Put's check that route id and
            // PresentationViewId agree always passes.
            var uri = this.baseApi + ApiControllerUrl + @"/Put?Id=" + emp.PresentationViewId.ToString();

            string response = client.UploadString(new System.Uri(uri), "PUT", jsonPOST);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Delete data by id from Spartan_Report_Presentation_View tunnel connection
        /// </summary>
        /// <param name="id">Pk</param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns>Affected row in Spartan_Report_Presentation_View</returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            ///Write to tunnel connection
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); ///Security
            client.Headers["Content-Type"] = "application/json";
            var uri = this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            // WebClient has no delete helper, so UploadString sends the DELETE verb with an empty
            // body.
            string response = client.UploadString(new System.Uri(uri), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

    }
}
