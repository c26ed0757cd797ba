/*
 * Exposes the specialist billing detail records over HTTP, passing each request to the injected
 * service and serializing its result as JSON. The actions that change data (insert, update,
 * delete, general-data update and key generation) each write one row to the SQL audit log through
 * the audit service, on success and on a ServiceException. Insert and update also write one on
 * invalid input. The tunnel actions call this same controller's routes at the configured base URL
 * through WebClient, using an authentication header built from the caller's user and password.
 * They then relay the remote answer.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Script.Serialization;
using Autofac;
using Autofac.Core;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Detalle_Facturacion_Especialistas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Facturacion_Especialistas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.WebApi.Controllers;

namespace Zalrimex.WebApi.Controllers {
    /// <summary>
    /// Both services come from the container through the constructor. All actions depend on them,
    /// and the service calls each run before the matching audit insert.
    /// </summary>
    public class Detalle_Facturacion_EspecialistasController : BaseApiController {
        #region global variables
        IDetalle_Facturacion_EspecialistasService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// This is static, so every instance shares it, and each construction sets it again. The
        /// tunnel actions read it through the class name to build the remote route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;
        #endregion

        public Detalle_Facturacion_EspecialistasController(IDetalle_Facturacion_EspecialistasService service, ISpartan_Bitacora_SQLService bitacoraService) {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist: on a missing key the indexer yields null,
            // ToString throws, and the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Facturacion_Especialistas";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id) {
            Detalle_Facturacion_Especialistas emp = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll() {
            IList<Detalle_Facturacion_Especialistas> emp = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string Where = "", string Order = "") {
            // The page comes from one service call and the total from a second call with the same
            // Where but no paging. RowCount therefore counts every matching row, not just those on
            // this page.
            Detalle_Facturacion_EspecialistasPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, Where, Order);
            result.RowCount = service.ListaSelAllCount(Where);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAllComplete() {
            IList<Detalle_Facturacion_Especialistas> emp = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order) {
            IList<Detalle_Facturacion_Especialistas> emp = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This value is passed as the object identifier on every audit row this controller writes.
        /// </summary>
        private static Int32 object_id = 44447;

        [Authorize]
        public HttpResponseMessage Post(Detalle_Facturacion_Especialistas varDetalle_Facturacion_Especialistas) {
            if (ModelState.IsValid) {
                // It starts at "-1" but is returned only after Insert succeeds, so the client gets
                // the stringified key the service produced.
                String result = "-1";
                try {
                    // Convert.ToInt32 on the next line turns this string back into the audit
                    // record ID. An exception other than ServiceException from either call escapes
                    // the catch, and no audit row is written.
                    result = Convert.ToString(service.Insert(varDetalle_Facturacion_Especialistas));
                    //Insertamos ID de registro en bitácora de SQL
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), true);
                    serviceBitacora.Insert(bitacora_sql);
                } catch (ServiceException ex) {
                    //Insertamos ID 0 de registro en bitácora de SQL (ha ocurrido un error)
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), true);
                    serviceBitacora.Insert(bitacora_sql);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            } else {
                // Each model error gives its ErrorMessage, or the exception message when the
                // message is empty, as when binding produced only an exception. All the messages
                // are flattened into one list, which is joined with commas for the audit row and
                // returned as the 400 body.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Insertamos ID 0 de registro en bitácora de SQL (ha ocurrido un error)
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora_sql);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Facturacion_Especialistas varDetalle_Facturacion_Especialistas) {
            // The route id must equal the body's Folio. If the model is valid but the two differ,
            // the else branch runs with an empty error list. The response is then a 400 with an
            // empty array, and the audit message is an empty string.
            if (ModelState.IsValid && id == varDetalle_Facturacion_Especialistas.Folio) {
                String result = "-1";
                try {
                    result = Convert.ToString(service.Update(varDetalle_Facturacion_Especialistas));
                    //Insertamos registro en bitácora de SQL
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), true);
                    serviceBitacora.Insert(bitacora_sql);
                } catch (ServiceException ex) {
                    //Insertamos registro en bitácora de SQL (ha ocurrido un error)
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), false, ex.Message);
                    serviceBitacora.Insert(bitacora_sql);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
            } else {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Insertamos registro en bitácora de SQL (ha ocurrido un error)
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora_sql);


                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // "-1" is only a placeholder; it reaches the client only as the stringified result of
            // a Delete that did not throw.
            String result = "-1";
            try {
                result = Convert.ToString(service.Delete(id));
                //Insertamos registro en bitácora de SQL
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora_sql);
            } catch (ServiceException ex) {
                //Insertamos registro en bitácora de SQL (ha ocurrido un error)
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora_sql);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Facturacion_Especialistas varDetalle_Facturacion_Especialistas_Datos_Generales) {

            // No ModelState check is made here, so any bound body reaches the service.
            var result = "-1";
            try {
                result = Convert.ToString(service.Update_Datos_Generales(varDetalle_Facturacion_Especialistas_Datos_Generales));
                //Insertamos registro en bitácora de SQL
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Facturacion_Especialistas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora_sql);
            } catch (ServiceException ex) {
                //Insertamos registro en bitácora de SQL (ha ocurrido un error)
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Facturacion_Especialistas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Facturacion_Especialistas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Facturacion_Especialistas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora_sql);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id) {
            // This requests one row starting at index 1, filtered on Folio; id 15 becomes the
            // filter Detalle_Facturacion_Especialistas.Folio='15'. First throws
            // InvalidOperationException when no row matches, so an unknown id fails instead of
            // returning null.
            Detalle_Facturacion_Especialistas aux = service.ListaSelAll(1, 1, "Detalle_Facturacion_Especialistas.Folio='" + id + "'", "").Detalle_Facturacion_Especialistass.First();
            // A fresh instance is filled field by field so the response carries only the
            // general-data fields below. Every other property keeps its default value.
            Detalle_Facturacion_Especialistas emp = new Detalle_Facturacion_Especialistas();
            emp.Folio = aux.Folio;
            emp.Fecha_de_Registro = aux.Fecha_de_Registro;
            emp.Folio_Factura = aux.Folio_Factura;
            emp.Periodo_Facturado = aux.Periodo_Facturado;
            emp.Cantidad = aux.Cantidad;

            emp.Archivo_XML = aux.Archivo_XML;
            emp.Archivo_XML_Zalrimex_File = aux.Archivo_XML_Zalrimex_File;

            emp.Archivo_PDF = aux.Archivo_PDF;
            emp.Archivo_PDF_Zalrimex_File = aux.Archivo_PDF_Zalrimex_File;

            emp.Estatus = aux.Estatus;
            emp.Fecha_programada_de_Pago = aux.Fecha_programada_de_Pago;
            emp.Pagada = aux.Pagada;
            emp.Fecha_de_pago = aux.Fecha_de_pago;
            return this.Request.CreateResponse(HttpStatusCode.OK, emp, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Facturacion_EspecialistasGenerateID() {
            // An empty entity is inserted only to obtain a new key, which is returned to the
            // client as a string.
            Detalle_Facturacion_Especialistas emp = new Detalle_Facturacion_Especialistas();
            string result = "-1";
            try {
                result = Convert.ToString(service.Insert(emp));

                //Insertamos registro en bitácora de SQL
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Facturacion_EspecialistasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora_sql);
            } catch (ServiceException ex) {
                //Insertamos ID 0 de registro en bitácora de SQL (ha ocurrido un error)
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Facturacion_EspecialistasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora_sql);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, result, this.Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password) {
            // The remote GetAll answer is deserialized into the entity list and then serialized
            // again with this API's JSON formatter. A non-success remote status surfaces as a
            // WebException from DownloadString.
            string temp = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) }.DownloadString(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/GetAll");
            var dyn = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Detalle_Facturacion_Especialistas>>(temp);
            return this.Request.CreateResponse(HttpStatusCode.OK, dyn, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password) {
            // The id is appended to the query string as is, and the remote JSON is read back as a
            // single entity.
            string temp = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) }.DownloadString(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/Get?id=" + id);
            Detalle_Facturacion_Especialistas dyn = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Detalle_Facturacion_Especialistas>(temp);
            return this.Request.CreateResponse(HttpStatusCode.OK, dyn, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password) {

            // Where and Order are added only when they are non-empty, and they are
            // percent-encoded. For example, Where "Folio=3" becomes "&Where=Folio%3D3". The
            // download is decoded as UTF-8 to match the content written below.
            string temp = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 }.DownloadString(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            var message = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is passed on unchanged as text/plain instead of being deserialized,
            // so the client receives the paging model exactly as the remote route produced it.
            message.Content = new StringContent(temp, System.Text.Encoding.UTF8, "text/plain");
            return message;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Facturacion_Especialistas emp, string user, string password) {

            System.Net.WebClient cliente = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection, so Content-Type has to be set
            // afterwards on the next line or it would be lost.
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";
            string empJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The entity is sent as JSON to the remote Post route. The response text, which is the
            // new key or an error message, is wrapped as a JSON string.
            string temp = cliente.UploadString(new Uri(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/Post"), "POST", empJson);
            return this.Request.CreateResponse(HttpStatusCode.OK, temp, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Facturacion_Especialistas emp, string user, string password) {

            System.Net.WebClient cliente = new System.Net.WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";
            string empJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The route Id comes from the entity's own Folio, so the remote Put sees matching ids
            // unless the body changes in transit.
            string temp = cliente.UploadString(new Uri(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", empJson);
            return this.Request.CreateResponse(HttpStatusCode.OK, temp, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password) {
            System.Net.WebClient cliente = new System.Net.WebClient();
            cliente.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            cliente.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body, and the id travels only in
            // the query string. The remote reply text is returned as a JSON string.
            string temp = cliente.UploadString(new Uri(baseApi + Detalle_Facturacion_EspecialistasController.ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return this.Request.CreateResponse(HttpStatusCode.OK, temp, this.Configuration.Formatters.JsonFormatter);
        }

    }
}
