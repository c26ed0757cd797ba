/*
 * Serves Spartan_Bitacora_SQL records with the same service-backed pattern, adding Delete. Insert
 * and update ids come back as strings. A Tunnels region adds actions that call this same
 * controller route again over HTTP. They build URLs from a configured base address plus
 * ApiControllerUrl and authenticate the outbound call with headers that TokenManager builds from
 * the user and password query values. The tunnel actions carry no [Authorize] of their own. Most
 * of them re-serialize the remote reply through this server's JSON formatter; ListaSelAllTunnel
 * returns it as raw text.
 */
namespace Zalrimex.WebApi.Controllers
{
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Description;
    using oAuth.WebAPI.Consumer;
    using System.Configuration;
    using System.Web.Script.Serialization;
    using System.Text;

    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Bitacora_SQLController : BaseApiController
    {

        private ISpartan_Bitacora_SQLService service;
        /// <summary>
        /// Prefix for every tunnel URL. ApiControllerUrl has no leading slash, so the configured
        /// value must end with one for the joined path to read
        /// base/api/Spartan_Bitacora_SQL/GetAll.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and therefore shared by all instances; each constructor call reassigns it to the
        /// same constant.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Spartan_Bitacora_SQLController(ISpartan_Bitacora_SQLService service)
        {
            this.service = service;
            // The DBBaseURL setting must exist: AppSettings yields null for a missing key, and
            // ToString would then throw while the controller is being constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Bitacora_SQL";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = service.GetByKey(id , false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Bitacora_SQL, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Bitacora_SQL> varSpartan_Bitacora_SQL = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Bitacora_SQL, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var lis = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            lis.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, lis, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Bitacora_SQL> varSpartan_Bitacora_SQL = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Bitacora_SQL, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Bitacora_SQL> varSpartan_Bitacora_SQL = service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Bitacora_SQL, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Bitacora_SQL varSpartan_Bitacora_SQL)
        {
            if (ModelState.IsValid)
            {
                // Convert.ToString turns the inserted id into text, so the JSON body is a quoted
                // string such as "42" rather than a number.
                string retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Insert(varSpartan_Bitacora_SQL));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Bitacora_SQL varSpartan_Bitacora_SQL)
        {
            // Unlike the key lookup in Get and Delete, the id check here compares against Folio; a
            // mismatch gives a 400 with an empty error list when the model is valid.
            if (ModelState.IsValid && id == varSpartan_Bitacora_SQL.Folio)
            {
                string retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Update(varSpartan_Bitacora_SQL));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Returns the service's boolean as JSON true or false; a ServiceException becomes a
            // 500 as in the write actions.
            bool retorno = false;
            try
            {
                retorno = service.Delete(id);
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }


        #region Tunnels

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/GetAll";

            // Assigning Headers replaces the whole header collection with the token headers; no
            // Content-Type is needed for a GET.
            var wc = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            // DownloadString throws on a non-success status, and nothing here catches it, so a
            // remote failure surfaces as an unhandled error.
            string data = wc.DownloadString(url);
            
            // The remote JSON is deserialized into typed objects and serialized again by the JSON
            // formatter, so the client gets this server's formatting rather than the remote text.
            var dataToReturn = new JavaScriptSerializer().Deserialize<List<Spartan_Bitacora_SQL>>(data);
            return Request.CreateResponse(HttpStatusCode.OK, dataToReturn, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            var wc = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            string data = wc.DownloadString(url);
            Spartan_Bitacora_SQL dataToReturn = new JavaScriptSerializer().Deserialize<Spartan_Bitacora_SQL>(data);
            return Request.CreateResponse(HttpStatusCode.OK, dataToReturn, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString, so a Where of Folio > 3 is sent as Folio%20%3E%203.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
            + "&maximumRows=" + maximumRows.ToString()
            + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
            + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var wc = new WebClient()
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8
            };

            string data = wc.DownloadString(url);
            // The remote body is passed through untouched as text/plain, so the paged list and its
            // RowCount arrive exactly as the remote serialized them.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(data, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Bitacora_SQL emp, string user, string password)
        {
            string response = "";

            WebClient jc = new WebClient();
            jc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type must be set after Headers is replaced, or the assignment above would
            // discard it.
            jc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            response = jc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            // The remote reply is already JSON, and wrapping it again encodes it as a string. A
            // remote body of "42" with its quotes reaches the client as "\"42\"".
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Bitacora_SQL emp, string user, string password)
        {
            string response = "";

            WebClient jc = new WebClient();
            jc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            jc.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The target id is taken from emp.Folio, so the remote Put's id-against-Folio check
            // compares the value with itself.
            response = jc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string response = "";

            WebClient jc = new WebClient();
            jc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            jc.Headers["Content-Type"] = "application/json";

            // WebClient has no dedicated delete call, so UploadString sends the DELETE verb with
            // an empty body; the reply is wrapped like the other write tunnels.
            response = jc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
