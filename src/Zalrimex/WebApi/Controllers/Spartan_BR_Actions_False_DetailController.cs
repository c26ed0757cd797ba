/*
 * Serves Spartan_BR_Actions_False_Detail records over HTTP: authorized actions read, list, page,
 * insert, update and delete through the injected ISpartan_BR_Actions_False_DetailService and
 * return JSON. Matching "Tunnel" actions take a user and password, build authentication headers
 * with TokenManager, and forward the same operation as an HTTP request to this controller's own
 * routes under the DBBaseURL address. Tunnel reads either deserialize the remote JSON and
 * re-serialize it, or, for the paged list, pass the text straight through. Tunnel writes return
 * the remote response text as a string.
 */
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_BR_Actions_False_Detail;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_BR_Actions_False_Detail;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Provider;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_BR_Actions_False_DetailController : BaseApiController
    {
        #region Construtores

        /// <summary>
        /// Shared by all instances of this controller class and rewritten with the same path by
        /// every constructor call; tunnel URLs read it after construction.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        private ISpartan_BR_Actions_False_DetailService service;
        /// <summary>
        /// Set from the DBBaseURL application setting in the constructor and prefixed to
        /// ApiControllerUrl in every tunnel URL.
        /// </summary>
        public string baseApi;

        public Spartan_BR_Actions_False_DetailController(ISpartan_BR_Actions_False_DetailService service)
        {
            this.service = service;
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = @"api/Spartan_BR_Actions_False_Detail";
        }

        #endregion

        /// <summary>
        /// Método para obter a entidade correspondente à  chave passada
        /// </summary>
        /// <param name="id">Chave primária da entidade a ser obtida</param>
        /// <returns>A entidade selecionada</returns>
        /// GET api/<controller>/5

        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            Spartan_BR_Actions_False_Detail varSpartan_BR_Actions_False_Detail = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Actions_False_Detail, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            // The parameterless overload; Web API chooses between it and GetAll(where, order) from
            // the query values present in the request.
            IList<Spartan_BR_Actions_False_Detail> varSpartan_BR_Actions_False_Detail = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Actions_False_Detail, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // The filter is applied twice, once for the requested slice and once for RowCount.
            // startRowIndex 20 with maximumRows 10 asks for the third page of ten, while RowCount
            // reports all matching rows.
            Spartan_BR_Actions_False_DetailPagingModel pagingmodel = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            pagingmodel.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, pagingmodel, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_BR_Actions_False_Detail> varSpartan_BR_Actions_False_Detail = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Actions_False_Detail, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            IList<Spartan_BR_Actions_False_Detail> varSpartan_BR_Actions_False_Detail = service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_BR_Actions_False_Detail, Configuration.Formatters.JsonFormatter);
        }

        [AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_BR_Actions_False_Detail varSpartan_BR_Actions_False_Detail)
        {
            // Invalid or unbound input never reaches the service; the 400 response carries every
            // model-state error message flattened into one sequence.
            if (ModelState.IsValid)
            {
                string id = "-1";
                try
                {
                    id = Convert.ToString(service.Insert(varSpartan_BR_Actions_False_Detail));
                }
                catch (ServiceException error)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_BR_Actions_False_Detail varSpartan_BR_Actions_False_Detail)
        {
            // Requires the route id and the body's ActionsFalseDetailId to agree; a mismatch alone
            // yields 400 with whatever model-state errors exist, possibly none.
            if (ModelState.IsValid && id == varSpartan_BR_Actions_False_Detail.ActionsFalseDetailId)
            {
                string ret = "-1";
                try
                {
                    // Update's result is converted with Convert.ToString and returned as a JSON
                    // string with status 200; a ServiceException instead produces 500 with its
                    // message.
                    ret = Convert.ToString(service.Update(varSpartan_BR_Actions_False_Detail));

                }
                catch (ServiceException error)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string ret = "-1";
            try
            {
                // Deletes by key only, with no model validation; the service result is returned as
                // a string and a ServiceException becomes 500.
                ret = Convert.ToString(service.Delete(id));

            }
            catch (ServiceException error)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, error.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();
            // Replaces the client's whole header collection with the headers TokenManager builds
            // from the supplied user and password; these go to the remote GetAll, which carries
            // AuthorizeAttribute.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            string dataString = wc.DownloadString((baseApi + ApiControllerUrl) + "/GetAll");

            System.Web.Script.Serialization.JavaScriptSerializer m_ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The remote text is parsed into typed objects with JavaScriptSerializer, then written
            // again by the JSON formatter, so the client receives the formatter's output rather
            // than the remote text.
            List<Spartan_BR_Actions_False_Detail> retorno = m_ser.Deserialize<List<Spartan_BR_Actions_False_Detail>>(dataString);

            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            var json = wc.DownloadString((baseApi + ApiControllerUrl) + "/Get?id=" + id.ToString());

            System.Web.Script.Serialization.JavaScriptSerializer m_ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            Spartan_BR_Actions_False_Detail retorno = m_ser.Deserialize<Spartan_BR_Actions_False_Detail>(json);

            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string UrlRequest = (baseApi + ApiControllerUrl) + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the downloaded body as UTF-8 before it is returned unparsed as text/plain,
            // so non-ASCII characters survive the pass-through.
            wc.Encoding = UTF8Encoding.UTF8;
            string json = wc.DownloadString(UrlRequest);
            
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_BR_Actions_False_Detail emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Content-Type is added only after the header collection has been replaced; setting it
            // earlier would be lost.
            wc.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer m_ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = m_ser.Serialize(emp);

            string response = wc.UploadString((baseApi + ApiControllerUrl) + "/Post", "POST", json);

            // The remote response text becomes a JSON string value, so a body that is already
            // JSON, such as "7", is encoded a second time for the client.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_BR_Actions_False_Detail emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);

            wc.Headers["Content-Type"] = "application/json";
            System.Web.Script.Serialization.JavaScriptSerializer m_ser = new System.Web.Script.Serialization.JavaScriptSerializer();
            string json = m_ser.Serialize(emp);

            // Takes the id for the query from the entity's ActionsFalseDetailId, which satisfies
            // the remote Put's id equality check; the capitalised key still binds to parameter id.
            string response = wc.UploadString((baseApi + ApiControllerUrl) + "/Put?Id=" + emp.ActionsFalseDetailId.ToString(), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // Uses UploadString with the DELETE verb and an empty body to send the delete request;
            // a non-success status raises a WebException that this method does not catch.
            var response = wc.UploadString((baseApi + ApiControllerUrl) + "/Delete?id=" + id.ToString(), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
