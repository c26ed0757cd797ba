/*
 * Serves Spartan_Report records in two ways. The CRUD actions pass each authorized request to the
 * injected ISpartan_ReportService and return JSON; a ServiceException becomes a 500 with its
 * message, and write results are converted to strings. The tunnel actions instead take a user name
 * and password and build authentication headers from them. They then repeat the call over HTTP
 * against this same controller's routes, at the address formed from the DBBaseURL setting and
 * ApiControllerUrl, and pass the remote response back to the caller.
 */
namespace Zalrimex.WebApi.Controllers
{
  using Zalrimex.Core.Classes.Spartan_Report;
  using Zalrimex.Core.Exceptions.Service;
  using Zalrimex.Services.Spartan_Report;
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Linq;
  using System.Net;
  using System.Net.Http;
  using System.Text;
  using System.Web.Http;
  using System.Web.Http.Description;

  [ApiExplorerSettings(IgnoreApi = true)]
  public class Spartan_ReportController :  BaseApiController
  {
    private ISpartan_ReportService service;
    /// <summary>
    /// Read from the DBBaseURL app setting in the constructor. The value must end with a slash,
    /// because the tunnel actions append the controller path with no separator.
    /// </summary>
    public string baseApi;
    /// <summary>
    /// Static, so every instance shares it. Each constructor writes the same value, which the
    /// tunnel actions join after baseApi.
    /// </summary>
    public static string ApiControllerUrl { get; set; }

    public Spartan_ReportController(ISpartan_ReportService service)
    {
      this.service = service;
			this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
			ApiControllerUrl = "api/Spartan_Report";
		}

    [Authorize]
    public HttpResponseMessage Get(int id)
    {
      var varSpartan_Report = service.GetByKey(id, false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAll()
    {
      var varSpartan_Report = service.SelAll(false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    [HttpGet]
    public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
    {
      var varSpartan_Report = service.ListaSelAll(startRowIndex, maximumRows, where, order);
      // RowCount comes from a separate count under the same where filter, so it reports all
      // matching rows, not just the rows in this page.
      varSpartan_Report.RowCount = service.ListaSelAllCount(where);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAllComplete()
    {
      var varSpartan_Report = service.SelAllComplete(false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAll(string where, string order )
    {
      var varSpartan_Report = service.SelAll(false, where, order);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Report, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage Post(Spartan_Report varSpartan_Report)
    {
      if (ModelState.IsValid)
      {
        // The result goes out as a string. If Insert returns 5, the body is the JSON string "5"
        // rather than the number 5.
        string result = "-1";
        try
        {
        result = Convert.ToString(service.Insert(varSpartan_Report));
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

    [Authorize]
    [HttpPut]
    public HttpResponseMessage Put(int id, Spartan_Report varSpartan_Report)
    {
      // The route id must match ReportId in the body. A valid model whose ids differ still gets a
      // 400, with an empty error list.
      if (ModelState.IsValid && id == varSpartan_Report.ReportId)
      {
        string result = "-1";
              try
              {
              result = Convert.ToString(service.Update(varSpartan_Report));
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

    [Authorize]
    [HttpDelete]
    public HttpResponseMessage Delete(int id)
    {
      string result = "-1";
            try
            {
            // Delete skips model validation: the id goes straight to the service, and its result
            // is returned as a string.
            result = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException ex)
            {
              return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
      return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
    }

        #region Tunnel

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws a WebException when the remote call fails, so no error
            // response is built here.
            var json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized and then serialized again by the JSON formatter; it
            // is not passed through as text.
            var des = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Spartan_Report>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, des, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(System.Int32 id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var des = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Spartan_Report>(json);
            return Request.CreateResponse(HttpStatusCode.OK, des, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set so that non-ASCII text in the downloaded listing decodes correctly.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped with Uri.EscapeDataString and left out when null or
            // empty. For example, startRowIndex 0, maximumRows 20 and empty filters give just
            // startRowIndex=0&maximumRows=20.
            string addres =
                baseApi + ApiControllerUrl + "/ListaSelAll?" +
                        "startRowIndex=" + startRowIndex.ToString() +
                        "&maximumRows=" + maximumRows.ToString() +
                        (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                        (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            var json = wc.DownloadString(addres);
            // The remote JSON is passed on unchanged as text/plain, so the page and RowCount
            // arrive exactly as the remote ListaSelAll built them.
            return new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_Report emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // This is set after the Headers assignment, because that assignment replaces the whole
            // collection and would discard any header set earlier.
            wc.Headers["Content-Type"] = "application/json";
            var serializedModel = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // UploadString returns the remote body as a string, and the formatter encodes it again
            // as a JSON string, so the client gets the remote reply inside a string.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedModel);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_Report emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string serializedModel = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The query Id is taken from emp.ReportId, which meets the remote Put's check that the
            // route id equals the body's ReportId.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ReportId.ToString()), "PUT", serializedModel);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(System.Int32 id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // The DELETE goes through UploadString with an empty body, and the id travels only in
            // the query string.
            string res = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
        #endregion
  }
}
