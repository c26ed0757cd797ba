using Zalrimex.Services.Spartan_BR_Peer_Review;
using System;
using System.Linq;
using System.Web.Http;
using System.Collections.Generic;
using System.Net; 
using System.Net.Http;
using System.Net.Http.Formatting; 
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http.Description;
using System.Configuration;

/**
* Main Controller For Spartan_BR_Peer_Review.
*/

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Hidden from ApiExplorer, so none of these actions appear in generated API help pages.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Peer_ReviewController : BaseApiController
    {
        /// <summary>
        /// Every non-tunnel action goes through this service. The tunnel actions instead call this
        /// same controller over HTTP.
        /// </summary>
        private Zalrimex.Services.Spartan_BR_Peer_Review.ISpartan_BR_Peer_ReviewService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="service"></param>
        public Spartan_BR_Peer_ReviewController(Zalrimex.Services.Spartan_BR_Peer_Review.ISpartan_BR_Peer_ReviewService service)
        {
            this.service = service;
            // DBBaseURL must be present, or ToString on the null setting throws while the
            // controller is built. It must end with a slash, since it is joined directly, e.g.
            // "base/" + "api/Spartan_BR_Peer_Review" + "/GetAll".
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This is static, so it is reassigned on every construction. All tunnel URLs are built
            // from it.
            ApiControllerUrl = "api/Spartan_BR_Peer_Review";
        }
        /// <summary>
        /// Get the current Spartan_BR_Peer_Review with this Id.
        /// <param name="id">id (pk) Spartan_BR_Peer_Review.</param>
        /// <returns>Spartan_BR_Peer_Review</returns>
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Returns 200 with whatever GetByKey yields; no not-found status is produced here.
            Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review emp = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }
       
        /// <summary>
        /// Get the list of Spartan_BR_Peer_Reviews.
        /// <returns>Spartan_BR_Peer_Review List</returns>
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review> l_Spartan_BR_Peer_Review = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, l_Spartan_BR_Peer_Review, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get the list of Spartan_BR_Peer_Reviews And The Activo.
        /// <param name="startRowIndex">Which row to start listing. null or empty start at zero.</param>
        /// <param name="maximumRows">How many rows to list. null or empty list: SelAll</param>
        /// <param name="where">Filter records default = '' </param>
        /// <param name="order">Order register default = '' </param>
        /// <returns>Spartan_BR_Peer_Review List And The Activo (paging)</returns>
        /// </summary>       
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_ReviewPagingModel pagingModel = new Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_ReviewPagingModel();
            // The where and order strings are passed to the service exactly as received.
            pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount counts all rows matching the same where and ignores paging. For example, 45
            // matches with startRowIndex 20 and maximumRows 10 give a 10-row page and RowCount 45.
            pagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, pagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get the list of Spartan_BR_Peer_Reviews.
        /// <returns>Spartan_BR_Peer_Review List</returns>
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review> l_Spartan_BR_Peer_Review = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, l_Spartan_BR_Peer_Review, this.Configuration.Formatters.JsonFormatter);
        } 

        /// <summary>
        /// Get the list of Spartan_BR_Peer_Reviews with where conditions and order.
        /// <param name="where">Filter records default = '' </param>
        /// <param name="order">Order register default = '' </param>
        /// <returns>Spartan_BR_Peer_Review List</returns>
        /// </summary> 
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review> l_Spartan_BR_Peer_Review = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, l_Spartan_BR_Peer_Review, this.Configuration.Formatters.JsonFormatter);
        } 

        /// <summary>
        /// Create new Spartan_BR_Peer_Review. Occurs furthermore from the model behavior from Database.
        /// <param name="varSpartan_BR_Peer_Review">object Spartan_BR_Peer_Review.</param>
        /// <returns>id (pk) inserted</returns>
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review varSpartan_BR_Peer_Review)
        {
            // Invalid bodies never reach the service; the 400 body lists every model error
            // message.
            if (ModelState.IsValid)
            {
                string result = "-1";
                // Spartan_BR_Peer_ReviewService
                try
                {
                    // Whatever Insert returns is sent as a string, so the JSON body is a quoted
                    // value, e.g. 17 becomes "17".
                    result = Convert.ToString(service.Insert(varSpartan_BR_Peer_Review));
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500 carrying its message. Other exceptions
                    // propagate to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        } 
       
        /// <summary>
        /// Update the current Spartan_BR_Peer_Review register. Occurs furthermore from the model behavior from Database.
        /// <param name="id">id (pk) Spartan_BR_Peer_Review.</param>
        /// <param name="varSpartan_BR_Peer_Review">object Spartan_BR_Peer_Review.</param>
        /// <returns>status</returns>
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review varSpartan_BR_Peer_Review)
        {
            // The route id must equal Key_Peer_Review, so a request cannot update a row other than
            // the one named in its URL.
            if (ModelState.IsValid && id == varSpartan_BR_Peer_Review.Key_Peer_Review)
            {
                // Spartan_BR_Peer_ReviewService
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_BR_Peer_Review));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes by key. A ServiceException gives 500 with its message; otherwise the response is
        /// 200 with Delete's result as a string.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Spartan_BR_Peer_ReviewService
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        } 

        /// <summary> All these methods have a tunnel. Collect all Spartan_BR_Peer_Reviews or Create get/post delete or update Spartan_BR_Peer_Reviews passing on credentials. </summary>
       
        /// <summary> Collect all Spartan_BR_Peer_Reviews passing on credentials. </summary>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            /// begin passing credentials
            System.Net.WebClient wc = new System.Net.WebClient();
            // The header is built from user and password. Tunnel actions carry no [Authorize], so
            // authentication happens on the forwarded call to the [Authorize] actions.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            //add header
           
            // consume the data display it and deserializes
            string Spartan_BR_Peer_ReviewString = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The forwarded list is parsed by JavaScriptSerializer and written again by the JSON
            // formatter. A non-success reply makes DownloadString throw WebException, which is not
            // caught here.
            System.Collections.Generic.List<Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review> l_Spartan_BR_Peer_Review = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<System.Collections.Generic.List<Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review>>(Spartan_BR_Peer_ReviewString);
            return Request.CreateResponse(HttpStatusCode.OK, l_Spartan_BR_Peer_Review, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary> Get the current Spartan_BR_Peer_Review with this Id passing on credentials. </summary>
        /// <param name="id">id (pk) Spartan_BR_Peer_Review.</param>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            /// begin passing credentials
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            //add header
 
            // consume the data display it and deserializes
            string Spartan_BR_Peer_ReviewString = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            // The id is forwarded in the query string, and the single record is re-serialized as
            // in GetAllTunnel.
            Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review emp = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review>(Spartan_BR_Peer_ReviewString);
            return Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary> Get all Spartan_BR_Peer_Review and The Activo passing on credentials. </summary>
        /// <param name="startRowIndex">Which row to start listing. null or empty start at zero.</param>
        /// <param name="maximumRows">How many rows to list. null or empty list: SelAll</param> 
        /// <param name="Where">Filter records default = '' </param>
        /// <param name="Order">Order register default = '' </param>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            /// begin passing credentials
            System.Net.WebClient wc = new System.Net.WebClient();
            // UTF-8 is set below so non-ASCII text in the forwarded page decodes correctly. Where
            // and Order are escaped and omitted when null or empty. Query names bind
            // case-insensitively, so they reach where and order.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            //add header
            wc.Encoding = System.Text.Encoding.UTF8;
            // consume the data display it and deserializes
            string Spartan_BR_Peer_ReviewString = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            //return a string as a message
            var msg = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Spartan_BR_Peer_ReviewString, System.Text.Encoding.UTF8, "text/plain") };
            // The page is passed through as raw text/plain, so RowCount and the rows arrive
            // exactly as the forwarded ListaSelAll wrote them.
            return msg;
        }

        /// <summary> Create new Spartan_BR_Peer_Review passing on credentials. </summary>
        /// <param name="emp">Spartan_BR_Peer_Review to create</param>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            //add header
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is assigned, because that assignment replaces the whole
            // collection. Without this header the target's JSON formatter cannot bind the body.
            wc.Headers["Content-Type"] = "application/json";
            // begin sending the data as a serialized object
            string partJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            //display result
            string empString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", partJson);
            // The forwarded reply is already JSON text, so wrapping it again yields a JSON string
            // that contains JSON.
            return Request.CreateResponse(HttpStatusCode.OK, empString, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary> Put the current Spartan_BR_Peer_Review register passing on credentials. </summary>
        /// <param name="emp">Spartan_BR_Peer_Review to update</param>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Spartan_BR_Peer_Review.Spartan_BR_Peer_Review emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            //add header
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Must follow the Headers assignment for the same reason as in PostTunnel.
            wc.Headers["Content-Type"] = "application/json";
            // begin sending the data as a serialized object
            string partJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            //display result
            string empString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Key_Peer_Review.ToString()), "PUT", partJson);

            // The URL id is taken from Key_Peer_Review, so the forwarded Put's id check always
            // matches the body.
            return Request.CreateResponse(HttpStatusCode.OK, empString, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary> Delete the current Spartan_BR_Peer_Review register passing on credentials. </summary>
        /// <param name="id">id (pk) Spartan_BR_Peer_Review.</param>
        /// <param name="user">User for Basic Authentication</param>
        /// <param name="password">Password for Basic Authentication</param>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            //add header
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            //display result
            string empString = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            // DELETE is sent with an empty body; the key travels only in the query string.
            return Request.CreateResponse(HttpStatusCode.OK, empString, this.Configuration.Formatters.JsonFormatter);
        }
    }
}
