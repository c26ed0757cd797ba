/*
 * Serves Spartan_WorkFlow_Matrix_of_States records over HTTP as JSON. The authorized actions read,
 * page, insert, update and delete records through the injected service. The "Tunnel" actions skip
 * the service: they build a URL from baseApi plus ApiControllerUrl, add headers that TokenManager
 * makes from the given user and password, and call this controller's own actions again with
 * WebClient. The constructor sets both URL parts, so every tunnel URL depends on it. A
 * ServiceException from the service becomes a 500 response that carries its message.
 */
using Zalrimex.Services.Spartan_WorkFlow_Matrix_of_States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Configuration;

namespace Zalrimex.WebApi.Controllers
{
	/// <summary>
	/// IgnoreApi keeps this controller out of the descriptions that ApiExplorer generates.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_WorkFlow_Matrix_of_StatesController : BaseApiController
    {
        /// <summary>
        /// Static, so every instance shares it; each construction assigns it the same value before
        /// any tunnel action reads it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        private ISpartan_WorkFlow_Matrix_of_StatesService service;

        /// <summary>
        /// Joined directly to "api/…" with no separator, so the configured value needs a trailing
        /// slash to form a valid path.
        /// </summary>
        public string baseApi;

        public Spartan_WorkFlow_Matrix_of_StatesController(ISpartan_WorkFlow_Matrix_of_StatesService service)
        {
            this.service = service;

            // AppSettings yields null for a missing key, and ToString on null throws, so the
            // controller cannot be constructed without DBBaseURL.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Spartan_WorkFlow_Matrix_of_States";
        }

    	[System.Web.Http.Authorize]
    	public HttpResponseMessage Get(int id)
        {
		    // Returns 200 with whatever GetByKey yields; this action has no separate not-found
		    // branch.
		    var result = this.service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);    		
        }

    	[System.Web.Http.Authorize]
    	public HttpResponseMessage GetAll()
        {
            var result = this.service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    	[System.Web.Http.Authorize]
        [HttpGet]
    	public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page of rows for the filter and sort order.
            var result = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites RowCount with the count for the same where filter, ignoring paging, so a
            // client can work out the number of pages.
            result.RowCount = this.service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    	[System.Web.Http.Authorize]
    	public HttpResponseMessage GetAllComplete()
        {
            var result = this.service.SelAllComplete(false);

          return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}


    	/// <summary>
    	/// Overload of GetAll; Web API picks it over the parameterless one when where and order are
    	/// present in the query.
    	/// </summary>
    	[System.Web.Http.Authorize]
    	public HttpResponseMessage GetAll(string where, string order)
        {
            var result = this.service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

       	[System.Web.Http.Authorize]       	
      	public HttpResponseMessage Post(Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States varSpartan_WorkFlow_Matrix_of_States)
        {
            if(ModelState.IsValid)
            {
                // "-1" never reaches the client: the service either assigns value or throws, and
                // the catch returns first.
                var value = "-1";

                try
                {
                    value =  Convert.ToString(service.Insert(varSpartan_WorkFlow_Matrix_of_States));
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is turned into a 500 here; any other exception
                    // propagates to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into a list of messages for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }            
        }

    	[System.Web.Http.Authorize]
  		[HttpPut]
        public HttpResponseMessage Put(int id, Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States varSpartan_WorkFlow_Matrix_of_States)
        {
			// The route id must equal the body's Matrix_of_StatesId; on a mismatch with an
			// otherwise valid model, the 400 carries an empty error list.
			if(ModelState.IsValid && id == varSpartan_WorkFlow_Matrix_of_States.Matrix_of_StatesId)
            {
                var value = "-1";
                try
                {
                    value =  Convert.ToString(service.Update(varSpartan_WorkFlow_Matrix_of_States));
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

    	[System.Web.Http.Authorize]
  		[HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete runs no model validation; only the service decides whether the id is
            // acceptable.
            var value = "-1";
            try
            {
                value =  Convert.ToString(service.Delete(id));
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }

		[System.Web.Http.HttpGet]
	public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient per call; its Headers are replaced wholesale by the token headers on
            // the next line.
            var myWebClient = new System.Net.WebClient();
            myWebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Requests baseApi + "api/Spartan_WorkFlow_Matrix_of_States/GetAll"; WebClient throws
            // WebException if that call returns an error status.
            string FileData = myWebClient.DownloadString(this.baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/GetAll");
			
            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Parses the remote JSON into typed records so the response can be re-serialized with
            // this API's JsonFormatter; malformed JSON throws here.
            List<Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States> spartan_WorkFlow_Matrix_of_States = json.Deserialize<List<Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States>>(FileData);
				

			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Matrix_of_States, Configuration.Formatters.JsonFormatter);
        }


		[System.Web.Http.HttpGet]
	public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var myWebClient = new System.Net.WebClient();
            myWebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string of the remote Get action.
            string FileData = myWebClient.DownloadString(this.baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/Get?id=" + id);

            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States  spartan_WorkFlow_Matrix_of_States = json.Deserialize<Zalrimex.Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States>(FileData);
				

			return Request.CreateResponse(HttpStatusCode.OK, spartan_WorkFlow_Matrix_of_States, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.HttpGet]
    	public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var myWebClient = new System.Net.WebClient();
            myWebClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the remote body as UTF-8; the other tunnel actions keep WebClient's default
            // encoding.
            myWebClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty and are escaped, so a filter such
            // as "A&B" becomes "A%26B" and is not split into a new query parameter.
            string FileData = myWebClient.DownloadString(this.baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/ListaSelAll" + "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

			// Passes the remote body through unchanged as text/plain, including its RowCount,
			// without deserializing it.
			return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(FileData, System.Text.Encoding.UTF8, "text/plain") };
        }


		[System.Web.Http.HttpPost]
	public HttpResponseMessage PostTunnel(Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States emp, string user, string password)
        {
            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the headers are replaced; setting it earlier would be lost when the
            // collection is swapped.
            httpRequest.Headers["Content-Type"] = "application/json";
            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Posts the serialized record to the remote Post action; the response string is then
            // wrapped as a JSON string, so the client gets the remote body encoded a second time.
            var response = httpRequest.UploadString(@baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/Post", "POST", json);

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


		[System.Web.Http.HttpPut]
	public HttpResponseMessage PutTunnel(Core.Classes.Spartan_WorkFlow_Matrix_of_States.Spartan_WorkFlow_Matrix_of_States emp, string user, string password)
        {
            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";
            var json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Takes the id from the record itself, so it always matches the id check in Put.
            var response = httpRequest.UploadString(@baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/Put?Id=" + emp.Matrix_of_StatesId, "PUT", json);

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


       	[System.Web.Http.HttpDelete]
	public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; a non-success remote status raises WebException
            // instead of returning a response.
            var response = httpRequest.UploadString(@baseApi + Spartan_WorkFlow_Matrix_of_StatesController.ApiControllerUrl + "" + "/Delete?id=" + id, "DELETE", "");

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

    }
}
