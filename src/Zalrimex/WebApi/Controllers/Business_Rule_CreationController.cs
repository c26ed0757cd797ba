/*
 * Exposes Business_Rule_Creation records over HTTP in two ways. Authorized actions call
 * IBusiness_Rule_CreationService directly and return JSON. The *Tunnel actions take a user and
 * password from the query and ask TokenManager for auth headers. They then call this same
 * controller's direct actions through WebClient at baseApi plus ApiControllerUrl, and relay the
 * response. The constructor must run first, because it fills both baseApi and the static
 * ApiControllerUrl that every tunnel uses to build its URL.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Business_Rule_Creation;
using Zalrimex.Core.Classes.Business_Rule_Creation;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
  /// <summary>
  /// IgnoreApi keeps this controller out of ApiExplorer, so generated API descriptions and help
  /// pages do not list its actions.
  /// </summary>
  [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
  public class Business_Rule_CreationController : BaseApiController
  {
    /// <summary>
    /// Injected service that does all data access for the direct, authorized actions; the tunnel
    /// actions never touch it.
    /// </summary>
    private IBusiness_Rule_CreationService service;
    /// <summary>
    /// Base address read from the DBBaseURL app setting; the tunnels append the route straight onto
    /// it with no separator, so the setting must end with a slash for the URLs to be well formed.
    /// </summary>
    public string baseApi;
      /// <summary>
      /// Static, so every controller instance shares one value; each constructor run writes the
      /// same route string again.
      /// </summary>
      public static string ApiControllerUrl { get; set; }

    public Business_Rule_CreationController(IBusiness_Rule_CreationService service)
    {
      this.service = service;
      // If DBBaseURL is missing from configuration, AppSettings returns null and ToString throws
      // NullReferenceException, so the controller cannot be created.
      baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
      ApiControllerUrl = "api/Business_Rule_Creation";
    }

    // GET: api/Business_Rule_Creation/5
    [System.Web.Http.Authorize]
    public HttpResponseMessage Get(int id)
    {
      // The false flag is passed through unchanged, as in GetAll and GetAllComplete; whatever the
      // service returns for an unknown id is serialized as is.
      var varBusiness_Rule_Creation = service.GetByKey(id, false);

      return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
    }

    // GET: api/Business_Rule_Creation
    [System.Web.Http.Authorize]
    public HttpResponseMessage GetAll()
    {
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation> varBusiness_Rule_Creation = service.SelAll(false);
      
      return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
    }



    [System.Web.Http.Authorize]
    [HttpGet]
    public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
    {
            // Gets one page of rows starting at startRowIndex and holding up to maximumRows rows,
            // with where and order passed to the service untouched.
            Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_CreationPagingModel varBusiness_Rule_Creation = service.ListaSelAll(startRowIndex, maximumRows, where, order);
      // Total count comes from a second service call with the same filter, so a client can compute
      // the page count, for example 45 rows at 10 per page gives 5 pages.
      varBusiness_Rule_Creation.RowCount = service.ListaSelAllCount(where);


      return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
    }


    // GET: api/Business_Rule_Creation
    [System.Web.Http.Authorize]
    public HttpResponseMessage GetAllComplete()
    {
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation> varBusiness_Rule_Creation = service.SelAllComplete(false);
      
      return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
    }

    // GET: api/Business_Rule_Creation
    [System.Web.Http.Authorize]
    public HttpResponseMessage GetAll(string where, string order)
    {
            // Same route as the parameterless GetAll; Web API picks this overload when the query
            // string supplies where and order.
            System.Collections.Generic.IList<Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation> varBusiness_Rule_Creation = service.SelAll(false, where, order);
      
      return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
    }
    
    // POST: api/Business_Rule_Creation
    [System.Web.Http.Authorize]
    public HttpResponseMessage Post(Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation varBusiness_Rule_Creation)
    {
      // Model binding errors stop the insert; the 400 response carries only the error message
      // strings gathered from every ModelState entry.
      if (ModelState.IsValid)
      {
        string result = "-1";
        try
        {
          // The value returned by Insert is turned into a string and sent as a JSON string; the
          // initial "-1" is only a placeholder and is never sent on this path.
          result = Convert.ToString(service.Insert(varBusiness_Rule_Creation));
        }
        catch (global::Zalrimex.Core.Exceptions.Service.ServiceException ex)
        {
          // Only ServiceException becomes a 500 with its message; any other exception leaves this
          // action unhandled.
          return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
      }
      else
      {
        var errors = from v in ModelState.Values
                     from error in v.Errors
                     select error.ErrorMessage;
        return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
      }

    }
    
    // PUT: api/Business_Rule_Creation/5
    [System.Web.Http.Authorize]
    [HttpPut]
    public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation varBusiness_Rule_Creation)
    {
      // The route id must equal the body's Key_Business_Rule_Creation; on a mismatch with a valid
      // model the 400 lists no messages, since ModelState holds none.
      if (ModelState.IsValid && id == varBusiness_Rule_Creation.Key_Business_Rule_Creation)
      {
        string result = "-1";
        try
        {
          result = Convert.ToString(service.Update(varBusiness_Rule_Creation));
        }
        catch (global::Zalrimex.Core.Exceptions.Service.ServiceException ex)
        {
          return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
      }
      else
      {
        var errors = from v in ModelState.Values
                     from error in v.Errors
                     select error.ErrorMessage;
        return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
      }

    }

    [System.Web.Http.Authorize]
    [HttpDelete]
    public HttpResponseMessage Delete(int id)
    {
      string result = "-1";
      try
      {
        // Delete's result is stringified the same way as Insert and Update, so callers get a JSON
        // string rather than a number.
        result = Convert.ToString(service.Delete(id));
      }
      catch (global::Zalrimex.Core.Exceptions.Service.ServiceException ex)
      {
        return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
      }

      return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
    }
    

    // GET: api/Business_Rule_Creation
    [HttpGet]
    public HttpResponseMessage GetAllTunnel(string user, string password)
    {

            var retorno = "";
            using (WebClient webClient = new WebClient())
            {
                // Headers from TokenManager replace the whole header collection, so any headers
                // set earlier on this client are dropped.
                webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // Calls this controller's own GetAll through HTTP; the returned JSON is parsed and
                // then serialized again below.
                retorno = webClient.DownloadString(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/GetAll");
            }

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var varBusiness_Rule_Creation = serializer.Deserialize<List<Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation>>(retorno);

            return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
        }



        // GET: api/Business_Rule_Creation/5
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            var retorno = "";
            using (WebClient webClient = new WebClient())
            {
                webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // The id is appended as a query parameter to the Get route of the same controller.
                retorno = webClient.DownloadString(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/Get?id=" + id.ToString());
            }

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var varBusiness_Rule_Creation = serializer.Deserialize<Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation>(retorno);

            return Request.CreateResponse(HttpStatusCode.OK, varBusiness_Rule_Creation, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var retorno = "";
            // UTF8 is set here so non-ASCII text in the page survives DownloadString; the other
            // download tunnels use the client's default encoding.
            using (WebClient webClient = new WebClient() { Encoding = System.Text.Encoding.UTF8 })
            {
                webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                // Where and Order are URL-escaped and left out entirely when null or empty, so an
                // absent filter adds no query parameter.
                string retorno2 = webClient.DownloadString(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                retorno = retorno2;
            }

            // The paging JSON is relayed as plain text without deserializing, so RowCount and the
            // rows reach the caller exactly as the inner call produced them.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(retorno, System.Text.Encoding.UTF8, "text/plain")
            };
        }



        // POST: api/Business_Rule_Creation
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the header collection is replaced; the other order would
            // discard it.
            request.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            var data = serializer.Serialize(emp);
            // The inner Post returns a JSON string, and wrapping that text again makes the outer
            // response a JSON-encoded string containing it.
            string retorno = request.UploadString(new Uri(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/Post"), "POST", data);
            
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }


        // PUT: api/Business_Rule_Creation/5
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Business_Rule_Creation.Business_Rule_Creation emp, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            var data = serializer.Serialize(emp);
            // The Id in the URL is taken from the body's key, so the inner Put's id check passes
            // whenever the key survives serialization.
            string retorno = request.UploadString(new Uri(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/Put?Id=" + emp.Key_Business_Rule_Creation.ToString()), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }


        // DELETE: api/Business_Rule_Creation/5
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient request = new WebClient();
            request.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body because WebClient has no
            // separate delete method; the id travels only in the query string.
            string retorno = request.UploadString(new Uri(this.baseApi + Business_Rule_CreationController.ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }
  }
}
