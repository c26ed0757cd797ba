using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_User_Status;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_User_Status;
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

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controla las solicitudes de la entidad Spartan_User_Status
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_StatusController : BaseApiController
    {
        /// <summary>
        /// Injected service behind every non-tunnel action. The tunnel actions never use it and go
        /// over HTTP instead.
        /// </summary>
        private ISpartan_User_StatusService service;
        /// <summary>
        /// Informa la url del api.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Dirección utilizada para escribir la ruta completa.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Constructor de la clase Zalrimex.WebApi.Controllers.Spartan_User_StatusController.
        /// </summary>
        public Spartan_User_StatusController(ISpartan_User_StatusService service)
        {
            this.service = service;
            // The DBBaseURL app setting must exist, or ToString throws and the controller cannot
            // be built. Its value is joined directly in front of ApiControllerUrl, so it must end
            // with a slash to yield a path such as …/api/Spartan_User_Status/GetAll.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // This property is static, so every construction rewrites the value shared by all
            // instances of this controller.
            ApiControllerUrl = "api/Spartan_User_Status";
        }

        /// <summary>
        /// Selecciona una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status por su Id.
        /// </summary>
        /// <param name="id">Identificador de la entidad.</param>        
        /// <response code="404">Not Found. Si el recurso no es encontrado.</response>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var entity = service.GetByKey(id, false);

            // Answers 200 with whatever GetByKey returns. This action has no separate not-found
            // branch.
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona todas las entidades de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>  
        /// <response code="404">Not Found. Si el recurso no es encontrado.</response>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Lista las entidades de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        /// <param name="startRowIndex">Fila inicial.</param>
        /// <param name="maximumRows">Número máximo de filas a retornar.</param>
        /// <param name="where">Cláusula Where para realizar la búsqueda.</param>
        /// <param name="order">Ordenado por los campos.</param>
        /// <response code="404">Not Found. Si el recurso no es encontrado.</response>  
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var page = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same where clause but no paging, so RowCount is the total of all
            // matches. For example, 45 matching rows with maximumRows 10 still reports 45. It
            // overwrites any RowCount the page call set.
            page.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, page, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Crea una nueva entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        /// <param name="varSpartan_User_Status">Entidad.</param>
        /// <response code="400">Bad Request. Si la solicitud no es entendida por problemas de la sintaxis.</response>
        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Status varSpartan_User_Status)
        {
            if (ModelState.IsValid)
            {
                var response = "-1";
                try
                {
                    // The insert result is sent back as a string, so a returned value of 7 reaches
                    // the client as the JSON string "7".
                    response = Convert.ToString(service.Insert(varSpartan_User_Status));
                }
                catch (ServiceException exc)
                {
                    // Only ServiceException becomes a 500 carrying its message. Any other
                    // exception propagates to the framework.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            // Flattens the errors of every bound property into one list of messages for the 400
            // body.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Actualiza una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        /// <param name="id">Identificador de la entidad.</param>
        /// <param name="varSpartan_User_Status">Entidad.</param>
        /// <response code="400">Bad Request. Si la solicitud no es entendida por problemas de la sintaxis.</response>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_User_Status varSpartan_User_Status)
        {
            // A route id that differs from User_Status_Id also takes the 400 path. There
            // ModelState may hold no errors, so the body is an empty list, e.g. id 5 with
            // User_Status_Id 6.
            if (ModelState.IsValid && id == varSpartan_User_Status.User_Status_Id)
            {
                var response = "-1";
                try
                {
                    response = Convert.ToString(service.Update(varSpartan_User_Status));
                }
                catch (ServiceException exc)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var response = "-1";
            try
            {
                // Same handling as Post: a ServiceException gives a 500 with its message,
                // otherwise 200 with the result as a string.
                response = Convert.ToString(service.Delete(id));
            }
            catch (ServiceException exc)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exc.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }       

        /// <summary>
        /// Selecciona todas las entidades de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary> 
        /// <response code="404">Not Found. Si el recurso no es encontrado.</response> 
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string jsonString;

            // This action has no Authorize attribute. The caller's user and password become an
            // authentication header for the call to the authorized GetAll at baseApi. A
            // non-success status from that call surfaces as a WebException.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var js = new JavaScriptSerializer();
            // The list is deserialized and then returned through the JSON formatter, so it is
            // re-serialized rather than passed through as text.
            var list = js.Deserialize<List<Spartan_User_Status>>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status por su Id.
        /// </summary> 
        /// <response code="404">Not Found. Si el recurso no es encontrado.</response> 
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string jsonString;

            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var js = new JavaScriptSerializer();
            var entity = js.Deserialize<Spartan_User_Status>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Lista las entidades de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>       
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 is set here so non-ASCII text in the page decodes correctly. The other tunnel
            // actions keep the client's default encoding.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are left out when null or empty, so the downstream defaults of ""
            // apply. When present, they are escaped so characters such as &, = and spaces stay
            // inside the value. Query names bind case-insensitively, so Where fills the where
            // parameter.
            string jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                                                                        (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                                                        (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                                                     );

            // The downstream text is returned as is, as text/plain, so the page and its RowCount
            // are not re-serialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(jsonString, Encoding.UTF8, "text/plain")
            };
        }

        /// <summary>
        /// Inserta una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Spartan_User_Status emp, string user, string password)
        {
            var client = new WebClient();
            // Assigning Headers replaces the whole collection, so Content-Type has to be set after
            // this line or it is lost.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            var jsonString = client.UploadString(baseApi + ApiControllerUrl + "/Post", "POST", json);
            // The downstream body is already JSON. Wrapping it as a string encodes it again, so a
            // body of "7" arrives as "\"7\"".
            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Spartan_User_Status emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The query id is taken from User_Status_Id on the entity itself, so the downstream
            // Put sees a matching id.
            var jsonString = client.UploadString(baseApi + ApiControllerUrl + "/Put?Id=" + emp.User_Status_Id, "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Elimina una entidad de clase Zalrimex.Core.Classes.Spartan_User_Status.Spartan_User_Status.
        /// </summary>
        /// <param name="id">Identificador del objeto.</param>
        /// <response code="400">Bad Request. Si la solicitud no es entendida por problemas de la sintaxis.</response>        
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // DELETE goes through UploadString with an empty body, because the id travels only in
            // the query.
            var jsonString = client.UploadString(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString(), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }
    }
}
