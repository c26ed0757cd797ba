using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Net;
using System.Net.Http;
using Zalrimex.Services.Spartan_Report_Field_Type;
using System.Web.UI;
using Zalrimex.Core.Classes.Spartan_Report_Field_Type;
using Zalrimex.Core.Exceptions.Service;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Esta classe expoe os métodos e funções com o Recurso Spartan_Report_Field_Type
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Report_Field_TypeController : BaseApiController
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this controller class. Each
        /// constructor writes the same path again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        private ISpartan_Report_Field_TypeService service;
        public string baseApi;

        /// <summary>
        /// Define o construtor da classe com a injeção da Service
        /// </summary>
        /// <param name="service">Objeto com a definição da interface da service Spartan_Report_Field_Type</param>
        public Spartan_Report_Field_TypeController(Zalrimex.Services.Spartan_Report_Field_Type.ISpartan_Report_Field_TypeService service)
        {
            this.service = service;
            // AppSettings returns null when the DBBaseURL key is absent, so ToString throws and no
            // instance of this controller can be built. The value is joined to "api/..." with no
            // separator, so it has to end with a slash.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Spartan_Report_Field_Type";
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <param name="id">Identificador do recurso Spartan_Report_Field_Type</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(short id)
        {
            var a = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var a = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Esta função Spartan_Report_Field_TypeController.ListaSelAll(startRowIndex,maximumRows,where,order) retorna uma lista para paginação de Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http
        /// </summary>
        /// <param name="startRowIndex">Contador de inicio de escrita dos dados</param>
        /// <param name="maximumRows">Total de dados adicionados ao objeto</param>
        /// <param name="where">Condições de SQL para Consulta a base</param>
        /// <param name="order">Ordenação para uso do SQL</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Report_Field_TypePagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where,order);
            // The count takes only where, not startRowIndex or maximumRows, so RowCount is the
            // total for the filter while the model carries one page. It is a separate call, so
            // writes between the two calls can make RowCount and the page disagree.
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var a = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <param name="where">Condições de SQL para Consulta a base</param>
        /// <param name="order">Ordenação para uso do SQL</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var a = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <param name="varSpartan_Report_Field_Type">Objeto Spartan_Report_Field_Type </param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Spartan_Report_Field_Type varSpartan_Report_Field_Type)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                // Only ServiceException becomes a 500 carrying its message; any other exception
                // from Insert propagates to the Web API pipeline.
                try
                {
                    // Whatever Insert returns is converted to a string, so a returned 7 reaches
                    // the client as the JSON string "7".
                    result = Convert.ToString(service.Insert(varSpartan_Report_Field_Type));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                // BadRequest goes through content negotiation rather than the JsonFormatter forced
                // on success.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Rota para uso no front-pessoal do recurso Spartan_Report_Field_Type
        /// </summary>
        /// <param name="id">Identificador do recurso Spartan_Report_Field_Type</param> 
        /// <param name="varSpartan_Report_Field_Type">Objeto Spartan_Report_Field_Type </param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [System.Web.Http.Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Spartan_Report_Field_Type varSpartan_Report_Field_Type)
        {
            // The route id must equal the body's FieldTypeId. A mismatch on an otherwise valid
            // model falls to the else branch, which answers 400 with an empty error list because
            // ModelState holds no errors.
            if (ModelState.IsValid && id == varSpartan_Report_Field_Type.FieldTypeId)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varSpartan_Report_Field_Type));
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes by the short key. As with Post and Put, only ServiceException is mapped to 500
        /// with its message.
        /// </summary>
        [System.Web.Http.Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(short id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnel

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com a lista de Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {
            string result;
            // The tunnel actions carry no Authorize attribute. The user and password only travel
            // on to DBBaseURL, inside the header collection built here for each new client.
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // DownloadString throws WebException on a non-success status. Nothing here catches it,
            // so a rejected token or a downstream error fails this action as well.
            result = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // Gera o único resultado ou faz a serialização de uma lista de dados
            var model = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Spartan_Report_Field_Type>>(result);
            // JavaScriptSerializer fills only the properties the type declares. The list is then
            // serialized again by the JSON formatter on the way out.
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="id">Identificador do recurso</param>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            string result;
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            result = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            // Gera o único resultado ou faz a serialização de uma lista de dados
            var model = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Spartan_Report_Field_Type>(result);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="startRowIndex">Contador de inicio de escrita dos dados</param>
        /// <param name="maximumRows">Total de dados adicionados ao objeto</param>
        /// <param name="Where">Condições de SQL para Consulta a base</param>
        /// <param name="Order">Ordenação para uso do SQL</param>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,string user,string password)
        {
            string result;
            // Only this tunnel sets UTF-8 on the client; the other tunnels keep WebClient's
            // default encoding for the text they download or upload.
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // A null or empty filter is left out of the query string entirely. Otherwise the text
            // is escaped, so "Id > 3" is sent as "&Where=Id%20%3E%203". The parameters are reused
            // to hold the finished query fragment.
            if (!string.IsNullOrEmpty(Where)) Where = "&Where=" + Uri.EscapeDataString(Where); else Where = "";
            if (!string.IsNullOrEmpty(Order)) Order = "&Order=" + Uri.EscapeDataString(Order); else Order = "";
            result = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + Where + Order);
            // The downstream body is passed through unchanged as text/plain, not deserialized, so
            // rows and RowCount reach the caller exactly as ListaSelAll produced them.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="emp">Objeto principal do recurso</param>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report_Field_Type emp, string user, string password)
        {
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // Content-Type is added after Headers is replaced, since assigning the TokenManager
            // collection would drop it. The JSON type lets the remote Post bind the body with its
            // JSON formatter.
            webClient.Headers["Content-Type"] = "application/json";
            var JSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSON);
            // The remote reply is already JSON text and is wrapped again as a JSON string. A reply
            // of "7" with its quotes therefore reaches the caller with those quotes escaped inside
            // another string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="emp">Objeto principal do recurso</param>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report_Field_Type emp, string user, string password)
        {
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";
            var JSON = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The id in the URL is taken from the body, so it always equals FieldTypeId as the Put
            // action requires. Any non-success answer from that action makes UploadString throw a
            // WebException, which is not caught here.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.FieldTypeId), "PUT", JSON);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Rota de tunelamento do front-pessoal para realizar consultas externas das chaves de pesquisas.
        /// </summary>
        /// <param name="id">Identificador do recurso</param>
        /// <param name="user">Usuario de acesso à API</param>
        /// <param name="password">Senha de acesso à API</param>
        /// <returns>Retorna um HttpResponseMessage com o Spartan_Report_Field_Type no padrão de serialização do WebApiConfig e código Status Http</returns>
        [HttpDelete]
         public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            var webClient = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels only in the
            // query string.
            var result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        } 
        #endregion 
    }
}
