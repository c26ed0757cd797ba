/*
 * Exposes Bebidas records over HTTP. Authorized read actions pass straight to IBebidasService and
 * return its result as JSON. Insert, update and delete actions call the service and then write a
 * Spartan_Bitacora_SQL audit record through the second service, both on success and on
 * ServiceException. Each audit record comes from BitacoraHelper.GetBitacora, built from the
 * request, the shared object_id, the affected key, the SQL operation type, a procedure name and
 * the serialized input. The tunnel actions carry no Authorize attribute: they call this same
 * controller's routes at the configured DBBaseURL over WebClient, with headers built by
 * TokenManager from the supplied user and password, and relay the reply.
 */
using Newtonsoft.Json;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Bebidas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Bebidas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class BebidasController : BaseApiController
    {
        #region Variables
        private IBebidasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object id to every audit record this controller writes.
        /// </summary>
        private static int object_id = 44318;
        /// <summary>
        /// Root address read from the DBBaseURL app setting; the tunnel actions prefix it to
        /// ApiControllerUrl. A missing setting makes the ToString call in the constructor throw
        /// NullReferenceException.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances; every constructor call assigns the same value,
        /// so the tunnel URLs always use "api/Bebidas".
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion Variables
        #region Constructors

        /// <summary>
        /// This constructor is mandatory, because the kernel will try to locate the BebidasController constructor
        /// with the same dependency of the supplied on AppSettings
        /// </summary>
        /// <param name="service"></param>
        public BebidasController(IBebidasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Bebidas";
        }

        #endregion Constructors

        #region Methods
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Get([FromUri]int id)
        {
            var response = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage GetAll()
        {
            var response = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total count come from two separate service calls with the same
            // where filter, so RowCount reflects every matching row, not just the maximumRows
            // returned.
            BebidasPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage GetAllComplete()
        {
            var response = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Overload of GetAll that passes the where and order strings through to the service
            // unchanged.
            var response = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpPost]
        public HttpResponseMessage Post([FromBody]Bebidas varBebidas)
        {
            // Invalid model state skips the insert and goes to the else branch, which still logs a
            // failed audit record.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varBebidas));
                    // The audit key is the insert result parsed back to int. A ServiceException
                    // thrown while writing this success record is also caught below, which adds a
                    // failure record with key 0.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsBebidas", new JavaScriptSerializer().Serialize(varBebidas), true);
                    this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException varSE)
                {
                    // Failure records use key 0 because no row was created; the service message
                    // goes into both the audit record and the 500 response body.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsBebidas", new JavaScriptSerializer().Serialize(varBebidas), false, varSE.Message);
                    this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, varSE.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {    //returns the errors to client
                // Flattens every model error into one list, taking the exception message when an
                // error's message text is empty; for example, two bad fields give two entries,
                // which are joined by commas in the audit record.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsBebidas", new JavaScriptSerializer().Serialize(varBebidas), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, [FromBody]Bebidas varBebidas)
        {
            // The route id must equal the body's Clave. When they differ and the model is valid,
            // the else branch runs with an empty errors list, so the client gets 400 with an empty
            // array.
            if (ModelState.IsValid && id == varBebidas.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varBebidas));
                    // Unlike Post, the audit key here is the route id, not the service's return
                    // value.
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdBebidas", new JavaScriptSerializer().Serialize(varBebidas), true);
                    this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                }
                catch (ServiceException varSE)
                {
                    Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdBebidas", new JavaScriptSerializer().Serialize(varBebidas), false, varSE.Message);
                    this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, varSE.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {    //returns the errors to client
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdBebidas", new JavaScriptSerializer().Serialize(varBebidas), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varSpartan_Bitacora_SQL);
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
                // Only the id is serialized into the audit record, since this action receives no
                // body.
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelBebidas", new JavaScriptSerializer().Serialize(id), true);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException varSE)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelBebidas", new JavaScriptSerializer().Serialize(id), false, varSE.Message);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, varSE.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Bebidas varBebidas_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, no ModelState or id check runs here. The audit key comes from the
                // body's Clave, and the entry is logged under the same procedure name as a full
                // update.
                result = Convert.ToString(service.Update_Datos_Generales(varBebidas_Datos_Generales));
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varBebidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdBebidas", new JavaScriptSerializer().Serialize(varBebidas_Datos_Generales), true);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException varSE)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varBebidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdBebidas", new JavaScriptSerializer().Serialize(varBebidas_Datos_Generales), false, varSE.Message);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, varSE.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter such as Bebidas.Clave='7' and asks for one row starting at index 1.
            // First throws InvalidOperationException when no row matches, and that exception is
            // not caught here.
            Bebidas varBebidas_DatosCandidato = service.ListaSelAll(1, 1, "Bebidas.Clave='" + id + "'", "").Bebidass.First();
            // Only Clave and Descripcion are copied into a fresh object, so every other field is
            // returned at its default value.
            Bebidas varBebidas = new Bebidas();
            varBebidas.Clave = varBebidas_DatosCandidato.Clave;
            varBebidas.Descripcion = varBebidas_DatosCandidato.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, varBebidas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage BebidasGenerateID()
        {
            // An empty Bebidas is inserted so that the service produces a new key; each call to
            // this GET therefore creates a row.
            Bebidas varBebidas = new Bebidas();

            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varBebidas));
                // The new key is logged under its own procedure name, separate from ordinary
                // inserts.
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_BebidasGenerateID", new JavaScriptSerializer().Serialize(varBebidas), true);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
            }
            catch (ServiceException varSE)
            {
                Spartan_Bitacora_SQL varSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_BebidasGenerateID", new JavaScriptSerializer().Serialize(varBebidas), false, varSE.Message);
                this.serviceBitacora.Insert(varSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, varSE.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnel Methods
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string dataString;
            // The WebClient is disposed once the body has been read.
            using (var client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Calls this controller's own GetAll at the configured base URL. A non-success
                // status makes DownloadString throw WebException, which is not caught here.
                dataString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            }
            // The reply is deserialized into Bebidas objects and then serialized again by the JSON
            // formatter, so any field the Bebidas type lacks is dropped.
            List<Bebidas> response = new JavaScriptSerializer().Deserialize<List<Bebidas>>(dataString);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string dataString;
            using (var client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id goes in the query string of the remote Get; the reply is parsed as a
                // single Bebidas.
                dataString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            }
            Bebidas response = new JavaScriptSerializer().Deserialize<Bebidas>(dataString);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string dataString;
            // UTF-8 is set on the client so that non-ASCII text in the reply decodes correctly.
            using (System.Net.WebClient webClient = new System.Net.WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are escaped and left out entirely when null or empty. For
                // example, startRowIndex 1, maximumRows 10 and Order "Clave" give
                // ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave.
                dataString = webClient.DownloadString(baseApi + ApiControllerUrl +
                    "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            }
            // The reply body is passed through untouched as text/plain rather than deserialized
            // into a paging model.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(dataString, Encoding.UTF8, "text/plain")
            };
            return response;
            
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Bebidas emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after the headers collection is replaced, so the TokenManager
            // headers do not overwrite it.
            webClient.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var ser = serializer.Serialize(emp);
            // Whatever text the remote Post returns is sent back wrapped as a JSON string value.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", ser);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Bebidas emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var ser = serializer.Serialize(emp);
            // Id goes in the query string and must equal emp.Clave, or the remote Put answers with
            // a 400.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", ser);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString with the DELETE verb and an empty body sends the request; the remote
            // reply text is returned as a JSON string.
            var response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #endregion Methods
    }
}
