/*
 * Exposes Web API endpoints for Spartan_WorkFlow_Phase_Type records in two groups. The authorized
 * endpoints pass each request to the injected ISpartan_WorkFlow_Phase_TypeService and wrap its
 * result in a JSON response. A ServiceException becomes a 500 carrying its message, and an invalid
 * model becomes a 400 listing the validation messages. The tunnel endpoints take a user and
 * password and get request headers for them from TokenManager. They then replay the call over HTTP
 * against the api/Spartan_WorkFlow_Phase_Type routes under the DBBaseURL setting. Every tunnel URL
 * is built from baseApi and the static ApiControllerUrl, which the constructor sets.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_WorkFlow_Phase_Type;
using Zalrimex.Services.Spartan_WorkFlow_Phase_Type;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi = true keeps every action of this controller out of the API explorer, so generated
    /// help pages do not list it.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    /// <summary>
    /// Spartan_WorkFlow_Phase_TypeController
    /// </summary>
    public class Spartan_WorkFlow_Phase_TypeController : BaseApiController
    {
        /// <summary>
        /// Injected once per controller instance; every non-tunnel action reads and writes data
        /// only through this service.
        /// </summary>
        private ISpartan_WorkFlow_Phase_TypeService service;
        
        public string baseApi;
        /// <summary>
        /// Controller Url
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Spartan_WorkFlow_Phase_TypeController Constructor
        /// </summary>
        /// <param name="service"></param>
        public Spartan_WorkFlow_Phase_TypeController(ISpartan_WorkFlow_Phase_TypeService service)
        {
            this.service = service;
            // If the DBBaseURL key is absent, AppSettings returns null and ToString throws, so the
            // controller cannot be constructed at all.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so every instance overwrites it with the same value; tunnel methods rely on
            // it being set before they build a URL.
            ApiControllerUrl = "api/Spartan_WorkFlow_Phase_Type";
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Get (detail)
        /// </summary>
        /// <param name="id">Spartan_WorkFlow_Phase_Type Id to get</param>
        /// <returns>Spartan_WorkFlow_Phase_Type Object</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Get(System.Int16 id)
        {
             // The false argument is passed through unchanged to the service, and whatever it
             // returns for the id is serialized as the body.
             var retorno = service.GetByKey(id, false);
        return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Get (all)
        /// </summary>
        /// <returns>IList<Spartan_WorkFlow_Phase_Type> Object</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
			var retorno = service.SelAll(false);
        return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        }

         /// <summary>
         /// Paged listing: the service returns one page, and a second call counts all rows matching
         /// the same filter so the client can size its pager.
         /// </summary>
         [HttpGet]
        [AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var retorno = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// The count uses the same where text as the page query but ignores startRowIndex and
			// maximumRows. With 45 matching rows and maximumRows 10, the page holds 10 rows and
			// RowCount is 45.
			retorno.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Get (all)
        /// </summary>
        /// <returns>IList<Spartan_WorkFlow_Phase_Type> Object</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            var retorno = service.SelAllComplete(false);
        return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Get (all)
        /// </summary>
        /// <returns>IList<Spartan_WorkFlow_Phase_Type> Object</returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards caller-supplied filter and sort text to the
            // service.
            var retorno = service.SelAll(false, where, order);
        return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Post
        /// </summary>
        /// <param name="varSpartan_WorkFlow_Phase_Type">Spartan_WorkFlow_Phase_Type new value</param>
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_WorkFlow_Phase_Type varSpartan_WorkFlow_Phase_Type)
        {
                // Model binding and validation attributes have already run by now; only a valid
                // model reaches the service.
                if (ModelState.IsValid)
                {
                    string retorno = "-1";
                    try
                    {
                        // The service result is converted to text, so the client receives it as a
                        // JSON string, for example "5" rather than 5.
                        retorno =  Convert.ToString(service.Insert(varSpartan_WorkFlow_Phase_Type));
                    }
                    catch (Zalrimex.Core.Exceptions.Service.ServiceException sex)
                    {
                        // Only ServiceException is mapped to a 500 here; any other exception
                        // escapes to the Web API pipeline.
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
                }
                else
                {
                    // Flattens the messages from every invalid property into one sequence for the
                    // 400 body.
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                    return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
                }
        }

        /// <summary>
        /// Spartan_WorkFlow_Phase_Type Put
        /// </summary>
        /// <param name="id">id of the Spartan_WorkFlow_Phase_Type to update</param>
        /// <param name="varSpartan_WorkFlow_Phase_Type">Spartan_WorkFlow_Phase_Type new value</param>
         [HttpPut]
        [AuthorizeAttribute]
        public HttpResponseMessage Put(short id, Spartan_WorkFlow_Phase_Type varSpartan_WorkFlow_Phase_Type)
        {
            // The route id must equal the body's Phase_TypeId. If the model is valid but the ids
            // differ, the else branch returns 400 with an empty error list, because ModelState
            // holds no errors.
            if (ModelState.IsValid && id == varSpartan_WorkFlow_Phase_Type.Phase_TypeId)
            {
                string retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Update(varSpartan_WorkFlow_Phase_Type));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException sex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

         [HttpDelete]
        [AuthorizeAttribute]
        public HttpResponseMessage Delete(short id)
        {
            string retorno = "-1";
            try
            {
                // The id goes straight to the service; no existence check happens here, so the
                // outcome depends on what the service returns or throws.
                retorno = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException sex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retorno, base.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The tunnel methods carry no AuthorizeAttribute. Authorization comes from the headers
        /// TokenManager builds from the supplied user and password, and WebClient throws a
        /// WebException if the remote call fails.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var emp = WC.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized with JavaScriptSerializer into typed objects, then
            // serialized again below by the Web API JSON formatter.
            var esResult = new JavaScriptSerializer().Deserialize<List<Spartan_WorkFlow_Phase_Type>>(emp);

            return Request.CreateResponse(HttpStatusCode.OK, esResult, base.Configuration.Formatters.JsonFormatter);
        }
        

        /// <summary>
        /// Metodo getTunnel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(Int16 id, string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query value, so id 7 requests
            // ".../api/Spartan_WorkFlow_Phase_Type/Get?id=7".
            var emp = WC.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var esResult = new JavaScriptSerializer().Deserialize<Spartan_WorkFlow_Phase_Type>(emp);
            return Request.CreateResponse(HttpStatusCode.OK, esResult, base.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo ListaSelAllTunnel
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="Where"></param>
        /// <param name="Order"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, string Where, string Order,string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 is set so that non-ASCII text in the remote response decodes correctly into
            // emp.
            WC.Encoding = Encoding.UTF8;
            // Where and Order are escaped and omitted when null or empty, so "a = 1" is sent as
            // "&Where=a%20%3D%201" and an empty Order adds nothing.
            var emp = WC.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : ("&Where=" + Uri.EscapeDataString(Where))) + (string.IsNullOrEmpty(Order) ? "" : ("&Order=" + Uri.EscapeDataString(Order))));
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is passed through verbatim as text/plain rather than deserialized,
            // so RowCount and the rows reach the client exactly as the remote sent them.
            result.Content = new StringContent(emp, Encoding.UTF8, "text/plain");
            return result;
        }

        /// <summary>
        /// Metodo PostTunnel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_WorkFlow_Phase_Type emp, string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            WC.Headers["Content-Type"] = "application/json";
            // The entity is serialized with JavaScriptSerializer, and the Content-Type header set
            // above tells the remote side to read the body as JSON.
            var serializedResult = new JavaScriptSerializer().Serialize(emp);
            var esResult = WC.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedResult);
            // esResult is the raw response text, which is itself JSON. Wrapping it with the JSON
            // formatter encodes it once more as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, esResult, base.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo PutTunnel
        /// </summary>
        /// <param name="emp"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_WorkFlow_Phase_Type emp, string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            WC.Headers["Content-Type"] = "application/json";
            var serializedResult = new JavaScriptSerializer().Serialize(emp);
            // The target id is taken from the body's Phase_TypeId, which keeps the route id equal
            // to the body id that Put requires.
            var esResult = WC.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Phase_TypeId), "PUT", serializedResult);
            return Request.CreateResponse(HttpStatusCode.OK, esResult, base.Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Metodo DeleteTunnel
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int16 id, string user, string password)
        {
            var WC = new WebClient();
            WC.Headers = TokenManager.GetAuthenticationHeader(user, password);
            WC.Headers["Content-Type"] = "application/json";
            // WebClient has no delete helper, so the request is sent through UploadString with the
            // DELETE verb and an empty body.
            var esResult = WC.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, esResult, base.Configuration.Formatters.JsonFormatter);
        }
    }
}
