/*
 * Serves HTTP endpoints that read and write Detalle_Contratos_Empresa records through the injected
 * IDetalle_Contratos_EmpresaService and return the results as JSON. Each write action calls the
 * service and then inserts an audit record built by BitacoraHelper.GetBitacora. That happens on
 * success, on ServiceException and, for Post and Put, when model validation fails. The Tunnel
 * actions skip the service: they get authentication headers from TokenManager for the caller-given
 * user and password, then forward the request with WebClient to api/Detalle_Contratos_Empresa
 * under the base URL from the DBBaseURL app setting.
 */
using Autofac.Integration.WebApi;
using Zalrimex.Core.Classes.Detalle_Contratos_Empresa;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Contratos_Empresa;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Http.Routing;
using System.Web.Http.Results;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Its constructor dependencies are the record service and the audit service. Every write
    /// action uses both, always in the order data call first, audit insert second.
    /// </summary>
    public class Detalle_Contratos_EmpresaController : BaseApiController
    {

        /// <summary>
        /// Performs all reads and writes of the records; the Tunnel actions never use it.
        /// </summary>
        private IDetalle_Contratos_EmpresaService service;
        /// <summary>
        /// Stores one audit entry per write attempt, written only after the data call has returned
        /// or thrown.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from configuration on each construction; AppSettings yields null for a missing key,
        /// so the ToString call then throws and the controller cannot be built.
        /// </summary>
        public String baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and reassigned in every constructor; the Tunnel
        /// actions append action names such as "/GetAll" to it.
        /// </summary>
        public static String ApiControllerUrl { get; set; }

        public Detalle_Contratos_EmpresaController(IDetalle_Contratos_EmpresaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Contratos_Empresa";
        }

        /// <summary>
        /// Passed unchanged as the second argument of every GetBitacora call in this controller.
        /// </summary>
        private static int object_id = 44413;

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Always answers 200 with whatever the service returns for the key.
            var data = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // An empty filter string asks the service for every row.
            var lst = service.SelAll(false, "");
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings pass to the service unchanged.
            var lst = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total count uses the same where filter but ignores paging, so the client can
            // work out how many pages exist.
            lst.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var lst = service.SelAllComplete(false, "");
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API picks this overload over the parameterless GetAll when both where and order
            // are supplied.
            var lst = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Contratos_Empresa varDetalle_Contratos_Empresa)
        {
            if (ModelState.IsValid)
            {
                // The catch returns early, so the OK response always carries the service's result
                // rather than this initial value.
                string Id = "-1";
                try
                {
                    //Se hace el insert del registro
                    Id = Convert.ToString(service.Insert(varDetalle_Contratos_Empresa));

                    //Ingresamos el registro de la bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), true);
                    // The audit record id is the new key converted back from the string the
                    // service returned.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException se)
                {
                    //Ingresamos el registro de la bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), true);
                    // There is no key yet, so the audit entry records 0 as the record id.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                    // Only the exception message is sent, with status 500 and no explicit JSON
                    // formatter.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every field's errors into one list, using the exception message when
                // ErrorMessage is empty. Two bad fields with one error each give two strings,
                // joined with "," for the audit entry.
                List<string> errorList = ModelState.Select(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).SelectMany(m => m).ToList();

                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                // Clients get 400 with the same list that was written to the audit entry.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Detalle_Contratos_Empresa varDetalle_Contratos_Empresa)
        {
            // The route id must equal the body's Folio. With id=5 and Folio=7 on a valid model,
            // the else branch runs with an empty errorList, so the response is 400 with an empty
            // list.
            if (ModelState.IsValid && id == varDetalle_Contratos_Empresa.Folio)
            {
                string Id = "-1";
                try
                {
                    //Se hace el update del registro
                    Id = Convert.ToString(service.Update(varDetalle_Contratos_Empresa));

                    //Ingresamos el registro de la bitacora
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), true);
                    // The route id, already checked to match Folio, identifies the audited record.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException se)
                {
                    // Unlike Post's failure path, this entry is marked as failed and carries the
                    // exception message.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), false, se.Message);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errorList = ModelState.Select(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).SelectMany(m => m).ToList();
                
                // The audit entry here also covers the case where only the id and Folio
                // mismatched.
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            // No model validation runs here; the id comes straight from the request.
            string Id = "-1";
            try
            {
                //Se hace el update del registro
                Id = Convert.ToString(service.Delete(id));

                //Ingresamos el registro de la bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(id), true);
                // The audit payload is just the serialized id, so id 5 is stored as "5".
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(id), false, se.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Contratos_Empresa varDetalle_Contratos_Empresa_Datos_Generales)
        {
            // This action has no ModelState check and no route id. The body's Folio alone
            // identifies the record, and it is also used as the audit record id.
            string Id = "-1";
            try
            {
                Id = Convert.ToString(service.Update_Datos_Generales(varDetalle_Contratos_Empresa_Datos_Generales));

                //Ingresamos el registro de la bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Contratos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa_Datos_Generales), true);
                // Audited under the same operation name as the full Put, so the two updates share
                // one label in the audit log.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Contratos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contratos_Empresa", (new JavaScriptSerializer()).Serialize(varDetalle_Contratos_Empresa_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row of the first page filtered on this Folio. First throws
            // InvalidOperationException when no row matches, so an unknown id produces an error
            // rather than a 200.
            var data = service.ListaSelAll(1, 1, "Detalle_Contratos_Empresa.Folio='" + id + "'", "").Detalle_Contratos_Empresas.First();
            // Only the general-data fields are copied into a fresh object, so every other property
            // goes out at its default value.
            Detalle_Contratos_Empresa oDetalle_Contratos_Empresa = new Detalle_Contratos_Empresa();
            oDetalle_Contratos_Empresa.Folio = data.Folio;
            oDetalle_Contratos_Empresa.Suscripcion = data.Suscripcion;
            oDetalle_Contratos_Empresa.Suscripcion_Planes_de_Suscripcion = data.Suscripcion_Planes_de_Suscripcion;
            oDetalle_Contratos_Empresa.Tipo_de_Contrato = data.Tipo_de_Contrato;
            oDetalle_Contratos_Empresa.Tipo_de_Contrato_Tipos_de_Contrato = data.Tipo_de_Contrato_Tipos_de_Contrato;
            oDetalle_Contratos_Empresa.Documento = data.Documento;
            oDetalle_Contratos_Empresa.Documento_Zalrimex_File = data.Documento_Zalrimex_File;
            oDetalle_Contratos_Empresa.Fecha_de_Firma_de_Contrato = data.Fecha_de_Firma_de_Contrato;
            return Request.CreateResponse(HttpStatusCode.OK, oDetalle_Contratos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Contratos_EmpresaGenerateID()
        {
            // A blank entity is inserted only so that the service assigns a new key, which is
            // returned to the caller.
            Detalle_Contratos_Empresa emp = new Detalle_Contratos_Empresa();
            string Id = "-1";
            try
            {
                //Se hace el insert del registro
                Id = Convert.ToString(service.Insert(emp));

                //Ingresamos el registro de la bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Contratos_EmpresaGenerateID", (new JavaScriptSerializer()).Serialize(emp), true);
                // The audit payload is the serialized blank entity, not any client data.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException se)
            {
                //Ingresamos el registro de la bitacora
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Contratos_EmpresaGenerateID", (new JavaScriptSerializer()).Serialize(emp), true);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            String HTMLResult;
            WebClient webClient = new WebClient();
            // Assigning Headers replaces the whole header collection with the one TokenManager
            // builds from the given credentials.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // WebClient throws WebException when the remote call answers with an error status, and
            // that exception is not caught here.
            HTMLResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote JSON is parsed into entities and then serialized again by the JSON
            // formatter on the way out.
            List<Detalle_Contratos_Empresa> detalle_contratos_empresa = (new JavaScriptSerializer()).Deserialize<List<Detalle_Contratos_Empresa>>(HTMLResult);
            return Request.CreateResponse(HttpStatusCode.OK, detalle_contratos_empresa, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is the only query parameter, so the remote Get returns a single record.
            String HTMLResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString() + "");
            Detalle_Contratos_Empresa detalle_contratos_empresa = (new JavaScriptSerializer()).Deserialize<Detalle_Contratos_Empresa>(HTMLResult);
            return Request.CreateResponse(HttpStatusCode.OK, detalle_contratos_empresa, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, string user, string password)
        {
            String HTMLResult;
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Sets the encoding so that accented text in the downloaded body decodes as UTF-8.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are added only when non-empty and are percent-encoded. For example,
            // Where "Folio = 3" becomes "&Where=Folio%20%3D%203".
            HTMLResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote body is passed through as text/plain without parsing, so the caller
            // receives the paged JSON exactly as the remote side produced it.
            HttpResponseMessage rm = new HttpResponseMessage(HttpStatusCode.OK);
            rm.Content = new StringContent(HTMLResult, Encoding.UTF8, "text/plain");
            return rm;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Contratos_Empresa emp, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment, because that assignment would otherwise discard
            // it.
            webClient.Headers["Content-Type"] = "application/json";
            string jsonContent = (new JavaScriptSerializer()).Serialize(emp);
            // The remote response body is a string, and the JSON formatter sends it back as a JSON
            // string literal rather than as a parsed object.
            var data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonContent);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Contratos_Empresa emp, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string jsonContent = (new JavaScriptSerializer()).Serialize(emp);
            // Folio is sent as the query Id, so the remote Put's check that the id equals Folio
            // always sees matching values.
            var data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", jsonContent);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // DELETE carries no body; the key travels only in the query string.
            var data = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
    }
}
