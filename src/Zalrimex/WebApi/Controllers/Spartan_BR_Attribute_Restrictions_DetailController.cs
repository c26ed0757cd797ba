/*
 * Serves HTTP endpoints that read, page, insert, update and delete restriction detail records by
 * passing each request to the injected service and returning its result as JSON. The "tunnel"
 * actions instead call this same controller's route on the base address read from configuration,
 * using a WebClient whose headers come from the user and password in the query, and relay what
 * comes back. The constructor sets baseApi and the shared ApiControllerUrl, and every tunnel URL
 * is built from those two values.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_BR_Attribute_Restrictions_Detail;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Attribute_Restrictions_Detail;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hides this controller from Web API's ApiExplorer, so its actions are left out of generated
    /// API descriptions.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Attribute_Restrictions_DetailController : BaseApiController
    {
        #region READONLY

        /// <summary>
        /// Injected data service that handles every non-tunnel action; this controller does no data
        /// access of its own.
        /// </summary>
        private readonly ISpartan_BR_Attribute_Restrictions_DetailService service;
        #endregion

        /// <summary>
        /// Prefix for every tunnel URL. ApiControllerUrl is appended with no separator, so the
        /// configured value needs a trailing slash before "api/...".
        /// </summary>
        public string baseApi;
        #region METODOS

        #region CONSTRUCTOR

        /// <summary>
        /// Static, so all instances share it; each constructor assigns the same literal again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Spartan_BR_Attribute_Restrictions_DetailController(ISpartan_BR_Attribute_Restrictions_DetailService service)
        {
            this.service = service;
            // AppSettings gives null for a missing key, so ToString throws and the controller
            // cannot be built without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_BR_Attribute_Restrictions_Detail";
        }
        #endregion

        #region SELECT
        /// <summary>
        /// Get array of Spartan_BR_Attribute_Restrictions_Detail by id
        /// <param name="id">Spartan_BR_Attribute_Restrictions_Detail identificator</param>
        /// <returns>Array of Spartan_BR_Attribute_Restrictions_Detail</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var varSpartan_BR_Attribute_Restrictions_Detail = service.GetByKey(id);
            // The status is OK whatever the service returns, and the JSON formatter is forced
            // instead of content negotiation.
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Attribute_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Get all Spartan_BR_Attribute_Restrictions_Detail
        /// </summary>
        /// <returns>Array of Spartan_BR_Attribute_Restrictions_Detail</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varSpartan_BR_Attribute_Restrictions_Detail = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Attribute_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get abstract of Spartan_BR_Attribute_Restrictions_Detail
        /// </summary>
        /// <returns>Abstraction model of Spartan_BR_Attribute_Restrictions_Detail</returns>
        /// <param name="startRowIndex">Starting row index</param>
        /// <param name="maximumRows">Maximum row by list</param>
        /// <param name="where">Where clause</param>
        /// <param name="order">Order clause</param>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Paging and filtering are passed to the service unchanged; this controller does not
            // validate or restrict startRowIndex, maximumRows, where or order.
            var varSpartan_BR_Attribute_Restrictions_Detail = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a second, unpaged count using the same where filter, so it gives
            // the number of matching rows and not the size of this page.
            varSpartan_BR_Attribute_Restrictions_Detail.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Attribute_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get all Spartan_BR_Attribute_Restrictions_Detail with all foreigns keys
        /// </summary>
        /// <returns>Array of Spartan_BR_Attribute_Restrictions_Detail</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varSpartan_BR_Attribute_Restrictions_Detail = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Attribute_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get array of Spartan_BR_Attribute_Restrictions_Detail with where and order
        /// </summary>
        /// <param name="where">Where clause</param>
        /// <param name="order">Order clause</param>
        /// <returns>Array of Spartan_BR_Attribute_Restrictions_Detail</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varSpartan_BR_Attribute_Restrictions_Detail = service.SelAll(true, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Attribute_Restrictions_Detail, Configuration.Formatters.JsonFormatter);
        }       
        #endregion

        #region INSERT
        /// <summary>
        /// Insert a new Spartan_BR_Attribute_Restrictions_Detail
        /// <param name="varSpartan_BR_Attribute_Restrictions_Detail">Spartan_BR_Attribute_Restrictions_Detail type object</param>
        /// <returns>Key of new Spartan_BR_Attribute_Restrictions_Detail</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_BR_Attribute_Restrictions_Detail varSpartan_BR_Attribute_Restrictions_Detail)
        {
            // ModelState holds the binding and validation results for the posted body; if it is
            // invalid, control skips to the 400 response below.
            if (ModelState.IsValid)
            {
                // This placeholder is overwritten whenever Insert returns. Only ServiceException
                // is caught, so any other exception leaves the action unhandled.
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varSpartan_BR_Attribute_Restrictions_Detail));
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Gathers every validation message from every property into one flat list for the 400
            // body.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
        #endregion

        #region UPDATE             
        /// <summary>
        /// Update a existing Spartan_BR_Attribute_Restrictions_Detail
        /// <param name="id">Spartan_BR_Attribute_Restrictions_Detail identificator</param>
        /// <param name="varSpartan_BR_Attribute_Restrictions_Detail">Spartan_BR_Attribute_Restrictions_Detail type object</param>
        /// <returns>Void</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Attribute_Restrictions_Detail varSpartan_BR_Attribute_Restrictions_Detail)
        {
            // The route id must equal the body's RestrictionId. For example, PUT with id 5 and
            // RestrictionId 7 falls through to a 400, and if the model is otherwise valid the
            // error list is empty.
            if (ModelState.IsValid && (id == varSpartan_BR_Attribute_Restrictions_Detail.RestrictionId))
            {
                var result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_BR_Attribute_Restrictions_Detail));
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Same pattern as Post and Put. The service's return value is converted to a string, and a
        /// ServiceException becomes a 500 carrying its message.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException serviceException)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region TUNNEL

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var wc = new WebClient();
            // Assigning Headers replaces the whole header collection with the one TokenManager
            // builds from the supplied credentials.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls the GetAll action of this same route on the configured base. WebClient throws
            // WebException on a non-success status, so a failing target is not relayed as a
            // response.
            string s = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var serializer = new JavaScriptSerializer();
            var tunel = serializer.Deserialize<List<Spartan_BR_Attribute_Restrictions_Detail>>(s);            

            // Unlike the service actions, no formatter is forced here, so the output format
            // follows the caller's content negotiation.
            var response = Request.CreateResponse<List<Spartan_BR_Attribute_Restrictions_Detail>>(HttpStatusCode.OK, tunel);
            return response;
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended as a query parameter that the target's Get(int id) binds to.
            string s = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var serializer = new JavaScriptSerializer();
            var tunel = serializer.Deserialize<Spartan_BR_Attribute_Restrictions_Detail>(s);           

            var response = Request.CreateResponse<Spartan_BR_Attribute_Restrictions_Detail>(HttpStatusCode.OK, tunel);
            return response;
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {            
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set only here, so non-ASCII text in the paged result is read
            // correctly before it is passed on.
            wc.Encoding = Encoding.UTF8;

            // Where and Order are escaped and are omitted when null or empty, so the target's ""
            // defaults apply. For example, Where "Id = 3" becomes "&Where=Id%20%3D%203".
            string s = wc.DownloadString(baseApi + ApiControllerUrl +  "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            var response = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            // The downloaded body is relayed verbatim as text/plain without being deserialized, so
            // RowCount and the records arrive exactly as the target wrote them.
            response.Content = new StringContent(s, Encoding.UTF8, "text/plain");
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Attribute_Restrictions_Detail emp, string user, string password)
        {

            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced on the line above; setting it earlier
            // would lose it.
            wc.Headers["Content-Type"] = "application/json";
            

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string item = serializer.Serialize(emp);

            string url = "/Post";
            // UploadString returns the target's raw response body, which here is the JSON text of
            // the new key, and that text is wrapped again as a string below.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + url), "POST", item);

            var response = Request.CreateResponse<string>(HttpStatusCode.OK, result);
            return response;
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Attribute_Restrictions_Detail emp, string user, string password)
        {            
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string item = serializer.Serialize(emp);
            
            // The id is taken from the body itself, so the target's check that the route id equals
            // RestrictionId passes.
            string url = "/Put?Id=" + emp.RestrictionId.ToString();
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + url), "PUT", item);
            var response = Request.CreateResponse<string>(HttpStatusCode.OK, result);
            return response;
        }        

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            string url = "/Delete?id=" + id.ToString();
            // DELETE is sent through UploadString with an empty body, and the id travels only in
            // the query string.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + url), "DELETE", "");

            var response = Request.CreateResponse<string>(HttpStatusCode.OK, result);
            return response;
        }

        #endregion

        #endregion
    }
}
