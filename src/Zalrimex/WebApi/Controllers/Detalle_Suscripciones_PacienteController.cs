/*
 * Exposes HTTP endpoints that read, create, update and delete Detalle_Suscripciones_Paciente
 * records through an injected service, and records each write in a log through a second service.
 * Each write endpoint follows the same path: call the service, build a log entry with
 * BitacoraHelper.GetBitacora, insert it, then answer 200 with the service result as a string. A
 * ServiceException raised inside that step becomes a logged attempt and a 500 carrying the
 * exception message. The tunnel endpoints forward calls over HTTP to the same routes under a
 * configured base URL, authenticating with a user and password taken from the query.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Detalle_Suscripciones_Paciente;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Suscripciones_Paciente;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Web.Http;
using Spartan_Bitacora_SQL = Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Suscripciones_PacienteController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes; being static,
        /// it is shared by all instances.
        /// </summary>
        static int object_id = 44398;
        IDetalle_Suscripciones_PacienteService service;
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// For Tunnel Server
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; every constructor call rewrites it with the same
        /// relative route, and the tunnel methods append it to baseApi to reach the remote
        /// endpoints.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Suscripciones_PacienteController(IDetalle_Suscripciones_PacienteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist: ConfigurationManager returns null for a
            // missing key and ToString on null throws, so the controller cannot be built without
            // it.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Suscripciones_Paciente";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id) 
        {
            Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente = service.GetByKey(id, false);
            // Whatever GetByKey returns, including no record, is sent with status 200.
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Suscripciones_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var detallesuscripcionespaciente = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, detallesuscripcionespaciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var detallesuscripcionespaciente = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page and the total come from two separate calls sharing the same where filter,
            // so RowCount counts every matching row, not just the rows in this page.
            detallesuscripcionespaciente.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, detallesuscripcionespaciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var detallesuscripcionespaciente = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, detallesuscripcionespaciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var detallesuscripcionespaciente = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, detallesuscripcionespaciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente)
        {
            if (ModelState.IsValid)
            {
                string resultado = "-1";
                try{
                // The service's key is kept as a string for the response body and converted back
                // to an int for the log entry.
                resultado = Convert.ToString(service.Insert(varDetalle_Suscripciones_Paciente));
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id,Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT,"sp_InsDetalle_Suscripciones_Paciente",new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), true, null);
                serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // On failure the entry is logged with record key 0 because no key was
                    // obtained; exceptions other than ServiceException are not caught here and
                    // propagate.
                    Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente),true, null);
                    serviceBitacora.Insert(bitacoraError);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Returns Message with 400 error.

                var errorList = (from m in ModelState
                                 from err in m.Value.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Each model error contributes its message, or its exception's message when the
                // message is empty; they are joined with commas into the log entry, while the 400
                // response carries the list itself.
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente)
        {
            // The route id must equal the body's Folio. For example id 5 with Folio 7 falls into
            // the 400 branch even when the model is valid, and then the error list is empty.
            if (ModelState.IsValid && id == varDetalle_Suscripciones_Paciente.Folio)
            {
                string resultado="-1";
                try{
                resultado = Convert.ToString(service.Update(varDetalle_Suscripciones_Paciente));

                // The route id, already checked to equal Folio, is the key recorded in the log.
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Suscripciones_Paciente",new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), true, null);
                serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), false, e.Message);
                    serviceBitacora.Insert(bitacoraError);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Returns Message with 400 error.

                var errorList = (from m in ModelState
                                 from err in m.Value.Errors
                                 select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            string resultado="-1";
            try{
            // Only the key is sent to the service, and the log payload below is the serialized id,
            // not a record.
            resultado = Convert.ToString(service.Delete(id));

            Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id,id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Suscripciones_Paciente",new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
            serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente_Datos_Generales)
        {
            // Unlike Put, there is no model validation or route id check; the key for both log
            // entries comes from the body's Folio, and the log names the same procedure as Put.
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(service.Update_Datos_Generales(varDetalle_Suscripciones_Paciente_Datos_Generales));

                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Suscripciones_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Suscripciones_Paciente_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Suscripciones_Paciente", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Filters on the quoted id, so id 12 becomes the where text
            // Detalle_Suscripciones_Paciente.Folio='12', asks for one row from index 1, and First
            // throws InvalidOperationException if nothing matches.
            Detalle_Suscripciones_Paciente list = service.ListaSelAll(1, 1, "Detalle_Suscripciones_Paciente.Folio='" + id.ToString() + "'", "").Detalle_Suscripciones_Pacientes.First();
            // Only the fields copied below are set on the returned object; any other property
            // keeps its default value in the JSON.
            Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente = new Detalle_Suscripciones_Paciente();
            varDetalle_Suscripciones_Paciente.Folio = list.Folio;
varDetalle_Suscripciones_Paciente.Suscripcion =list.Suscripcion;
varDetalle_Suscripciones_Paciente.Suscripcion_Planes_de_Suscripcion =list.Suscripcion_Planes_de_Suscripcion;
varDetalle_Suscripciones_Paciente.Fecha_de_inicio =list.Fecha_de_inicio;
varDetalle_Suscripciones_Paciente.Fecha_fin =list.Fecha_fin;
varDetalle_Suscripciones_Paciente.Nombre_de_la_Suscripcion =list.Nombre_de_la_Suscripcion;
varDetalle_Suscripciones_Paciente.Costo =list.Costo;
varDetalle_Suscripciones_Paciente.Estatus =list.Estatus;
varDetalle_Suscripciones_Paciente.Estatus_Estatus_de_Suscripcion =list.Estatus_Estatus_de_Suscripcion;
varDetalle_Suscripciones_Paciente.Semana_de_inicio =list.Semana_de_inicio;
varDetalle_Suscripciones_Paciente.Semana_de_inicio_Semanas =list.Semana_de_inicio_Semanas;
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Suscripciones_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Suscripciones_PacienteGenerateID()
        {
            // An empty entity is inserted so the service produces a new key, which is returned as
            // the response body as a string.
            Detalle_Suscripciones_Paciente varDetalle_Suscripciones_Paciente = new Detalle_Suscripciones_Paciente();

            string resultado = "-1";
            try
            {
                // The returned key is converted to int for the log, so a result that does not
                // parse as an integer throws here, outside the ServiceException handler.
                resultado = Convert.ToString(service.Insert(varDetalle_Suscripciones_Paciente));
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Suscripciones_PacienteGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Suscripciones_PacienteGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Suscripciones_Paciente), true, null);
                serviceBitacora.Insert(bitacoraError);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        ///TUNEL------------------------------------------------------------------------------------------------

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // These tunnel methods carry no Authorize attribute; access to the remote API depends
            // on the headers GetAuthenticationHeader builds from the supplied credentials.
            var client = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            // WebClient throws a WebException when the remote call fails, and no handler here
            // catches it.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The remote JSON is parsed into records and re-serialized with this API's JSON
            // formatter rather than passed through.
            var oList = js.Deserialize<List<Detalle_Suscripciones_Paciente>>(response);

            return Request.CreateResponse(HttpStatusCode.OK, oList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) };
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            var o = js.Deserialize<Detalle_Suscripciones_Paciente>(response);
            return Request.CreateResponse(HttpStatusCode.OK, o, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel method sets UTF-8 on the client, so the downloaded text is decoded
            // as UTF-8 before being returned verbatim.
            var client = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };

            // Where and Order are appended only when non-empty and are escaped; for example
            // startRowIndex 1, maximumRows 10 and empty filters give
            // ListaSelAll?startRowIndex=1&maximumRows=10.
            var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" + "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
            + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
            );

            // The remote body is returned as plain text without parsing, so its RowCount and rows
            // reach the caller exactly as the remote API produced them.
            var output = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
            return output;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Suscripciones_Paciente emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type is set after the authentication headers are assigned, since
            // assigning Headers replaces the whole collection.
            client.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            var oList = js.Serialize(emp);

            // The remote Post's body, the new key as a string, is what comes back here.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", oList);

            // The remote body is a string, so the JSON formatter wraps it again as a JSON string
            // rather than forwarding raw JSON.
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Suscripciones_Paciente emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var js = new System.Web.Script.Serialization.JavaScriptSerializer();
            var oList = js.Serialize(emp);

            // The query Id is taken from the record's Folio so that the remote Put's check that
            // the id equals Folio passes.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", oList);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body, and the key travels only in
            // the query string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
