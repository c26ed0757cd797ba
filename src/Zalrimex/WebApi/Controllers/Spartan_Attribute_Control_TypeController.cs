/*
 * Serves Spartan_Attribute_Control_Type records, keyed by a short ControlTypeId, over HTTP.
 * Authorized actions read, page, insert, update and delete through the injected service and answer
 * with JSON. The Tunnel actions instead take a user and password, build headers with TokenManager,
 * and forward the same request to this controller's route on the server at the DBBaseURL setting,
 * returning what comes back. Both paths rely on the constructor setting baseApi and the static
 * ApiControllerUrl, which together form each forwarded URL. A ServiceException becomes a 500
 * reply, and an invalid body becomes a 400 reply listing the model errors.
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
    public class Spartan_Attribute_Control_TypeController : BaseApiController
    {
      
        private Zalrimex.Services.Spartan_Attribute_Control_Type.ISpartan_Attribute_Control_TypeService service;
        public string baseApi;
         /// <summary>
         /// Static per controller class, so this one holds "api/Spartan_Attribute_Control_Type"
         /// apart from other controllers' property of the same name; each constructor call writes
         /// it again.
         /// </summary>
         public static string ApiControllerUrl { get; set; } 

        public Spartan_Attribute_Control_TypeController(Zalrimex.Services.Spartan_Attribute_Control_Type.ISpartan_Attribute_Control_TypeService service)
        {
            this.service = service;
           // The key must be present in appSettings, since ToString on a missing value throws.
           // Base and route are joined directly, so a base ending in "/" plus the route plus
           // "/GetAll" forms the GetAll URL.
           baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
           ApiControllerUrl = "api/Spartan_Attribute_Control_Type";
        }


        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type varA = service.GetByKey(id, false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type> varA = service.SelAll(false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_TypePagingModel varA = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second query with the same where fills RowCount with the total number of matches.
            // Both calls must use the same filter, or the page and the total describe different
            // sets.
            varA.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }


        


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type> varA = service.SelAllComplete(false); 
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }

     
        /// <summary>
        /// This overload of GetAll is chosen when where and order are supplied, and it passes both
        /// to SelAll unchanged; the parameterless GetAll passes only the flag.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type> varA = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varA, Configuration.Formatters.JsonFormatter);
        }

        // POST /resource  
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type varSpartan_Attribute_Control_Type)
        {
            // When binding fails, ModelState is invalid and the else branch returns every
            // collected error without calling the service.
            if (ModelState.IsValid)
            {
                var retorno = "-1";
                try
                {
                    // The service's return value, converted to text, becomes the 200 body; a
                    // ServiceException instead goes straight to the 500 below.
                    retorno = Convert.ToString(service.Insert(varSpartan_Attribute_Control_Type));
                }
                catch(Zalrimex.Core.Exceptions.Service.ServiceException ex)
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
        [HttpPut]
        public HttpResponseMessage Put(short id, Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type varSpartan_Attribute_Control_Type)
        {
            // Both checks must pass: the model is valid and the route id equals ControlTypeId.
            // Otherwise the request gets a 400 and Update is not called.
            if (ModelState.IsValid && id == varSpartan_Attribute_Control_Type.ControlTypeId)
            {
                var retorno = "-1";
                try
                {
                    retorno = Convert.ToString(service.Update(varSpartan_Attribute_Control_Type));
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
        public HttpResponseMessage Delete(short id)
        {
            // Overwritten by the service result before the 200 is built; the catch returns before
            // this value is read.
            var retorno = "-1";
            try
            {
                retorno = Convert.ToString(service.Delete(id));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }




       /// <summary>
       /// Tunnel actions take credentials as parameters instead of carrying Authorize, and
       /// TokenManager turns them into the WebClient's headers.
       /// </summary>
       [HttpGet]

        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            string response = wc.DownloadString(baseApi + ApiControllerUrl +  "/GetAll");
            var JavaScriptSerializer = new JavaScriptSerializer();
            // The remote list is deserialized and then serialized again here, so the client sees
            // this server's JSON formatting of the same items.
            var departmentss = JavaScriptSerializer.Deserialize<List<Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type>>(response);
            return this.Request.CreateResponse(HttpStatusCode.OK, departmentss, Configuration.Formatters.JsonFormatter);
        }



       [HttpGet]

        public HttpResponseMessage GetTunnel(short id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            // Calls the remote Get with the short id as text. A remote error reply makes
            // DownloadString throw a WebException, which this action does not handle.
            string response = wc.DownloadString(baseApi + ApiControllerUrl +  "/Get?id=" + id);
            var JavaScriptSerializer = new JavaScriptSerializer();
            var departments = JavaScriptSerializer.Deserialize<Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type>(response);
            return this.Request.CreateResponse(HttpStatusCode.OK, departments, Configuration.Formatters.JsonFormatter);
        } 



       [HttpGet] 
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set so the text is decoded correctly, because it is passed on unchanged
            // below.
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8  };              
            // Query parameters are added only when non-empty and are escaped with
            // EscapeDataString, so a Where of "A = 1" travels as "A%20%3D%201".
            string response = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + Convert.ToString(startRowIndex) + "&maximumRows=" + Convert.ToString(maximumRows) + (string.IsNullOrEmpty(Where)?"": "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));            
            // Returned as text/plain, so the client gets the remote JSON body exactly as received,
            // RowCount included.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain")
            };
        }



       [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            // Declares the JSON body; the serializer below writes emp's public properties in
            // JavaScriptSerializer's format.
            wc.Headers["Content-Type"] = "application/json";
            var JavaScriptSerializer = new JavaScriptSerializer();
            string json = JavaScriptSerializer.Serialize(emp);
            // The remote Post's reply text is itself returned as a JSON string value, so it
            // reaches the client encoded a second time.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


       [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Spartan_Attribute_Control_Type.Spartan_Attribute_Control_Type emp, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            wc.Headers["Content-Type"] = "application/json";
            var JavaScriptSerializer = new JavaScriptSerializer();
            string json = JavaScriptSerializer.Serialize(emp);
            // The query id is emp.ControlTypeId, so it agrees with the key in the body that Put
            // compares it against.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.ControlTypeId), "PUT", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


       [HttpDelete]
        public HttpResponseMessage DeleteTunnel(short id, string user, string password)
        {
            var wc = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) }; 
            wc.Headers["Content-Type"] = "application/json";
           
            // Sends DELETE with an empty body through UploadString, and the remote reply text is
            // wrapped as a JSON string, as in the other write tunnels.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }        
       
    }
}
