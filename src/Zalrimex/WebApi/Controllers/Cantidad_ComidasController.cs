/*
 * Exposes HTTP endpoints that read and change Cantidad_Comidas records by passing the work to the
 * injected ICantidad_ComidasService, and records each write in an audit log through
 * ISpartan_Bitacora_SQLService. The write actions (Post, Put, Delete, Put_Datos_Generales,
 * Cantidad_ComidasGenerateID) call the service first. They then build a log entry with
 * BitacoraHelper.GetBitacora and insert it before answering, on the success path and on the
 * ServiceException path. The read actions return the service result as JSON with status 200. The
 * tunnel actions take a user and password, get an authentication header from TokenManager and
 * forward the call with WebClient to the address built from the DBBaseURL setting plus
 * ApiControllerUrl, then relay the answer.
 */
using Zalrimex.Core.Classes.Cantidad_Comidas;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Cantidad_Comidas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Text;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// WebApi Controller para la tabla Cantidad_Comidas
    /// </summary>
    public class Cantidad_ComidasController : BaseApiController
    {

        /// <summary>
        /// Data access for the table; every non-tunnel action reads or writes through it.
        /// </summary>
        private ICantidad_ComidasService service;
        /// <summary>
        /// Receives one audit entry per write attempt, whether the write succeeded, failed in the
        /// service or was rejected by validation.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address read from the DBBaseURL app setting; the tunnel actions put it in front of
        /// ApiControllerUrl to build the forwarded URL.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; each constructor call rewrites it with the same
        /// value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call here, so every
        /// audit entry written by this controller carries this value.
        /// </summary>
        private static Int32 object_id = 44323;

        /// <summary>
        /// Inicializa una nueva instancia de la clase Cantidad_ComidasController.
        /// </summary>
        /// <param name="service">ICantidad_ComidasService esta inyectado por el framework.</param>
        /// <param name="bitacoraService">ISpartan_Bitacora_SQLService esta inyectado por el framework.</param>
        public Cantidad_ComidasController(ICantidad_ComidasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL setting must exist. If AppSettings returns null for a missing key,
            // ToString throws and the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = @"api/Cantidad_Comidas";
        }

        /// <summary>
        /// Método para seleccionar todos los datos utilizando el procedimiento almacenado SelCantidad_ComidasComplete.
        /// </summary>
        /// <param name="id">Clave de Cantidad_Comidas</param>
        /// <returns>object</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {            
            // The status is always 200, because no not-found check is made here; a missing key
            // yields whatever GetByKey returns.
            Cantidad_Comidas varCantidad_Comidas = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método para seleccionar todo los datos de la tabla Cantidad_Comidas utilizando el procedimiento almacenado SelCantidad_Comidas.
        /// </summary>
        /// <returns>object</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Cantidad_Comidas> varCantidad_Comidas = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método para seleccionar los datos de la tabla Cantidad_Comidas basado en el paginado utilizando el procedimiento almacenado SelCantidad_ComidasPaginado.
        /// </summary>
        /// <param name="startRowIndex">Indice del comienzo de las filas de la tabla Cantidad_Comidas a incluir en los resultados.</param>
        /// <param name="maximumRows">El número máximo de resultados que devuelve el procedimiento.</param>
        /// <param name="where">Datos para la instrucción WHERE de sql.</param>
        /// <param name="order">Datos Order para la instrucción ORDER BY de sql que ordena los resultados.</param>
        /// <returns>object</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page that starts at startRowIndex and has at most maximumRows rows,
            // filtered by where and sorted by order. When the query omits where or order, they
            // default to empty strings.
            Cantidad_ComidasPagingModel varCantidad_Comidas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count that uses the same where but no paging, so it
            // holds the total of matching rows. For example, a page of 10 rows out of 37 matches
            // reports 37, and a client can work out the number of pages from it.
            varCantidad_Comidas.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método para seleccionar todos los datos de la tabla Cantidad_Comidas utilizando el procedimiento almacenado SelCantidad_ComidaCompletes.
        /// </summary>
        /// <returns>object</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Cantidad_Comidas> varCantidad_Comidas = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Método para seleccionar todo los datos de la tabla Cantidad_Comidas utilizando el procedimiento almacenado SelAll_sp_SelCantidad_Comidas filtrados por el comodin.
        /// Utilizado para los catalogos
        /// </summary>
        /// <returns>lista de strings objetos</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Differs from the parameterless GetAll only in passing the caller's where and order
            // strings through to the service.
            IList<Cantidad_Comidas> varCantidad_Comidas = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método para insertar a la tabla Cantidad_Comidas utilizando el SP InsCantidad_Comidas.
        /// </summary>
        /// <param name="varCantidad_Comidas">Modelo Cantidad_Comidas.</param>
        /// <returns>Id de Cantidad_Comidas insertado</returns>
        [Authorize]
        public HttpResponseMessage Post(Cantidad_Comidas varCantidad_Comidas)
        {
            // Model binding and validation have already run at this point; only a valid model
            // reaches the service.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The service result is turned into a string and sent as the response body. It
                    // is also converted back with Convert.ToInt32 for the audit entry, so it must
                    // be numeric. Only ServiceException is caught below; any other exception,
                    // including a failed conversion, leaves the action unhandled.
                    result = Convert.ToString(service.Insert(varCantidad_Comidas));
                    // Logged only after the insert succeeds, with the new id as the record key and
                    // the serialized model as payload.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, @"sp_InsCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException zEx)
                {
                    // A failed insert is logged with record id 0, since no id was produced.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, @"sp_InsCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, zEx.Message);
                }
            }
            else
            {
                // Flattens every ModelState error into one list. Each entry takes ErrorMessage
                // when it is not empty and otherwise the message of the exception behind the
                // error, such as a value that could not be converted.
                var errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage!=string.Empty?err.ErrorMessage:err.Exception.Message).ToList()));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, @"sp_InsCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                // The same list is returned as the 400 body; the audit entry stores it joined with
                // commas, so ["A","B"] becomes "A,B".
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        /// <summary>
        /// Método para actualizar la tabla Cantidad_Comidas utilizando el SP UpdCantidad_Comidas.
        /// </summary>
        /// <param name="id">Clave de Cantidad_Comidas.</param>
        /// <param name="varCantidad_Comidas">Modelo Cantidad_Comidas.</param>
        /// <returns>Id de Cantidad_Comidas actualizado</returns>

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Cantidad_Comidas varCantidad_Comidas)
        {
            // The route id must equal the body's Clave. With id 5 and Clave 6 the request takes
            // the 400 branch even when the model is valid, and the error list is then empty.
            if (ModelState.IsValid && id == varCantidad_Comidas.Clave)
            {
                string result = "-1";
                try
                {
                    // The audit entry below uses the route id, which equals Clave on this path.
                    result = Convert.ToString(service.Update(varCantidad_Comidas));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, @"sp_UpdCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }
                catch (ServiceException zEx)
                {
                    // This failure entry carries the exception message, which the insert failure
                    // entry does not.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, @"sp_UpdCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas), false, zEx.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, zEx.Message);
                }
            }
            else
            {
                var errors = new List<string>(ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, @"sp_UpdCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Deletes the record with key id through the service and logs the attempt, with the
        /// serialized id as the logged payload. No model validation applies, because only the key
        /// is received.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, @"sp_DelCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException zEx)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, @"sp_DelCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, zEx.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, zEx.Message);
            }
        }

        /// <summary>
        /// Método para actualizar ciertos campos de la tabla Cantidad_Comidas utilizando el SP UpdCantidad_ComidasDatos_Generales.
        /// </summary>
        /// <param name="varCantidad_Comidas_Datos_Generales">Modelo Cantidad_Comidas.</param>
        /// <returns>Valor devuelto del procedimiento almacenado.</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Cantidad_Comidas varCantidad_Comidas_Datos_Generales)
        {
            // No ModelState check or id comparison happens here. The body goes straight to the
            // service, and its Clave identifies the record both for the update and for the audit
            // entry.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varCantidad_Comidas_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varCantidad_Comidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, @"sp_UpdCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas_Datos_Generales));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException zEx)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varCantidad_Comidas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, @"sp_UpdCantidad_Comidas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varCantidad_Comidas_Datos_Generales), false, zEx.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, zEx.Message);
            }

        }

        /// <summary>
        /// Método para seleccionar la tabla Cantidad_Comidas utilizando el procedimiento SelCantidad_ComidasPaginado.
        /// </summary>
        /// <param name="id">Clave de Cantidad_Comidas</param>
        /// <returns>object</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paging query to read one record: for id 7 the filter is
            // Cantidad_Comidas.Clave='7', with page 1 of size 1. First throws
            // InvalidOperationException when no row matches, and this method does not catch it.
            var zData = service.ListaSelAll(1, 1, "Cantidad_Comidas.Clave='" + id + "'", "").Cantidad_Comidass.First<Cantidad_Comidas>();
            // Only Clave and Descripcion are copied into a new object, so every other property in
            // the response keeps its default value.
            Cantidad_Comidas varCantidad_Comidas = new Cantidad_Comidas();
            varCantidad_Comidas.Clave = zData.Clave;
            varCantidad_Comidas.Descripcion = zData.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, varCantidad_Comidas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Método para crear el nuevo id de la tabla Cantidad_Comidas utilizando el SP sp_Cantidad_ComidasGenerateID.
        /// </summary>
        /// <returns>Retorna el id del registro Insertado</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Cantidad_ComidasGenerateID()
        {
            // Inserts a new model that holds only default values. The identifier the service
            // returns becomes the response, so each call creates a record.
            Cantidad_Comidas om = new Cantidad_Comidas();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(om));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, @"sp_Cantidad_ComidasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(om));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            catch (ServiceException zEx)
            {
                // As in Post, a failure is logged with record id 0.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, @"sp_Cantidad_ComidasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(om));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, zEx.Message);
            }
        }


        #region EndPoints Tunneling

        /// <summary>
        /// Metodo GET que obtiene todos los registros de Cantidad_Comidas a traves del API base
        /// </summary>
        /// <param name="user">Usuario para la autenticacion</param>
        /// <param name="password">Contraseña para la autenticacion</param>
        /// <returns>Regresa un Json con la lista de Cantidad_Comidas</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient is made per call. If the target answers with an error status,
            // DownloadString throws a WebException, and this method does not catch it.
            WebClient wc = new WebClient();
            // The forwarded call is authenticated with headers that
            // TokenManager.GetAuthenticationHeader builds from the user and password arguments.
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The path is appended directly to baseApi, so DBBaseURL must end with a slash for the
            // URL to be well formed: a base ending in "/" plus "api/Cantidad_Comidas/GetAll".
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON is deserialized into model objects and serialized again by the JSON
            // formatter, so only properties the model defines reach the caller.
            List<Cantidad_Comidas> _lista = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Cantidad_Comidas>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, _lista, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Forwards a single-record read: id 7 calls the target's api/Cantidad_Comidas/Get?id=7 and
        /// returns the deserialized record.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Cantidad_Comidas _lista = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Cantidad_Comidas>(json);
            return Request.CreateResponse(HttpStatusCode.OK, _lista, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Forwards a paged query and returns the target's JSON text as text/plain without
        /// deserializing it.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding keeps non-ASCII characters in the downloaded JSON intact before the
            // text is encoded as UTF-8 again below.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are added only when they are not empty, and they are
            // percent-escaped: Where "Clave=5" becomes &Where=Clave%3D5. When they are left out,
            // the target's ListaSelAll falls back to its empty defaults.
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
        }




        /// <summary>
        /// Serializes emp to JSON, POSTs it to the target's Post action and returns the target's
        /// raw reply string wrapped as a JSON string.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Cantidad_Comidas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers collection is replaced, because assigning Headers discards any
            // header set before it.
            wc.Headers["Content-Type"] = "application/json";
            string newPostData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            string jsonReturn = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", newPostData);
            return Request.CreateResponse(HttpStatusCode.OK, jsonReturn, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Sends emp as JSON to the target's Put action with Id taken from emp.Clave, so the id
        /// check in Put passes as long as the body is unchanged.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Cantidad_Comidas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string newPostData = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            string jsonReturn = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", newPostData);
            return Request.CreateResponse(HttpStatusCode.OK, jsonReturn, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Sends a DELETE with an empty body to the target's Delete action and relays its reply as
        /// a JSON string.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string jsonReturn = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, jsonReturn, Configuration.Formatters.JsonFormatter);
        }

        #endregion

    }

}
