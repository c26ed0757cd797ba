/*
 * Exposes SpartanObject records over HTTP in two ways: authorized actions call the injected
 * service directly, and "Tunnel" actions forward the same request elsewhere. Each tunnel action
 * takes a user and password, builds request headers with TokenManager, and repeats the request
 * against this controller's route on the server named by the DBBaseURL app setting. Direct actions
 * return the service result as JSON; their write actions turn a ServiceException into a 500
 * carrying its message and an invalid model into a 400 listing the model errors. Tunnel URLs are
 * baseApi plus ApiControllerUrl plus the action name, and the constructor sets both values.
 */
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Script.Serialization;
using Zalrimex.Services;


namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SpartanObjectController : BaseApiController
    {
      
        /// <summary>
        /// Set by the constructor and used by every direct action; the tunnel actions never touch
        /// it and go over HTTP instead.
        /// </summary>
        private Zalrimex.Services.SpartanObject.ISpartanObjectService service;
        public string baseApi;
         public static string ApiControllerUrl { get; set; } 

        public SpartanObjectController(Zalrimex.Services.SpartanObject.ISpartanObjectService service)
        {
            this.service = service;
           // If the DBBaseURL key is absent the indexer yields null and ToString throws, so the
           // controller cannot be created. The value is joined to the route with no separator
           // added, so it must end with a slash.
           baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
           // Static, so every instance writes the same value, and the tunnel actions read it back
           // to form "api/SpartanObject/" followed by an action name.
           ApiControllerUrl = "api/SpartanObject";
        }


        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Zalrimex.Core.Classes.SpartanObject.SpartanObject varA = service.GetByKey(id, false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.SpartanObject.SpartanObject> varA = service.SelAll(false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns the page, with where and order passed through unchanged; the
            // total is filled in by a second call below.
            Zalrimex.Core.Classes.SpartanObject.SpartanObjectPagingModel varA = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count takes only the filter, so RowCount covers every row matching where, not
            // just this page. For example, with startRowIndex 20 and maximumRows 10 the page holds
            // at most 10 items while RowCount can be larger, which lets a client work out the
            // number of pages.
            varA.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.SpartanObject.SpartanObject> varA = service.SelAllComplete(false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }

     
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.SpartanObject.SpartanObject> varA = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }

        // POST /resource  
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.SpartanObject.SpartanObject varSpartanObject)
        {
            if (ModelState.IsValid)
            {
                // On success this placeholder is replaced by the service result; on a
                // ServiceException the method returns before reading it.
                var retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Insert(varSpartanObject));
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Only a ServiceException becomes a 500 with its message; any other exception
                    // escapes to the Web API pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            } 
            else
            {
                // Flattens the errors of every model property into one sequence of messages, which
                // the 400 body serializes as an array.
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage); 

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            } 
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.SpartanObject.SpartanObject varSpartanObject)
        {
            // The route id must equal the body's Object_Id. If the model is valid but the ids
            // differ, the 400 below is still sent, and its error list can be empty because the
            // mismatch adds no model error.
            if (ModelState.IsValid && id == varSpartanObject.Object_Id)
            {
                var retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Update(varSpartanObject));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var message = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            } 
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var retorno = "-1";
            try
            {
                // The service result is converted to a string and sent with 200, so the client
                // reads the outcome from that string.
                retorno = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }




       /// <summary>
       /// Carries no Authorize attribute; the remote call instead sends the headers that
       /// TokenManager builds from user and password.
       /// </summary>
       [HttpGet]

        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            // WebClient throws a WebException on a non-success reply, and nothing catches it here,
            // so a remote 401 or 500 surfaces as an error from this action.
            string response = wc.DownloadString(baseApi + ApiControllerUrl +  "/GetAll");
            var JavaScriptSerializer = new JavaScriptSerializer();
            // Turns the remote JSON into typed objects, which this server's JSON formatter then
            // serializes again.
            var departmentss = JavaScriptSerializer.Deserialize<List<Zalrimex.Core.Classes.SpartanObject.SpartanObject>>(response);
            return this.Request.CreateResponse(HttpStatusCode.OK, departmentss, Configuration.Formatters.JsonFormatter);
        }



       [HttpGet]

        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            string response = wc.DownloadString(baseApi + ApiControllerUrl +  "/Get?id=" + id);
            var JavaScriptSerializer = new JavaScriptSerializer();
            var departments = JavaScriptSerializer.Deserialize<Zalrimex.Core.Classes.SpartanObject.SpartanObject>(response);
            return this.Request.CreateResponse(HttpStatusCode.OK, departments, Configuration.Formatters.JsonFormatter);
        } 



       [HttpGet] 
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8  };              
            // Where and Order are left out when null or empty and escaped otherwise. For
            // startRowIndex 0, maximumRows 10, an empty Where and Order "Name desc", the URL ends
            // "/ListaSelAll?startRowIndex=0&maximumRows=10&Order=Name%20desc".
            string response = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + Convert.ToString(startRowIndex) + "&maximumRows=" + Convert.ToString(maximumRows) + (string.IsNullOrEmpty(Where)?"": "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));            
            // The remote paging JSON, RowCount included, is returned as text/plain without being
            // deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };
        }



       [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.SpartanObject.SpartanObject emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            // Set after Headers is assigned from TokenManager, so it adds to that header
            // collection.
            wc.Headers["Content-Type"] = "application/json";
            var JavaScriptSerializer = new JavaScriptSerializer();
            string json = JavaScriptSerializer.Serialize(emp);
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            // The remote body is already JSON text, and CreateResponse encodes the string again,
            // so a quoted "5" from the remote Post reaches the client quoted a second time.
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


       [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.SpartanObject.SpartanObject emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            wc.Headers["Content-Type"] = "application/json";
            var JavaScriptSerializer = new JavaScriptSerializer();
            string json = JavaScriptSerializer.Serialize(emp);
            // The id in the query comes from emp's key, so it agrees with the Object_Id in the
            // body that Put compares it against.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Object_Id), "PUT", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


       [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            wc.Headers["Content-Type"] = "application/json";
           
            // DELETE is sent through UploadString with an empty body, and the Content-Type header
            // set above goes with it.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }        
       
    }
}
