/*
 * Serves Spartan_Format records over Web API, with reads, a paged listing, insert, update and
 * delete. The authorized actions pass each request to an injected ISpartan_FormatService and
 * serialize the result with the JSON formatter. Insert and update turn model validation failures
 * into 400 responses listing the error messages. Insert, update and delete turn a ServiceException
 * into a 500 carrying its message. The Tunnel actions have no Authorize attribute and take a user
 * and password instead. They fetch authentication headers for those credentials and forward the
 * call through WebClient to the api/Spartan_Format routes under the base URL from the DBBaseURL
 * app setting, then relay the reply.
 */
namespace Zalrimex.WebApi.Controllers
{

    using Zalrimex.Core.Classes.Spartan_Format;
    using Zalrimex.Services.Spartan_Format;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Description;
    using System.Web.Script.Serialization;

    /// <summary>
    /// Controller for the Spartan_Format Repository/Service
    /// </summary> 
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_FormatController : BaseApiController
    {
        /// <summary>
        /// Injected service; every action without the Tunnel suffix reaches the data only through
        /// it.
        /// </summary>
        ISpartan_FormatService service;
        /// <summary>
        /// Prefix for every Tunnel URL, taken from the DBBaseURL app setting in the constructor.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and reassigned to the same route string on each
        /// construction.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Creates the controller with its service
        /// </summary>
        /// <param name="service"></param>
        public Spartan_FormatController(ISpartan_FormatService service)
        {
            this.service = service;
            // The setting must exist, or ToString on the missing value throws and the controller
            // cannot be built. The value is joined to the route with no separator added, so it
            // must end with one.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            Spartan_FormatController.ApiControllerUrl = "api/Spartan_Format";
        }

        /// <summary>
        /// Select by Id
        /// </summary>
        /// <param name="id">The current Id</param>
        /// <returns>JSon object</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed through unchanged, and the result is returned with 200
            // without a check for a missing record.
            Spartan_Format a = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, a, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Select All
        /// </summary>
        /// <returns>JSon list</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Format> list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Select All
        /// </summary>
        /// <returns>JSon list</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from the service with the where and order strings passed through
            // untouched; empty strings are the defaults.
            Spartan_FormatPagingModel spartan_FormatModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);        
            // RowCount is overwritten with the total matching the same where filter, so a client
            // can work out page counts beyond the rows returned.
            spartan_FormatModel.RowCount = service.ListaSelAllCount(where);                 
            return Request.CreateResponse(HttpStatusCode.OK, spartan_FormatModel, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Select All only idNome
        /// </summary>
        /// <returns>JSon list</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Format> list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Select All filtered
        /// </summary>
        /// <returns>JSon list</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that forwards a filter and sort order, with the same false flag
            // as the unfiltered form.
            IList<Spartan_Format> list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="varSpartan_Format">Model</param>
        /// <returns>JSon response message</returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_Format varSpartan_Format)
        {
            if (ModelState.IsValid)
            {
                // Placeholder only: the catch branch returns the exception message, so "-1" is
                // never sent.
                string Id = "-1";

                try
                {
                    // Whatever the service returns from Insert is turned into a string and sent as
                    // a JSON string value.
                    Id = Convert.ToString(service.Insert(varSpartan_Format));
                    return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only ServiceException is mapped to 500; any other exception leaves the
                    // action unhandled.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Flattens the errors of every bound property into one sequence of messages for
                // the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="id">The current Id</param>
        /// <param name="varSpartan_Format">Model</param>
        /// <returns>JSon response message</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Format varSpartan_Format)
        {
            // The route id must equal FormatId in the body. If the model is valid but the ids
            // differ, the else branch returns 400 with an empty error list.
            if (ModelState.IsValid && id == varSpartan_Format.FormatId)
            {
                string Id = "-1";

                try
                {
                    Id = Convert.ToString(service.Update(varSpartan_Format));
                    return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Unlike Post and Put there is no validation step, so any integer id reaches the service.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string Id = "-1";

            try
            {
                Id = Convert.ToString(service.Delete(id));
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Get All Tunnel
        /// </summary>
        /// <returns>JSon response message</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // WebClient throws a WebException when the remote call fails, and nothing here catches
            // it.
            System.Net.WebClient wc = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection with the headers made from the
            // supplied credentials.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string response = wc.DownloadString(this.baseApi + Spartan_FormatController.ApiControllerUrl + "/GetAll");

            // The remote JSON is parsed into typed objects and then serialized again by the local
            // formatter.
            var jsonObj = new JavaScriptSerializer().Deserialize<List<Spartan_Format>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, jsonObj, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Get Tunnel
        /// </summary>
        /// <returns>JSon response message</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Same pattern as GetAllTunnel, with the id placed in the query string of the remote
            // Get route.
            string response = wc.DownloadString(this.baseApi + Spartan_FormatController.ApiControllerUrl + "/Get?id=" + id);

            var jsonObj = new JavaScriptSerializer().Deserialize<Spartan_Format>(response);
            return Request.CreateResponse(HttpStatusCode.OK, jsonObj, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// ListaSelAll Tunnel
        /// </summary>
        /// <returns>JSon list</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel (int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Makes the downloaded bytes decode as UTF-8, so text inside the paged result is not
            // mangled.
            wc.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are escaped with EscapeDataString, and each is left out when null or
            // empty. For example, startRowIndex 0 and maximumRows 10 with no filter add only those
            // two parameters.
            string response = wc.DownloadString(
                this.baseApi + 
                Spartan_FormatController.ApiControllerUrl + 
                "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body is passed on as plain text without parsing, so the client gets the
            // remote paging JSON byte for byte.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
        }

				/// <summary>
		/// Post Tunnel
		/// </summary>
		/// <returns>JSon response message</returns>
		[HttpPost]
		public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Spartan_Format.Spartan_Format emp, string user, string password)
		{
			System.Net.WebClient wc = new System.Net.WebClient();
			wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			// Set after Headers is replaced, because the assignment on the line above would
			// otherwise wipe it out.
			wc.Headers["Content-Type"] = "application/json";
	
			// The model is serialized with JavaScriptSerializer and becomes the body of the remote
			// Post.
			var data = new JavaScriptSerializer().Serialize(emp);
			string response = wc.UploadString(
				new Uri(this.baseApi + Spartan_FormatController.ApiControllerUrl + "/Post"),
				"POST",
				data
			);

			// The remote reply is already JSON text, but the formatter encodes it again as a
			// single JSON string, so the client receives it quoted.
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Put Tunnel
		/// </summary>
		/// <returns>JSon response message</returns>
		[HttpPut]
		public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Spartan_Format.Spartan_Format emp, string user, string password)
		{
			System.Net.WebClient wc = new System.Net.WebClient();
			wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			wc.Headers["Content-Type"] = "application/json";
	
			var data = new JavaScriptSerializer().Serialize(emp);
			// FormatId becomes the Id query value, so the remote Put's check that the id matches
			// the body passes for this same object.
			string response = wc.UploadString(
				new Uri(this.baseApi + Spartan_FormatController.ApiControllerUrl + "/Put?Id=" + emp.FormatId),
				"PUT",
				data
			);

			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

		/// <summary>
		/// Delete Tunnel
		/// </summary>
		/// <returns>JSon response message</returns>
		[HttpDelete]
		public HttpResponseMessage DeleteTunnel(int id, string user, string password)
		{
			System.Net.WebClient wc = new System.Net.WebClient();
			wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
			wc.Headers["Content-Type"] = "application/json";

			// UploadString is used with the DELETE verb and an empty body; the id travels only in
			// the query string.
			string response = wc.UploadString(
				new Uri(this.baseApi + Spartan_FormatController.ApiControllerUrl + "/Delete?id=" + id),
				"DELETE",
				""
			);

			// As with the other write tunnels, the remote text is re-encoded as a JSON string
			// value.
			return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
		}

	}
}
