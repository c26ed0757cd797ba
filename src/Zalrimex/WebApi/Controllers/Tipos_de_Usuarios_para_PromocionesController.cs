/*
 * Exposes authorized HTTP actions that read, page, insert, update and delete
 * "Tipos_de_Usuarios_para_Promociones" records through the injected service. Reads return the
 * service result as JSON with status 200. Each write the service performs also produces one log
 * record through serviceBitacora, built by BitacoraHelper from the request, object_id, the key,
 * the operation type, a procedure name, the serialized payload, a success flag and any error text.
 * A ServiceException becomes a 500 response carrying its message, and invalid model state becomes
 * a 400 response carrying the error list. The Tunnel actions forward calls to this same route on
 * the server named by the DBBaseURL setting, using WebClient with headers obtained from a user and
 * password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Data;
using Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones;
using Zalrimex.Services.Tipos_de_Usuarios_para_Promociones;
using Zalrimex.Core.Exceptions.Service;
using Helpers = oAuth.WebApi.Helpers;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action builds its reply from Request; success replies force the JSON formatter, while
    /// the 400 and 500 replies leave formatting to content negotiation.
    /// </summary>
    public class Tipos_de_Usuarios_para_PromocionesController : BaseApiController
    {
        /// <summary>
        /// Performs every read and write for this controller; actions hold no other data store.
        /// </summary>
        Zalrimex.Services.Tipos_de_Usuarios_para_Promociones.ITipos_de_Usuarios_para_PromocionesService service;
        /// <summary>
        /// Receives one log record per write attempt handled here, on both the success and the
        /// failure path.
        /// </summary>
        Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        //id del objeto = 44795
        private static int object_id = 44795;

        //Tunnel
        public string baseApi;
        /// <summary>
        /// Static and reassigned by every constructor to the same value; the tunnel URLs are
        /// baseApi + this path + "/Action", with nothing inserted between them, so DBBaseURL must
        /// end with a slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        
        public Tipos_de_Usuarios_para_PromocionesController(Zalrimex.Services.Tipos_de_Usuarios_para_Promociones.ITipos_de_Usuarios_para_PromocionesService service,
            Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // AppSettings yields null for a missing key, so ToString throws and the controller
            // cannot be constructed without DBBaseURL.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Usuarios_para_Promociones";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns for the key is serialized as is; the controller does no
            // null or not-found check.
            Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones item = service.GetByKey(id);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones> items = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // where and order are passed through to the service as text, and startRowIndex and
            // maximumRows select the page.
            var items = service.ListaSelAll(startRowIndex, maximumRows, where,  order);
            // RowCount is replaced with the total for the same filter, so a client can compute the
            // page count even though the page holds only maximumRows items.
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones> items = service.SelAllComplete();

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Chosen over the parameterless GetAll when where and order are supplied; both are passed
        /// to SelAll by name.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order) // Para SeleccionarAll
        {
            IList<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones> items = service.SelAll(where: where, order: order);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones varTipos_de_Usuarios_para_Promociones)
        {

            // Model binding and validation of the body have already run before this check.
            if (ModelState.IsValid)
            {
                string id = "-1";

                try
                {
                     // The key returned by Insert is kept as a string; it becomes the response
                     // body and is converted back to int for the log.
                     id = Convert.ToString(service.Insert(varTipos_de_Usuarios_para_Promociones));

                    //Bitacora
                    var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), true, null);
                    // A ServiceException thrown by this log insert is caught by the handler below,
                    // which then writes a failure record and returns 500 after the row was already
                    // inserted.
                    serviceBitacora.Insert(varBitacora);
                    
                }
                catch (ServiceException ex)
                {
                    //Bitacora con error
                    var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), false, ex.Message);
                    serviceBitacora.Insert(varBitacora);
                    
                    // The failure record uses key 0 because no key was obtained.
                    return (Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message));
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Lista de errores
               var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Bitacora
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), false, string.Join(",", errorList.ToArray()));

                // errorList holds each model error's message, or the message of its exception when
                // the text is empty; two errors "A" and "B" are stored in the log as "A,B", with
                // key 0 since nothing was inserted.
                serviceBitacora.Insert(varBitacora);

                // The client receives the errors as a list rather than as the joined string.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

                
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones varTipos_de_Usuarios_para_Promociones)
        {
            // The route id must equal the body's Clave; Put(5) with Clave 7 goes to the else
            // branch and returns 400, with an empty list if the model itself was valid.
            if (ModelState.IsValid && id == varTipos_de_Usuarios_para_Promociones.Clave)
            {
                string numFilas = "-1";

                try
                {
                    // Update's return value, converted to text, is sent back as the response body.
                    numFilas = Convert.ToString(service.Update(varTipos_de_Usuarios_para_Promociones));

                    //Bitacora
                    var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), true, null);
                    // The log uses the route id, which equals Clave on this path.
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    //Bitacora con error
                    var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), false, ex.Message);
                    serviceBitacora.Insert(varBitacora);

                    // Same 500 convention as Post; the message comes from the ServiceException.
                    return (Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message));
                }

                return Request.CreateResponse(HttpStatusCode.OK, numFilas, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                    //Lista de errores
               var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Bitacora
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones), false, string.Join(",", errorList.ToArray()));

                // As in Post, invalid model state is logged as a failed UPDATE with the
                // comma-joined errors.
                serviceBitacora.Insert(varBitacora);

                // Returns 400 with the error list, including the empty list produced by an id
                // mismatch.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // If Delete throws, the catch returns early, so "-1" is never returned.
            string numFilas = "-1";

            try
            {
                // Delete's return value is sent back as text.
                numFilas = Convert.ToString(service.Delete(id));

                //Bitacora
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                // Only the id is serialized as the payload; id 5 is logged as "5".
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora con error
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varBitacora);

                return (Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message));
            }

            return Request.CreateResponse(HttpStatusCode.OK, numFilas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Takes no route id and does no ModelState check; the key comes only from the body's Clave
        /// and is passed to Update_Datos_Generales.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones varTipos_de_Usuarios_para_Promociones_Datos_Generales)
        {
            string numFilas = "-1";

            try
            {
                numFilas = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Usuarios_para_Promociones_Datos_Generales));

                //Bitacora
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Usuarios_para_Promociones_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones_Datos_Generales), true, null);
                // Logged with the same procedure name as Put, so the two update paths share one
                // label in the log.
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora con error
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Usuarios_para_Promociones_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipos_de_Usuarios_para_Promociones", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Usuarios_para_Promociones_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varBitacora);

                return (Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message));
            }

            return Request.CreateResponse(HttpStatusCode.OK, numFilas, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds the filter "Tipos_de_Usuarios_para_Promociones.Clave='12'" for id 12 and
            // requests one row; First throws InvalidOperationException when no row matches.
            Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones varTipos_de_Usuarios_para_Promociones = service.ListaSelAll(1, 1, "Tipos_de_Usuarios_para_Promociones.Clave='" + id + "'", "").Tipos_de_Usuarios_para_Promocioness.First();

            // Only Clave, Descripcion and Clave_Rol are copied into a new object, so every other
            // property is sent with its default value.
            Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones objectTO = new Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones();
            objectTO.Clave = varTipos_de_Usuarios_para_Promociones.Clave;
                    objectTO.Descripcion = varTipos_de_Usuarios_para_Promociones.Descripcion;
                    objectTO.Clave_Rol = varTipos_de_Usuarios_para_Promociones.Clave_Rol;
                                return Request.CreateResponse(HttpStatusCode.OK, objectTO, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Inserts a new, default-valued object and returns the key the service assigns to it.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_Usuarios_para_PromocionesGenerateID()
        {
            Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones object_ = new Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones();
            string id = "-1";
            try
            {
                // Uses the same Insert as Post; the object carries only constructor defaults.
                id = Convert.ToString(service.Insert(object_));

                //Bitacora
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_Usuarios_para_PromocionesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(object_), true, null);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora con error
                var varBitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Tipos_de_Usuarios_para_PromocionesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(object_), false, ex.Message);
                serviceBitacora.Insert(varBitacora);
                // The failure record uses key 0 and the serialized empty object.
                return (Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message));
            }
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }
        #region Tunnel
        #region //GETS
        /// <summary>
        /// Has no [Authorize]; the caller supplies user and password, and TokenManager turns them
        /// into the headers used for the remote call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string url = baseApi+ApiControllerUrl+"/GetAll";
            // DownloadString throws on a failed request or an error status; nothing here catches
            // it.
            string result = cliente.DownloadString(url);

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // De JSON a class
            List<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones> returnValue = serializer.Deserialize<List<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones>>(result);

            // The remote JSON is deserialized into typed objects and then serialized again for
            // this response.
            return Request.CreateResponse(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is an int, so it is appended to the query string without escaping.
            string url = baseApi+ApiControllerUrl+"/Get?id=" + id;
            string result = cliente.DownloadString(url);

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // De JSON a class
            Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones returnValue = serializer.Deserialize<Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones>(result);

            return Request.CreateResponse(HttpStatusCode.OK, returnValue, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The response bytes are decoded as UTF-8 before being returned as text.
            cliente.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped and added only when non-empty; startRowIndex 1,
            // maximumRows 10, an empty Where and Order "Clave" give
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10&Order=Clave".
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            string result = cliente.DownloadString(url);

            HttpResponseMessage httpResponse = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is returned verbatim as text/plain, not re-parsed, so RowCount and
            // the items arrive exactly as the remote server sent them.
            httpResponse.Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain");

            return httpResponse;
        }
        #endregion
        //POST
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones emp, string user, string password)
        {
            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the remote Post action can bind it to the model.
            cliente.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer SSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string tipoUsuarioSerialize = SSerializer.Serialize(emp);

            string url = baseApi+ApiControllerUrl+"/Post";
            // result is the remote response body; passing it to CreateResponse with the JSON
            // formatter encodes it again as a JSON string.
            string result = cliente.UploadString(new Uri(url), "POST", tipoUsuarioSerialize);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        //PUT
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Tipos_de_Usuarios_para_Promociones.Tipos_de_Usuarios_para_Promociones emp, string user, string password)
        {


            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";

            System.Web.Script.Serialization.JavaScriptSerializer SSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string tipoUsuarioSerialize = SSerializer.Serialize(emp);

            // Id is taken from emp.Clave so the remote Put's id-equals-Clave check passes for the
            // same object.
            string url = baseApi+ApiControllerUrl+"/Put?Id=" + emp.Clave;

            string result = cliente.UploadString(new Uri(url), "PUT", tipoUsuarioSerialize);


            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        //DELETE
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            WebClient cliente = new WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";

            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id;
            // Uses UploadString with method "DELETE" and an empty body; the id travels in the
            // query string.
            string result = cliente.UploadString(new Uri(url), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion Tunnel
    }
}
