/*
 * Exposes the Detalle_Resultados_Consultas records over ASP.NET Web API, passing reads and writes
 * to the injected service and returning JSON. Post, Put, Delete, Put_Datos_Generales and the ID
 * generator each write an audit entry through serviceBitacora, both on success and when a
 * ServiceException is caught. Other exception types are not caught, so they skip the audit entry.
 * The *Tunnel actions do not use the local service. They rebuild the same call as an HTTP request
 * to the API at baseApi + ApiControllerUrl, with auth headers built from the caller's user and
 * password, and relay the reply. The constructor must run first, since it sets both URL parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Detalle_Resultados_Consultas;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Resultados_Consultas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;
using System.Configuration;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Each instance gets its record service and its audit service from the constructor, so no
    /// action works on shared state except the two URL fields.
    /// </summary>
    public class Detalle_Resultados_ConsultasController : BaseApiController
    {
        /// <summary>
        /// Tags every audit entry this controller writes. It is passed unchanged to each
        /// BitacoraHelper.GetBitacora call.
        /// </summary>
        private static int object_id = 44405;
        private IDetalle_Resultados_ConsultasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL. Nothing is inserted between it and ApiControllerUrl, so the
        /// configured value needs its own trailing separator.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it. Each constructor writes the same constant back into
        /// it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Resultados_ConsultasController(IDetalle_Resultados_ConsultasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, the indexer yields null and ToString throws, so the
            // controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Resultados_Consultas";
        }
        
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is serialized as returned, so a lookup that yields null still
            // answers 200 with an empty body.
            Detalle_Resultados_Consultas varDetalle_Resultados_Consultas = service.GetByKey(id, false);
            return Request.CreateResponse<Detalle_Resultados_Consultas>(HttpStatusCode.OK, varDetalle_Resultados_Consultas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Resultados_Consultas> lstDetalle_Resultados_Consultas = service.SelAll(false);
            return Request.CreateResponse<IList<Detalle_Resultados_Consultas>>(HttpStatusCode.OK, lstDetalle_Resultados_Consultas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Only this call receives the row range. The next call gets just the filter, so
            // RowCount reflects every row matching where, not the size of the page.
            Detalle_Resultados_ConsultasPagingModel lstDetalle_Resultados_Consultas = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Example: startRowIndex 1, maximumRows 10 and 35 matching rows gives at most 10 items
            // and RowCount 35.
            lstDetalle_Resultados_Consultas.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse<Detalle_Resultados_ConsultasPagingModel>(HttpStatusCode.OK, lstDetalle_Resultados_Consultas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Resultados_Consultas> lstDetalle_Resultados_Consultas = service.SelAllComplete(false);
            return Request.CreateResponse<IList<Detalle_Resultados_Consultas>>(HttpStatusCode.OK, lstDetalle_Resultados_Consultas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order text goes to the service unchanged.
            IList<Detalle_Resultados_Consultas> lstDetalle_Resultados_Consultas = service.SelAll(false, where, order);
            return Request.CreateResponse<IList<Detalle_Resultados_Consultas>>(HttpStatusCode.OK, lstDetalle_Resultados_Consultas, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Resultados_Consultas varDetalle_Resultados_Consultas)
        {
            if (ModelState.IsValid)
            {
                string idNuevo = "-1";

                try
                {
                    // The service's key is kept as a string for the reply, then parsed back with
                    // Convert.ToInt32 for the audit entry. The success audit insert sits inside
                    // the same try. A ServiceException from it therefore lands in the catch, which
                    // logs a failure and answers 500 even though service.Insert already ran.
                    idNuevo = Convert.ToString(service.Insert(varDetalle_Resultados_Consultas));
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(idNuevo), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), true);
                    serviceBitacora.Insert(entity);
                }
                catch (ServiceException ex)
                {
                    // No key exists on failure, so the entry records 0, the failure flag and the
                    // exception message.
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), false, ex.Message);
                    serviceBitacora.Insert(entity);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                // The new key goes back as a JSON string, so key 17 arrives as "17" in quotes, not
                // as a number.
                return Request.CreateResponse<string>(HttpStatusCode.OK, idNuevo, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-binding error into one list. The ErrorMessage is used
                // unless it is empty, in which case the exception's message is used.
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage !=""?err.ErrorMessage:err.Exception.Message).ToList();

                // The audit entry stores the errors joined by commas, while the client receives
                // them as a JSON array with 400.
                var entity = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(entity);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Resultados_Consultas varDetalle_Resultados_Consultas)
        {
            // The route id must equal the body's Folio. A valid model with a mismatched id still
            // takes the else branch, returning 400 with an empty error list and an audit entry
            // with an empty message.
            if (ModelState.IsValid && id == varDetalle_Resultados_Consultas.Folio)
            {
                string idNuevo = "-1";
                try
                {
                    // Whatever the service returns from Update is sent back as the reply string.
                    idNuevo = Convert.ToString(service.Update(varDetalle_Resultados_Consultas));
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), true);
                    serviceBitacora.Insert(entity);
                }
                catch (ServiceException ex)
                {
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), false, ex.Message);
                    serviceBitacora.Insert(entity);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                return Request.CreateResponse<string>(HttpStatusCode.OK, idNuevo, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errorList = (from m in ModelState.Values
                                 from err in m.Errors
                                 select err.ErrorMessage != "" ? err.ErrorMessage : err.Exception.Message).ToList();

                // The failure is logged against the route id, even when it differs from the body's
                // Folio.
                var entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas), false, string.Join(",",errorList.ToArray()));
                serviceBitacora.Insert(entity);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string idNuevo = "-1";
            try
            {
                idNuevo = Convert.ToString(service.Delete(id));
                // Only the id is serialized as the audit payload, since no entity is sent on
                // delete.
                var entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(entity);
            }
            catch (ServiceException ex)
            {
                var entity = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(entity);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse<string>(HttpStatusCode.OK, idNuevo, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action checks neither ModelState nor a route id. The Folio inside the
        /// body is the only key used, and the audit entry reuses the stored-procedure name of the
        /// full update.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Resultados_Consultas varDetalle_Resultados_Consultas_Datos_Generales)
        {
            
                string idNuevo = "-1";
                try
                {
                    idNuevo = Convert.ToString(service.Update_Datos_Generales(varDetalle_Resultados_Consultas_Datos_Generales));
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Resultados_Consultas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas_Datos_Generales), true);
                    serviceBitacora.Insert(entity);
                }
                catch (ServiceException ex)
                {
                    var entity = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Resultados_Consultas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Resultados_Consultas", new JavaScriptSerializer().Serialize(varDetalle_Resultados_Consultas_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(entity);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                return Request.CreateResponse<string>(HttpStatusCode.OK, idNuevo, Configuration.Formatters.JsonFormatter);
            
            
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches the first row of the one-row page filtered on Folio. id is an int, so only
            // digits enter the filter text. First throws InvalidOperationException when nothing
            // matches, and that exception is not caught here.
            var original = service.ListaSelAll(1, 1, "Detalle_Resultados_Consultas.Folio='"+id+"'", "").Detalle_Resultados_Consultass.First();
            // Copies only these fields into a fresh object. Every other property in the response
            // keeps its default value.
            Detalle_Resultados_Consultas filtrado = new Detalle_Resultados_Consultas();

            filtrado.Folio = original.Folio;
            filtrado.Folio_Pacientes = original.Folio_Pacientes;
            filtrado.Folio_Pacientes_Pacientes = original.Folio_Pacientes_Pacientes;
            filtrado.Fecha_de_Consulta = original.Fecha_de_Consulta;
            filtrado.Indicador = original.Indicador;
            filtrado.Indicador_Indicadores_Consultas = original.Indicador_Indicadores_Consultas;
            filtrado.Resultado = original.Resultado;
            filtrado.Interpretacion = original.Interpretacion;

            filtrado.IMC = original.IMC;
            filtrado.IMC_Pediatria = original.IMC_Pediatria;

            return Request.CreateResponse<Detalle_Resultados_Consultas>(HttpStatusCode.OK, filtrado, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Resultados_ConsultasGenerateID()
        {
            // Reserves a key by inserting an entity with all default values and returning the key
            // the service assigns. The caller fills in the row later, for example through Put or
            // Put_Datos_Generales.
            Detalle_Resultados_Consultas Detalle_Resultados_Consultasvar = new Detalle_Resultados_Consultas();
            string idNuevo = "-1";
            try
            {
                idNuevo = Convert.ToString(service.Insert(Detalle_Resultados_Consultasvar));
                // Logged under its own procedure name, so these placeholder inserts can be told
                // apart from Post inserts in the audit trail.
                var entity = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(idNuevo), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Resultados_ConsultasGenerateID", new JavaScriptSerializer().Serialize(Detalle_Resultados_Consultasvar), true);
                serviceBitacora.Insert(entity);
            }
            catch (ServiceException ex)
            {
                var entity = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Resultados_ConsultasGenerateID", new JavaScriptSerializer().Serialize(Detalle_Resultados_Consultasvar), false, ex.Message);
                serviceBitacora.Insert(entity);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, idNuevo, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The tunnel actions carry no [Authorize]. Credentials arrive as parameters and are turned
        /// into request headers by TokenManager, so the target API performs the check.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            //SE ENVIA EL CUSUARIO Y SE VALIDA EN DESTINO
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                // WebClient throws WebException on a non-success status, and nothing here catches
                // it. The reply text is deserialized and serialized again before returning.
                res = wb.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            }
            var list = new JavaScriptSerializer().Deserialize<List<Detalle_Resultados_Consultas>>(res);
            return Request.CreateResponse<List<Detalle_Resultados_Consultas>>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //SE ENVIA EL CUSUARIO Y SE VALIDA EN DESTINO
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                // The id is appended as a query value. The target resolves it through its own Get
                // action.
                res = wb.DownloadString(baseApi + ApiControllerUrl + "/Get?id="+id);
            }
            var dato = new JavaScriptSerializer().Deserialize<Detalle_Resultados_Consultas>(res);
            return Request.CreateResponse<Detalle_Resultados_Consultas>(HttpStatusCode.OK, dato, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            //SE ENVIA EL CUSUARIO Y SE VALIDA EN DESTINO
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                // Only this tunnel sets UTF-8 decoding explicitly. The others use WebClient's
                // default encoding.
                wb.Encoding = System.Text.Encoding.UTF8;
                // Where and Order are escaped and left out entirely when null or empty, so the
                // target falls back to its "" defaults. Example: Where "Folio=5" becomes
                // "&Where=Folio%3D5".
                res = wb.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            }
            // The target's reply is passed through as text/plain, without deserializing, so the
            // paging JSON reaches the caller byte for byte.
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(res, System.Text.Encoding.UTF8, "text/plain") };
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Resultados_Consultas emp, string user, string password)
        {
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                wb.Headers["Content-Type"] = "application/json";
                var info = new JavaScriptSerializer().Serialize(emp);
                // The target's reply body, already JSON, is wrapped again as a JSON string in the
                // response below.
                res = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", info);
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Resultados_Consultas emp, string user, string password)
        {
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                wb.Headers["Content-Type"] = "application/json";
                var info = new JavaScriptSerializer().Serialize(emp);
                // The query Id is taken from emp.Folio, so the target Put's check that id equals
                // Folio holds by construction.
                res = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", info);
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string res;
            using (var wb = new WebClient())
            {
                wb.Headers = TokenManager.GetAuthenticationHeader(user, password);
                wb.Headers["Content-Type"] = "application/json";
                // DELETE is sent through UploadString with an empty body. The target's reply is
                // relayed as a JSON string.
                res = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            }
            return Request.CreateResponse<string>(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
    }
}
