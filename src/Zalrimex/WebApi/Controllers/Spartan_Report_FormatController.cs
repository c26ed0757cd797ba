/*
 * Serves report-format records over HTTP in two ways: the authorized actions call the injected
 * service directly, and the Tunnel actions forward the same requests to another instance of this
 * API. Those forwarded calls go to the configured DBBaseURL plus ApiControllerUrl. They
 * authenticate with headers that TokenManager builds from the user and password passed in. The
 * constructor sets both the base URL and the route before any action runs, so every Tunnel method
 * depends on that setup. Service results are written back as JSON, except ListaSelAllTunnel, which
 * passes the remote body through as plain text.
 */
using Zalrimex.Core.Classes.Spartan_Report_Format;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Report_Format;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using oAuth.WebAPI.Consumer;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Report_FormatController : BaseApiController
    {
        /// <summary>
        /// Injected through the constructor and used by every non-Tunnel action, which do no data
        /// access of their own.
        /// </summary>
        private ISpartan_Report_FormatService service;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        public Spartan_Report_FormatController(ISpartan_Report_FormatService service)
        {
            this.service = service;
            // If the DBBaseURL setting is missing, AppSettings yields null and ToString throws, so
            // the controller cannot be built; the value must end with a slash, because the route
            // is appended with none between them.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static, so one value is shared by all instances of this class; each construction
            // rewrites it to the same route, which the Tunnel methods append to baseApi.
            ApiControllerUrl = "api/Spartan_Report_Format";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Sends back whatever GetByKey returns for the key, with a 200 status in every case.
            Spartan_Report_Format varSpartan_Report_Format = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report_Format, Configuration.Formatters.JsonFormatter);
        }



        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Report_Format> varSpartan_Report_Format = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report_Format, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// ListaSelAll
        /// </summary>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "",string order="")
        {
            // The service builds the requested page, and the total comes from a second call below.
            Spartan_Report_FormatPagingModel objPaging = service.ListaSelAll(startRowIndex, maximumRows, where,order);
            // Replaces RowCount with a count that uses the same filter but no paging, so a client
            // can work out the number of pages; order is not passed because it does not change the
            // count.
            objPaging.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, objPaging, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Report_Format> varSpartan_Report_Format = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report_Format, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Report_Format> varSpartan_Report_Format = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report_Format, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Report_Format varSpartan_Report_Format)
        {
            // Binding and data-annotation checks must pass before the service is called.
            if (ModelState.IsValid)
            {
                string inserted = "-1";
                try
                {                    
                    // Converts the service's insert result to a string, and the client receives it
                    // as a JSON string.
                    inserted = Convert.ToString(service.Insert(varSpartan_Report_Format));
                    return Request.CreateResponse(HttpStatusCode.OK, inserted, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException sx)
                {
                    // Only ServiceException becomes a 500 carrying its message; any other
                    // exception from the service propagates out of the action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sx.Message);
                }
            }
            else
            {
                // Gathers every model error message into a flat sequence that is sent back as the
                // 400 body.
                var message = ModelState.Values
                    .SelectMany(v => v.Errors)
                    .Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Report_Format varSpartan_Report_Format)
        {
            // The route id must equal FormatId in the body. For example, id 5 with FormatId 7 on a
            // valid model gives a 400 with an empty message list, because ModelState holds no
            // errors.
            if (ModelState.IsValid && id == varSpartan_Report_Format.FormatId)
            {
                string inserted = "-1";
                try
                {                    
                    inserted = Convert.ToString(service.Update(varSpartan_Report_Format));
                    return Request.CreateResponse(HttpStatusCode.OK, inserted, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException sx)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sx.Message);
                }
            }
            else
            {
                var message = ModelState.Values
                    .SelectMany(v => v.Errors)
                    .Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
                
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string inserted = "-1";
            try
            {                    
                // There is no model check here; the id goes straight to the service, and the
                // result is returned as a string.
                inserted = Convert.ToString(service.Delete(id));
                return Request.CreateResponse(HttpStatusCode.OK, inserted, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException sx)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sx.Message);
            }
        }

        #region Convert for OracleDBContext to SQLServerDataContext
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // With baseApi "X/", this produces "X/api/Spartan_Report_Format/GetAll", which is the
            // remote GetAll above.
            string uri = this.baseApi + ApiControllerUrl + "/GetAll";
            WebClient client = new WebClient();
            // Assigning Headers replaces the whole collection with the authentication headers for
            // this user and password.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string streamdata = client.DownloadString(uri);
            System.Web.Script.Serialization.JavaScriptSerializer deserialize = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The remote JSON is parsed into entities and then written out again by the JSON
            // formatter. A non-success reply from the remote makes DownloadString throw a
            // WebException instead.
            var spartan_report_format = deserialize.Deserialize<List<Spartan_Report_Format>>(streamdata);

           
            return Request.CreateResponse(HttpStatusCode.OK, spartan_report_format, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string uri = this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);        
            string streamdata =  client.DownloadString(uri);            
            System.Web.Script.Serialization.JavaScriptSerializer deserialize = new System.Web.Script.Serialization.JavaScriptSerializer();
            var spartan_report_format = deserialize.Deserialize<Spartan_Report_Format>(streamdata);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_report_format, Configuration.Formatters.JsonFormatter);
        }

       [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are added only when non-empty and are escaped. For example, 0, 10
            // and Where "Id > 3" give
            // "...ListaSelAll?startRowIndex=0&maximumRows=10&Where=Id%20%3E%203".
            string url = 
                this.baseApi +ApiControllerUrl + "/ListaSelAll?" +
                   "startRowIndex=" + startRowIndex.ToString() +
                  "&maximumRows=" + maximumRows.ToString() +
                ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the remote reply as UTF-8 before it is sent on.
            client.Encoding = System.Text.Encoding.UTF8;
            string streamdata = client.DownloadString(url);
            // The paging JSON is not parsed; it is returned unchanged as text/plain, so RowCount
            // and the rows arrive exactly as the remote sent them.
            var resp = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(streamdata, Encoding.UTF8, "text/plain") };

            return resp;
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Format emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment, which would otherwise replace it, so that the
            // remote binds the JSON body.
            client.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer =
       new System.Web.Script.Serialization.JavaScriptSerializer();

            // The entity is sent as JSON in the request body of the remote Post.
            string upload_data = jsonSerializer.Serialize(emp);

            // The remote reply is not parsed; it goes back as a single JSON string.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", upload_data);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Format emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer =
       new System.Web.Script.Serialization.JavaScriptSerializer();

            string upload_data = jsonSerializer.Serialize(emp);

            // The id in the query is taken from the entity's own FormatId, so the remote Put's
            // check that the id matches the body passes.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put"
                + "?Id=" + emp.FormatId.ToString()),"PUT", upload_data);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            
            // Sends a DELETE with an empty body to the remote Delete, which reads only the id in
            // the query.
            string response = client.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete"
                + "?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion


    }
}
