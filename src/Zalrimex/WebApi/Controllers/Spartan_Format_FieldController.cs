/*
 * Serves create, read, update and delete calls for Spartan_Format_Field records, and offers tunnel
 * actions that forward the same calls to the base address named by DBBaseURL. The core actions
 * call the injected ISpartan_Format_FieldService and return 200 with JSON. They map
 * ServiceException to 500 and failed model validation to 400. Each tunnel action authenticates
 * through headers from TokenManager, calls the matching core route with WebClient and hands back
 * the reply. Tunnel URLs depend on baseApi and the static ApiControllerUrl, so both must be set by
 * the constructor before any action runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Spartan_Format_Field;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Format_Field;
using System.Net.Mail;
using System.Text;
using Zalrimex.Core.Classes.Spartan_User;
// tunnel usings
using System.Net.Http.Headers;
using System.Configuration;
using System.Web.Script.Serialization;
namespace Zalrimex.WebApi.Controllers
{    
    /// <summary>
    /// IgnoreApi set to true hides this controller from ApiExplorer output and from the help pages
    /// built on it.
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettingsAttribute(IgnoreApi = true)] 
    public class Spartan_Format_FieldController : BaseApiController
    {
        #region CORE METHODS
        /// <summary>
        /// One static value is shared by every instance and is rewritten to the same path on each
        /// construction. Tunnel URLs place it right after baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        private Zalrimex.Services.Spartan_Format_Field.ISpartan_Format_FieldService service;

        public string baseApi;
        public Spartan_Format_FieldController(ISpartan_Format_FieldService service)
        {            
            this.service = service;
            // A missing DBBaseURL key makes ToString throw NullReferenceException, so construction
            // fails. The value must end in "/", because "api/Spartan_Format_Field" is appended
            // with no separator.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Format_Field";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The response is 200 with whatever GetByKey returned; this action does not check for
            // an absent record.
            Spartan_Format_Field a = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Pegar todos objetos de Spartan_Format_Field
        /// </summary>
        /// <returns>secure: true, IList<Spartan_Format_Field> </returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Format_Field> listSpartan_Format_Field = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, listSpartan_Format_Field, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Format_FieldPagingModel listSpartan_Format_Field = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled from a separate count over the same filter, without the paging
            // window. For example, with startRowIndex 0, maximumRows 25 and 40 matches, the page
            // holds up to 25 rows and RowCount reads 40.
            listSpartan_Format_Field.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, listSpartan_Format_Field, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Format_Field> listSpartan_Format_Field = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, listSpartan_Format_Field, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Format_Field> listSpartan_Format_Field = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, listSpartan_Format_Field, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Format_Field varSpartan_Format_Field)
        {
            // Insert runs only when model binding and validation succeed; otherwise the reply is
            // 400 with every model-state error message in one flat list.
            if (this.ModelState.IsValid)
            {
                string varid = "-1";
                try
                {
                    // A successful Insert overwrites the "-1" default with its result as a string.
                    // ServiceException becomes 500 with its message, and no other exception type
                    // is caught here.
                    varid = Convert.ToString(service.Insert(varSpartan_Format_Field));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varid, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Format_Field varSpartan_Format_Field)
        {
            // The route id must match FormatFieldId in the body. If the model is valid but the ids
            // differ, for example id 3 with FormatFieldId 4, the reply is 400 carrying an empty
            // error list.
            if (this.ModelState.IsValid && id == varSpartan_Format_Field.FormatFieldId)
            {
                string varid = "-1";
                try
                {
                    varid = Convert.ToString(service.Update(varSpartan_Format_Field));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varid, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string varid = "-1";
            try
            {
                // Delete skips model checks and passes the id directly to the service; its return
                // value comes back as a string.
                varid = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varid, Configuration.Formatters.JsonFormatter);
        }

        #endregion
        
        #region Tunnel Functions
        /// <summary>
        /// No tunnel action has [Authorize]; the forwarded request carries headers that
        /// TokenManager derives from user and password. A non-success downstream status makes
        /// WebClient throw WebException, so the error is not relayed as a response.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This WebClient keeps its default Encoding. The downloaded JSON is turned into
            // records and then written out again by the JSON formatter.
            String result = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");            
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var list = serializer.Deserialize<List<Spartan_Format_Field>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            String result = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());            
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var list = serializer.Deserialize<Spartan_Format_Field>(result);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, String user, String password)
        {
            WebClient webClient = new WebClient();
            // UTF-8 decoding preserves non-ASCII characters in the page text that is relayed
            // unchanged below.
            webClient.Encoding = Encoding.UTF8;
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Where and Order are appended only when non-empty, so the core action otherwise uses
            // its "" defaults. EscapeDataString protects spaces and ampersands in them; for
            // example, Order "x y" becomes "x%20y".
            String result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage result2 = new HttpResponseMessage(HttpStatusCode.OK);
            // The body is returned as the original text with content type text/plain, without
            // deserializing the paging model.
            result2.Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain");
            return result2;
        }
        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Format_Field emp, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is replaced, because the assignment would drop any
            // earlier header. The core Post action needs it to read the JSON body.
            wc.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer js = new JavaScriptSerializer();
            String objSer = js.Serialize(emp);

            String result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", objSer);
            // The downstream text, already a JSON string from Post, is serialized again and so
            // arrives quoted a second time.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Format_Field emp, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            JavaScriptSerializer js = new JavaScriptSerializer();
            String objSer = js.Serialize(emp);

            // The query Id is taken from emp.FormatFieldId, so the core Put's id comparison
            // matches, and only model validation can reject the record.
            String result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.FormatFieldId.ToString()), "PUT", objSer);
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            
            // UploadString issues a DELETE with an empty body; the id is passed in the query
            // string.
            String result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
