/*
 * Serves HTTP endpoints for Detalle_Facturacion_Vendedores records and passes every read and write
 * to the injected service. The write endpoints (Post, Put, Delete, Put_Datos_Generales and the ID
 * generator) call the service and then insert a bitacora record through the second service. That
 * record is written on success, on ServiceException and on failed model validation, and carries
 * the fixed object_id and a stored procedure name. The Tunnel methods skip the service entirely:
 * they call this same API over HTTP with WebClient at baseApi plus ApiControllerUrl, using a
 * header built from the supplied user and password. Both values are set in the constructor.
 */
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
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action returns an HttpResponseMessage built from the current Request, and the data
    /// actions use the JSON formatter explicitly.
    /// </summary>
    public class Detalle_Facturacion_VendedoresController : BaseApiController
    {
        /// <summary>
        /// Does all data access for the record type; the controller only shapes responses and
        /// bitacora records around its results.
        /// </summary>
        private Services.Detalle_Facturacion_Vendedores.IDetalle_Facturacion_VendedoresService service;
        /// <summary>
        /// Receives one bitacora record per write attempt, whether the attempt succeeded or failed.
        /// </summary>
        private Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL; it must end with a path separator, because "api/..." is
        /// appended to it directly.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Every bitacora record this controller writes carries this value as its object
        /// identifier.
        /// </summary>
        private static int object_id = 44588;
        /// <summary>
        /// Static, so it is shared across instances and reassigned by each constructor run; the
        /// tunnel methods append action paths to it, e.g. "/GetAll".
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Facturacion_VendedoresController(Services.Detalle_Facturacion_Vendedores.IDetalle_Facturacion_VendedoresService service, Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // ToString is called on the raw indexer result, so a missing DBBaseURL key throws here
            // and the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/" + "Detalle_Facturacion_Vendedores";
        }

        [Authorize]
        // GET: api/Detalle_Facturacion_Vendedores/5
        public HttpResponseMessage Get(int id)
        {
            // The response is 200 with whatever GetByKey returns; this action produces no 404 path
            // of its own.
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        // GET: api/Detalle_Facturacion_Vendedores/GetAll
        public HttpResponseMessage GetAll()
        {
            // Web API tells this parameterless GetAll apart from the where/order overload below by
            // which query parameters are present.
            IList<Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores> result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        // GET: api/Detalle_Facturacion_Vendedores/ListaSelAll?startRowIndex=&maximumRows=&where=&order=
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings are handed to the service unchanged.
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count query takes only the filter and no paging arguments, so RowCount is the
            // total of matching rows, not the size of the returned page.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        // GET: api/Detalle_Facturacion_Vendedores/GetAllComplete
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but it calls SelAllComplete.
            IList<Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores> result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // GET: api/Detalle_Facturacion_Vendedores/GetAll?where=&order=
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Selected when the query string carries both where and order.
            IList<Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores> result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        // POST: api/Detalle_Facturacion_Vendedores/Post
        public HttpResponseMessage Post(Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores varDetalle_Facturacion_Vendedores)
        {
            // On invalid input the insert is never attempted, but a failure record is still
            // written.
            if (ModelState.IsValid)
            {
                string result = "-1";

                try
                {
                    // Insert's return value is kept as a string for the response. The bitacora
                    // call below parses it back to an int for the record key, so a non-numeric
                    // return would throw there.
                    result = Convert.ToString(service.Insert(varDetalle_Facturacion_Vendedores));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores));
                    // The bitacora insert sits inside the same try, so a ServiceException it
                    // raises is also handled by the catch below, after the row already exists.
                    serviceBitacora.Insert(bitacora);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    // No key exists on failure, so the record uses 0. The exception message goes
                    // both into the record and into the 500 response body.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter); 

            }
            else
            {
                // Flattens every model error into one list of strings. Each entry uses
                // ErrorMessage, or the attached exception's message when ErrorMessage is empty.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The record stores the errors joined with commas, while the 400 response returns
                // them as a list.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [HttpPut]
        // PUT: api/Detalle_Facturacion_Vendedores/Put?Id=5
        public HttpResponseMessage Put(int id, Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores varDetalle_Facturacion_Vendedores)
        {
            // The route id must equal the body's Folio. For example, Put?Id=5 with Folio 6 goes to
            // the else branch and returns 400, with an empty errors list if the model itself was
            // valid.
            if (ModelState.IsValid && id == varDetalle_Facturacion_Vendedores.Folio)
            {
                string result = "-1";
                try
                {
                    // The update is recorded under the route id, which the condition above
                    // guarantees equals Folio.
                    result = Convert.ToString(service.Update(varDetalle_Facturacion_Vendedores));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores));
                    serviceBitacora.Insert(bitacora);
                }
                catch (Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Uses the same error flattening as Post.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The failure record also uses the route id, even when it did not match the body.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// No model to validate; only the id travels to the service and into the record.
        /// </summary>
        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // The serialized payload for a delete is just the id, e.g. "5".
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                // A ServiceException from either the delete or the bitacora insert ends here with
                // a 500.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Unlike Put, this performs no ModelState check and no id comparison. The key comes only
        /// from the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores varDetalle_Facturacion_Vendedores_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // It calls Update_Datos_Generales but records under the same procedure name that
                // Put uses.
                result = Convert.ToString(service.Update_Datos_Generales(varDetalle_Facturacion_Vendedores_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Facturacion_Vendedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (Core.Exceptions.Service.ServiceException ex)
            {
                // The failure record also takes its key from the body, so a missing Folio shows up
                // in the record as that property's default value.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Facturacion_Vendedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Vendedores", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }




        /// <summary>
        /// Returns one record reduced to a fixed set of fields.
        /// </summary>
        [Authorize]
        // GET: api/Detalle_Facturacion_Vendedores/Get_Datos_Generales/5
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds an equality filter on Folio and asks for a single row starting at index 1.
            // First throws if no row matches, so an unknown id surfaces as an error rather than an
            // empty 200.
            var result = service.ListaSelAll(1, 1, "Detalle_Facturacion_Vendedores.Folio='" + id + "'", "").Detalle_Facturacion_Vendedoress.First();
            // A fresh instance is filled below so the response carries only the copied fields; all
            // other properties keep their defaults.
            Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores clase = new Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores();

            clase.Folio = result.Folio;
            clase.Fecha_de_Registro = result.Fecha_de_Registro;
            clase.Folio_Factura = result.Folio_Factura;
            clase.Periodo_Facturado = result.Periodo_Facturado;
            clase.Cantidad = result.Cantidad;
            clase.Archivo_XML = result.Archivo_XML;
            clase.Archivo_XML_Zalrimex_File = result.Archivo_XML_Zalrimex_File;
            clase.Archivo_PDF = result.Archivo_PDF;
            clase.Archivo_PDF_Zalrimex_File = result.Archivo_PDF_Zalrimex_File;
            clase.Estatus = result.Estatus;
            clase.Estatus_Estatus_Facturas = result.Estatus_Estatus_Facturas;
            clase.Fecha_programada_de_Pago = result.Fecha_programada_de_Pago;
            clase.Pagada = result.Pagada;
            clase.Fecha_de_Pago = result.Fecha_de_Pago;

            return Request.CreateResponse(HttpStatusCode.OK, clase, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGetAttribute]
        // GET: api/Detalle_Facturacion_Vendedores/Detalle_Facturacion_VendedoresGenerateID
        public HttpResponseMessage Detalle_Facturacion_VendedoresGenerateID()
        {
            // Inserts an empty instance only to obtain a new key, which the caller receives as the
            // response body.
            Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores varDetalle_Facturacion_Vendedores = new Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores();

            string result = "-1";

            try
            {
                result = Convert.ToString( service.Insert(varDetalle_Facturacion_Vendedores));
                // Recorded under a procedure name distinct from Post's, though the service call is
                // the same Insert.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Facturacion_VendedoresGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores));
                serviceBitacora.Insert(bitacora);
            }
            catch(Core.Exceptions.Service.ServiceException ex)
            {
                // A failed generation is recorded with key 0, as in Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Facturacion_VendedoresGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Facturacion_Vendedores), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
                
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Credentials arrive as query parameters, and the remote call authenticates with them
        /// rather than with the caller's own token.
        /// </summary>
        [HttpGetAttribute]
        // GET: api/Detalle_Facturacion_Vendedores/GetAllTunnel
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // WebClient throws WebException on a non-success status, so a remote error surfaces as
            // an exception here, not as a returned status.
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The URL is built by plain concatenation, e.g. baseApi +
            // "api/Detalle_Facturacion_Vendedores/GetAll".
            var json = tunnel.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is deserialized to typed objects and then serialized again by the
            // JSON formatter.
            var result = new JavaScriptSerializer().Deserialize<List<Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpGetAttribute]
        // GET: api/Detalle_Facturacion_Vendedores/GetTunnel?id=5
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Targets the Get(int id) action through its query-string form.
            var json = tunnel.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var result = new JavaScriptSerializer().Deserialize<Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores>(json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }




        [HttpGetAttribute]
        // GET: api/Detalle_Facturacion_Vendedores/ListaSelAllTunnel
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only in this tunnel, so non-ASCII text in the downloaded page decodes
            // correctly.
            tunnel.Encoding = Encoding.UTF8;
            // Where and Order are escaped and left out when empty. For example, startRowIndex 1,
            // maximumRows 10 and a null Where give "/ListaSelAll?startRowIndex=1&maximumRows=10".
            var json = tunnel.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The JSON text is passed through unparsed as text/plain, so RowCount and the page
            // contents reach the caller exactly as the remote API sent them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };

        }



        [HttpPostAttribute]
        // POST: api/Detalle_Facturacion_Vendedores/PostTunnel
        public HttpResponseMessage PostTunnel(Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores emp, string user, string password)
        {
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the remote Post bind the body to its model parameter.
            tunnel.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the raw response body. Passing it to CreateResponse serializes
            // it again as a JSON string, so the caller receives the inner body quoted a second
            // time.
            var result = tunnel.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [HttpPutAttribute]
        // PUT: api/Detalle_Facturacion_Vendedores/PutTunnel
        public HttpResponseMessage PutTunnel(Core.Classes.Detalle_Facturacion_Vendedores.Detalle_Facturacion_Vendedores emp, string user, string password)
        {
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            tunnel.Headers["Content-Type"] = "application/json";
            var json = new JavaScriptSerializer().Serialize(emp);
            // The Id in the URL comes from emp.Folio, so the remote Put's id-equals-Folio check
            // passes for any body that has a Folio.
            var result = tunnel.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDeleteAttribute]
        // DELETE: api/Detalle_Facturacion_Vendedores/DeleteTunnel?id=5
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var tunnel = new WebClient();
            tunnel.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The content type is sent even though the body is empty.
            tunnel.Headers["Content-Type"] = "application/json";
            // UploadString is used because it allows the DELETE verb; its empty string is the
            // request body.
            var result = tunnel.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


    }

  
}
