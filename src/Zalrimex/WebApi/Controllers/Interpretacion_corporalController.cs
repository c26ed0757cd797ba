/*
 * Exposes HTTP endpoints to read, page, create, update and delete Interpretacion_corporal records,
 * passing each call to the injected service and returning the result as JSON. Each write endpoint
 * records an entry through the bitacora service, built by BitacoraHelper, whether the write
 * succeeds or fails. On a ServiceException it logs the failure and answers 500 with the exception
 * message. A Datos_Generales pair reads and updates a subset of fields. Tunnel methods build an
 * auth header from a caller-supplied user and password, then forward the request with WebClient to
 * the api/Interpretacion_corporal route under the configured DBBaseURL.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using oAuth.WebAPI;
using oAuth.WebApi;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Interpretacion_corporalController : BaseApiController
    {
        private const int object_id = 44387;
        private Zalrimex.Services.Interpretacion_corporal.IInterpretacion_corporalService service;
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so every instance shares one value, and each constructor call sets it again. The
        /// tunnel methods build their forwarding URLs from it.
        /// </summary>
        public static new string ApiControllerUrl { get; set; }
        public string baseApi;
         
        public Interpretacion_corporalController(Zalrimex.Services.Interpretacion_corporal.IInterpretacion_corporalService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is missing, the indexer returns null and ToString throws,
            // so the controller cannot be constructed. The value is concatenated directly before
            // api/Interpretacion_corporal, so it must carry its own trailing separator.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Interpretacion_corporal";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        
        #region Methods GET

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal> lst = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page for the given start row, page size, filter and order.
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporalPagingModel lst = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count query using the same filter and ignores the
            // paging arguments, so clients can compute page totals from it.
            lst.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal> lst = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal> lst = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }
        #endregion Methods

        #region Methods POST
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal varInterpretacion_corporal)
        {
            if (this.ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws, and that path returns 500 before the value is
                // sent.
                object id = "-1";
                try
                {
                    // The new key returned by Insert is kept as a string and sent back to the
                    // client as the response body.
                    id = Convert.ToString(service.Insert(varInterpretacion_corporal));                    
                    // The key is parsed back to an int for the log entry. A non-numeric key would
                    // raise FormatException, which the ServiceException handler below does not
                    // catch.
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal));
                    // This log insert is inside the same try as the data insert. A
                    // ServiceException thrown here is handled like a failed insert: a failure
                    // entry with key 0 and a 500 response, even though the row already exists.
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // Failed inserts are logged with key 0 because no key was produced, plus the
                    // serialized payload and the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal), false, ex.Message);
                    this.serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var modelErrors = new List<string>();
                // Take all Model Errors from Bad Request and Add in list to Return Response
                modelErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                // The errors are joined with commas for the log entry, while the 400 response
                // returns them as a list.
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal), false, string.Join(",", modelErrors.ToArray()));
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, modelErrors);
            }

        }
        #endregion Methods

        #region Methods PUT
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal varInterpretacion_corporal)
        {
            // The route id must match the body's Folio. If only the ids differ, ModelState has no
            // errors, so the 400 body is an empty list and the logged message is empty.
            if (ModelState.IsValid && id == varInterpretacion_corporal.Folio)
            {
                string rows = "-1";

                try
                {
                    // Update's return value is sent back as a string. It stays "-1" only when a
                    // ServiceException skips the assignment.
                    rows = Convert.ToString(service.Update(varInterpretacion_corporal));
                    // Unlike Post, the log key comes from the route id, which the check above has
                    // already matched to Folio.
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal));
                    this.serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal), false, ex.Message);
                    this.serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var modelErrors = new List<string>();
                // Take all Model Errors from Bad Request and Add in list to Return Response
                modelErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal), false, string.Join(",", modelErrors.ToArray()));
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, modelErrors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string rows = "-1";

            try
            {
                // The service's return value is sent back as a string. There is no model check
                // here; only the id identifies the row.
                rows = Convert.ToString(service.Delete(id));
                // The serialized id is logged as the payload, since there is no body.
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_corporal", new JavaScriptSerializer().Serialize(id));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_corporal", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
        }
       
        #endregion Methods

        #region Methods PUT Datos_Generales
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal varInterpretacion_corporal_Datos_Generales)
        {
            // Neither ModelState nor a route id is checked before this partial update. The row is
            // identified only by the body's Folio.
            string rows = "-1";

            try
            {
                rows = Convert.ToString(service.Update_Datos_Generales(varInterpretacion_corporal_Datos_Generales));

                // Logged under the same procedure name as the full Put, so log entries do not
                // separate full updates from general-data updates.
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, varInterpretacion_corporal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal_Datos_Generales));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, varInterpretacion_corporal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_corporal_Datos_Generales), false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
        }		
		
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {													  						
            // Reads the record through the paged query with start 1, size 1 and a Folio filter;
            // for id 7 the filter is Interpretacion_corporal.Folio='7'. First throws
            // InvalidOperationException if no row matches, and it is not caught here.
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal item = service.ListaSelAll(1, 1, "Interpretacion_corporal.Folio='" + id + "'", "").Interpretacion_corporals.First();
                
            // Only the seven fields below are copied to a fresh object; every other property keeps
            // its default value in the response.
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal res = new Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal();
            res.Folio = item.Folio;
            res.Nombre = item.Nombre;
            res.Descripcion = item.Descripcion;
            res.Sexo = item.Sexo;
            res.Sexo_Sexo = item.Sexo_Sexo;
            res.Limite_inferior = item.Limite_inferior;
            res.Limite_superior = item.Limite_superior;
            
			return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }		
		
		#endregion Methods

        #region GenerateID

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_corporalGenerateID()
        {
            // An entity with all default values is inserted so the service issues a new key. This
            // GET endpoint therefore writes a row every time it is called.
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal item = new Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal();
            
            object id = "-1";
            try
            {
                id = Convert.ToString(service.Insert(item));
					
				// Logged under its own procedure label so these key reservations can be told apart
				// from ordinary Post inserts.
				var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_corporalGenerateID", new JavaScriptSerializer().Serialize(item));
                this.serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(this.Request, 44387, 0, BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_corporalGenerateID", new JavaScriptSerializer().Serialize(item), false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        #endregion GenerateID

        #region Tunnel
        /// <summary>
        /// The tunnel methods carry no Authorize attribute. Authentication happens on the forwarded
        /// call, using the header TokenManager builds from the user and password parameters.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException when the remote call returns an error status.
            // Nothing here catches it.
            var strData = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized into entities and then serialized again by this
            // controller's JSON formatter.
            List<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal> results = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal>>(strData);
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended to the query string, so the remote Get binds it from there.
            var strData = wc.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal results = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal>(strData);
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel sets UTF-8 explicitly on the WebClient; the others use WebClient's
            // default encoding.
            System.Net.WebClient WebClient = new System.Net.WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are escaped and appended only when non-empty. For example, Where "a
            // = 1" becomes &Where=a%20%3D%201.
            var strData = WebClient.DownloadString((this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows) + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote body is passed through unparsed as text/plain, unlike the other tunnels,
            // which return formatter output.
            HttpResponseMessage res = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(strData,
                 Encoding.UTF8, "text/plain")
            };
            return res;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the remote response body as text. Passing it to CreateResponse
            // encodes it as a JSON string, so clients receive the remote JSON quoted.
            var strData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);

        }
        
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Interpretacion_corporal.Interpretacion_corporal emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // Folio is sent as the Id query value so the remote Put's check, route id against body
            // Folio, passes for the same entity.
            var strData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // A DELETE with an empty body; the id travels only in the query string.
            var strData = wc.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);
        }

        #endregion Tunnel
    }
}
