/*
 * Exposes Web API endpoints that read, page, insert, update and delete Nivel_de_Satisfaccion
 * records through the injected service. Each write (insert, update, delete) is followed by one
 * serviceBitacora.Insert entry built by BitacoraHelper.GetBitacora. That entry carries object_id,
 * the affected key, the operation type, a procedure name, the JSON of the input and a success
 * flag, plus the error text when the write fails. The TUNNEL methods call this same controller's
 * routes over HTTP at baseApi plus ApiControllerUrl. They attach a header obtained from the
 * supplied user and password and relay the response.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Web.Http;
    using System.Web.Script.Serialization;
    using oAuth.WebApi.Helpers;
    using Zalrimex.Core.Classes.Nivel_de_Satisfaccion;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Nivel_de_Satisfaccion;
    using Zalrimex.Services.Spartan_Bitacora_SQL;

    public class Nivel_de_SatisfaccionController : BaseApiController
    {
        #region Variables privadas
        private INivel_de_SatisfaccionService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the object identifier to every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44326;
        public string baseApi;
        #endregion

        #region Propiedades
        /// <summary>
        /// Static, so it is shared by all instances; the constructor reassigns it each time, and
        /// the tunnel methods read it to build their target URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Constructores
        public Nivel_de_SatisfaccionController(INivel_de_SatisfaccionService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL setting makes the indexer return null and ToString throw, so the
            // controller cannot be constructed without it.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            Nivel_de_SatisfaccionController.ApiControllerUrl = "api/Nivel_de_Satisfaccion";
        }
        #endregion

        # region Métodos de la Tabla
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var query1 = this.service.GetByKey(id);
            return Request.CreateResponse<Nivel_de_Satisfaccion>(HttpStatusCode.OK, query1, Configuration.Formatters.JsonFormatter);
        }           

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var query1 = this.service.SelAll();
            return Request.CreateResponse<IList<Nivel_de_Satisfaccion>>(HttpStatusCode.OK, query1, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls are made with the same where filter: one fetches the requested
            // page, the other counts every matching row so RowCount reflects the whole result, not
            // just this page.
            var query1 = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            query1.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse<Nivel_de_SatisfaccionPagingModel>(HttpStatusCode.OK, query1, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var query1 = this.service.SelAllComplete();
            return Request.CreateResponse<IList<Nivel_de_Satisfaccion>>(HttpStatusCode.OK, query1, Configuration.Formatters.JsonFormatter);            
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Unlike the parameterless GetAll, this overload forwards the caller's filter and sort
            // strings together with a false flag.
            var query1 = this.service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Nivel_de_Satisfaccion>>(HttpStatusCode.OK, query1, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage Post(Nivel_de_Satisfaccion varNivel_de_Satisfaccion)
        {
            if (ModelState.IsValid)
            {
                // Keeps "-1" only until Insert returns; on success it holds the new key as text,
                // which is both returned to the caller and parsed back to int for the log entry.
                string strUltimoIdEnlazado = "-1";
                try
                {
                    strUltimoIdEnlazado = Convert.ToString(service.Insert(varNivel_de_Satisfaccion));
                    var _data = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strUltimoIdEnlazado), BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), true);
                    serviceBitacora.Insert(_data);
                }
                catch (ServiceException ex)
                {
                    // The failure entry uses key 0 because no record was created.
                    var _data = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), false, ex.Message);
                    serviceBitacora.Insert(_data);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                }
                return Request.CreateResponse<string>(HttpStatusCode.OK, strUltimoIdEnlazado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list, using the exception message when
                // an error has an empty ErrorMessage; the same list is joined with commas for the
                // log entry and returned as the 400 body.
                var errors = ModelState
                    .SelectMany(m => m.Value.Errors
                        .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                        .ToList()).ToList();
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(_data);
                return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errors);
            }                
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Nivel_de_Satisfaccion varNivel_de_Satisfaccion)
        {
            // Both conditions must hold: a valid model and a route id equal to the body's Clave.
            // If only the ids differ, the errors list below is empty and the client gets 400 with
            // an empty array.
            if (ModelState.IsValid && id == varNivel_de_Satisfaccion.Clave)
            {
                string strUltimoIdEnlazado = "-1";
                try
                {
                    // The update result is converted to text and returned as the 200 body, in the
                    // same way Post returns the inserted key.
                    strUltimoIdEnlazado = Convert.ToString(service.Update(varNivel_de_Satisfaccion));
                    var _data = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), true);
                    serviceBitacora.Insert(_data);
                }
                catch (ServiceException ex)
                {
                    var _data = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), false, ex.Message);
                    serviceBitacora.Insert(_data);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                }
                return Request.CreateResponse<string>(HttpStatusCode.OK, strUltimoIdEnlazado, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState
                .SelectMany(m => m.Value.Errors
                    .Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                    .ToList()).ToList();
            // The rejected update is logged with the route id, not the body's Clave, so the entry
            // points at the record the caller addressed.
            var _data1 = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(_data1);
            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errors);
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strUltimoIdEnlazado = "-1";
            try
            {
                strUltimoIdEnlazado = Convert.ToString(service.Delete(id));
                // The log payload is just the serialized id, since no entity body is received for
                // a delete.
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(_data);
            }
            catch (ServiceException ex)
            {
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(_data);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, strUltimoIdEnlazado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, there is no model-state check or id match here; the key for the log comes
        /// from the body's Clave, and the entry reuses the sp_UpdNivel_de_Satisfaccion name.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Nivel_de_Satisfaccion varNivel_de_Satisfaccion_Datos_Generales)
        {
            string strUltimoIdEnlazado = "-1";
            try
            {
                strUltimoIdEnlazado = Convert.ToString(service.Update_Datos_Generales(varNivel_de_Satisfaccion_Datos_Generales));
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, varNivel_de_Satisfaccion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion_Datos_Generales), true);
                serviceBitacora.Insert(_data);
            }
            catch (ServiceException ex)
            {
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, varNivel_de_Satisfaccion_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdNivel_de_Satisfaccion", new JavaScriptSerializer().Serialize(varNivel_de_Satisfaccion_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(_data);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, strUltimoIdEnlazado, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paging query with a one-row page and a filter on Clave; for id 7 the
            // filter is "Nivel_de_Satisfaccion.Clave='7'". First throws InvalidOperationException
            // when no row matches, so an unknown id is not answered with an empty object.
            Nivel_de_Satisfaccion varNivel_de_Satisfaccion =  (service.ListaSelAll(1, 1, "Nivel_de_Satisfaccion.Clave='" + id.ToString() + "'", "")).Nivel_de_Satisfaccions.First();
            // A fresh instance receives only Clave and Descripcion, so the response carries just
            // those two fields and every other property keeps its default.
            Nivel_de_Satisfaccion var = new Nivel_de_Satisfaccion();

            var.Clave = varNivel_de_Satisfaccion.Clave;
            var.Descripcion = varNivel_de_Satisfaccion.Descripcion;

            return Request.CreateResponse<Nivel_de_Satisfaccion>(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage Nivel_de_SatisfaccionGenerateID()
        {
            // Inserting a new, unset instance creates a row solely to obtain its key, which is
            // returned as text so a client can reserve the id before filling the record in.
            Nivel_de_Satisfaccion _varNivel_de_Satisfaccion = new Nivel_de_Satisfaccion();
            string strUltimoIdEnlazado = "-1";
            try
            {
                strUltimoIdEnlazado = Convert.ToString(service.Insert(_varNivel_de_Satisfaccion));
                // Logged under its own procedure name so these placeholder inserts can be told
                // apart from Post inserts in the log.
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strUltimoIdEnlazado), BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_SatisfaccionGenerateID", new JavaScriptSerializer().Serialize(_varNivel_de_Satisfaccion), true);
                serviceBitacora.Insert(_data);
            }
            catch (ServiceException ex)
            {
                var _data = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Nivel_de_SatisfaccionGenerateID", new JavaScriptSerializer().Serialize(_varNivel_de_Satisfaccion), false, ex.Message);
                serviceBitacora.Insert(_data);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, strUltimoIdEnlazado, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region TUNNEL
        /// <summary>
        /// Carries no Authorize attribute; authorization instead happens on the inner GetAll call,
        /// using the header built from the user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/GetAll";
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var dataEmp = Client.DownloadString(brokerServiceUrl);
            // The JSON returned by the inner call is deserialized into a list and then serialized
            // again by the JSON formatter for this response.
            List<Nivel_de_Satisfaccion> _List = new JavaScriptSerializer().Deserialize<List<Nivel_de_Satisfaccion>>(dataEmp);
            return Request.CreateResponse<List<Nivel_de_Satisfaccion>>(HttpStatusCode.OK, _List, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id is appended as a query string; the inner Get returns one record, which is
            // round-tripped through JavaScriptSerializer like GetAllTunnel does.
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            var dataEmp = Client.DownloadString(brokerServiceUrl);
            Nivel_de_Satisfaccion _List = new JavaScriptSerializer().Deserialize<Nivel_de_Satisfaccion>(dataEmp);
            return Request.CreateResponse<Nivel_de_Satisfaccion>(HttpStatusCode.OK, _List, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are appended only when non-empty and are escaped first, so a filter
            // of "Clave=1" becomes "&Where=Clave%3D1" and survives the query string intact.
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/ListaSelAll?" 
                +"startRowIndex=" + startRowIndex.ToString() 
                + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set explicitly so that non-ASCII text in the paged JSON keeps its
            // characters when it is read.
            Client.Encoding = Encoding.UTF8;
            var dataEmp = Client.DownloadString(brokerServiceUrl);
            // The inner response is relayed as raw text/plain without being deserialized, so the
            // caller receives the paging JSON exactly as the inner ListaSelAll produced it.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(dataEmp, Encoding.UTF8, "text/plain")
            };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Nivel_de_Satisfaccion emp, string user, string password)
        {
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/Post";
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The inner Post binds its parameter from the request body, so the body is sent as
            // JSON with a matching Content-Type.
            Client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            var dataEmp = Client.UploadString(new Uri(brokerServiceUrl), "POST", json);
            // dataEmp is the inner endpoint's response text, such as the quoted new key, and it is
            // wrapped again as a JSON string. A non-success status from the inner call makes
            // UploadString throw instead.
            return Request.CreateResponse<string>(HttpStatusCode.OK, dataEmp, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Nivel_de_Satisfaccion emp, string user, string password)
        {
            // The route id is taken from emp.Clave, so the inner Put's check that the id equals
            // Clave always passes and only model validation can reject the request.
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString();
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            Client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            var dataEmp = Client.UploadString(new Uri(brokerServiceUrl), "PUT", json);
            return Request.CreateResponse<string>(HttpStatusCode.OK, dataEmp, Configuration.Formatters.JsonFormatter);
        }
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string brokerServiceUrl = this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            WebClient Client = new WebClient();
            Client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            Client.Headers["Content-Type"] = "application/json";
            // The DELETE is sent with an empty body because the inner Delete reads only the id
            // from the query string.
            var dataEmp = Client.UploadString(new Uri(brokerServiceUrl), "DELETE", "");
            return Request.CreateResponse<string>(HttpStatusCode.OK, dataEmp, Configuration.Formatters.JsonFormatter);
        }
        #endregion

    }
}
