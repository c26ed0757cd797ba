/*
 * Exposes the Tipos_de_Descuento records over HTTP, passing reads and writes to the injected
 * ITipos_de_DescuentoService and recording every write, whether it succeeds or fails, through
 * ISpartan_Bitacora_SQLService. Reads return whatever the service yields as JSON with status 200.
 * Writes return the service result as a string, 500 with the message when the service throws a
 * ServiceException, or 400 with the validation messages. The Tunnel actions carry no [Authorize].
 * They take a user and password, get headers from TokenManager, and replay the call over HTTP
 * against this same controller at the configured base address.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipos_de_Descuento;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipos_de_Descuento;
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
    public class Tipos_de_DescuentoController : BaseApiController
    {
        
        #region Variables

        /// <summary>
        /// Passed unchanged as the second argument of every BitacoraHelper.GetBitacora call, so all
        /// Bitacora rows written here share this value.
        /// </summary>
        private static int object_id=44737;
        /// <summary>
        /// Does all reads and writes of Tipos_de_Descuento records.
        /// </summary>
        private ITipos_de_DescuentoService service;
        /// <summary>
        /// Receives one Bitacora record after each write attempt, including failed ones.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from configuration in the constructor and used only by the Tunnel actions as the
        /// start of the forwarded URL.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and rewritten with the same value each time a
        /// controller is constructed.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion

        #region Constructor

        public Tipos_de_DescuentoController(ITipos_de_DescuentoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist; if it is missing, calling ToString on the null
            // value throws and the controller cannot be created. The paths below are appended with
            // no separator, so the value must end with a slash.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Descuento";
        }

        #endregion

        #region Fields

        #region Row Selects

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is sent with status 200 as is; no check is made here for a missing key.
            var varTipos_de_Descuento = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Descuento, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varTipos_de_Descuentoes = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Descuentoes, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varTipos_de_Descuentoes = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count query using the same filter, so it gives the
            // total number of matching rows rather than the size of the returned page.
            varTipos_de_Descuentoes.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Descuentoes, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varTipos_de_Descuentoes = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Descuentoes, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varTipos_de_Descuentoes = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Descuentoes, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region CRUD Operations

        [Authorize]
        public HttpResponseMessage Post(Tipos_de_Descuento varTipos_de_Descuento)
        {
            if (this.ModelState.IsValid)
            {
                string strResult = "-1";
                try
                {
                    // The new key comes back from Insert and is kept as a string for the response.
                    // It is parsed again as an int for the Bitacora record, so a non-numeric
                    // result would throw there.
                    strResult = Convert.ToString(service.Insert(varTipos_de_Descuento));
                    var log = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),true);
                    serviceBitacora.Insert(log);
                }
                catch (ServiceException ex)
                {
                    // Failed inserts have no key, so the Bitacora record uses 0 as the record id
                    // and stores the exception message.
                    var log = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),false, ex.Message);
                    serviceBitacora.Insert(log);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 
                    
                }
                return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model-binding error gives its ErrorMessage or, when that is empty, the
                // message of the exception behind it. All are flattened into one list for the 400
                // body and joined with commas for the Bitacora record.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(log);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipos_de_Descuento varTipos_de_Descuento)
        {
            if (this.ModelState.IsValid)
            {
                // The route id must equal the body's Clave. If the model is valid but they differ,
                // control drops to the error block below with an empty error list. For example, id
                // 5 with Clave 7 gives a 400 with an empty list and a Bitacora message of "".
                if (id == varTipos_de_Descuento.Clave)
                {
                    string strResult = "-1";
                    try
                    {
                        strResult = Convert.ToString(service.Update(varTipos_de_Descuento));
                        var log = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),true);
                        serviceBitacora.Insert(log);
                    }
                    catch (ServiceException ex)
                    {
                        // Unlike Post, the failure record uses the route id, because the key is
                        // already known.
                        var log = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),false, ex.Message);
                        serviceBitacora.Insert(log);
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 

                    }
                    return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
                }
            }
            // Reached both when validation fails and when the ids differ; the Bitacora record
            // still uses the route id.
            List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            var log2 = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(log2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strResult = "-1";
            try
            {
                strResult = Convert.ToString(service.Delete(id));
                // The id itself is serialized as the logged payload, since no body exists for a
                // delete.
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Descuento", new JavaScriptSerializer().Serialize(id),true);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Descuento", new JavaScriptSerializer().Serialize(id),false, ex.Message);
                serviceBitacora.Insert(log);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 

            }
            return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Takes no route id and does not check ModelState. The body's Clave is the only key, and
        /// it is also used as the Bitacora record id.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipos_de_Descuento varTipos_de_Descuento_Datos_Generales)
        {
            string strResult = "-1";
            try
            {
                strResult = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Descuento_Datos_Generales));
                // Logged under the same procedure name as the full Put, so the two kinds of update
                // are told apart in the Bitacora table only by their payload.
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, varTipos_de_Descuento_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento_Datos_Generales),true);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, varTipos_de_Descuento_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Descuento", new JavaScriptSerializer().Serialize(varTipos_de_Descuento_Datos_Generales),false, ex.Message);
                serviceBitacora.Insert(log);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 

            }
            return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads the first row of a one-row page filtered on Clave. First throws
            // InvalidOperationException when no row matches, so an unknown id does not produce a
            // 404.
            var item = service.ListaSelAll(1, 1, "Tipos_de_Descuento.Clave='"+id.ToString()+"'","").Tipos_de_Descuentos.First();
            // Only Clave and Nombre are copied onto a new object; every other property keeps its
            // default value in the response.
            Tipos_de_Descuento obj = new Tipos_de_Descuento();
            obj.Clave = item.Clave;
            obj.Nombre = item.Nombre;
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_DescuentoGenerateID()
        {
            // An empty entity is inserted only to obtain a newly generated key, which is returned
            // as a string; the row then exists with default values until a later update fills it.
            Tipos_de_Descuento varTipos_de_Descuento = new Tipos_de_Descuento();
            string strResult = "-1";
            try
            {
                strResult = Convert.ToString(service.Insert(varTipos_de_Descuento));
                // Logged as an INSERT under its own procedure name, which keeps these rows apart
                // from normal Post inserts.
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(strResult), BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_DescuentoGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),true);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException ex)
            {
                var log = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_DescuentoGenerateID", new JavaScriptSerializer().Serialize(varTipos_de_Descuento),false, ex.Message);
                serviceBitacora.Insert(log);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message); 

            }
            return Request.CreateResponse(HttpStatusCode.OK, strResult, Configuration.Formatters.JsonFormatter);
        }

        #endregion
        #endregion

        #region Tunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            // The credentials come in the query string and are exchanged for authentication
            // headers. The forwarded request then meets the [Authorize] check of the target
            // action.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws WebException on a non-success status, so an error from the
            // forwarded call surfaces as an exception here rather than as the original status
            // code.
            string returns = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The JSON text is parsed into entities and then serialized again with this API's JSON
            // formatter.
            List<Tipos_de_Descuento> ls = serializer.Deserialize<List<Tipos_de_Descuento>>(returns);
            return Request.CreateResponse(HttpStatusCode.OK, ls, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is added to the query string as is; an int needs no escaping.
            string returns = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Tipos_de_Descuento obj = serializer.Deserialize<Tipos_de_Descuento>(returns);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            
            // Set before the download so the response bytes are decoded as UTF-8, which matters
            // for non-ASCII characters in names.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are escaped and added only when non-empty; otherwise the target's
            // optional parameters fall back to "".
            string returns = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))) + ((string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))));
            // The forwarded body is relayed word for word as UTF-8 plain text without being
            // parsed, unlike the other tunnel reads.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(returns, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipos_de_Descuento emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Needed so the target action binds the uploaded text as a JSON Tipos_de_Descuento
            // body.
            webClient.Headers["Content-Type"] = "application/json";
            
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string stringEmp = jss.Serialize(emp);

            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", stringEmp);
            // The raw response text, for example the new key, is wrapped as a JSON string value
            // instead of being parsed.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipos_de_Descuento emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string stringEmp = jss.Serialize(emp);

            // The query Id is taken from the same object as the body, so the id check in Put
            // always passes for tunnelled calls.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", stringEmp);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString is used only to send the DELETE verb; the body is empty and the id
            // travels in the query string.
            string response = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
