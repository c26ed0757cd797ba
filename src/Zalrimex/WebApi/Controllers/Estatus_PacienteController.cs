/*
 * Serves Estatus_Paciente records over Web API by passing each read, paging, insert, update and
 * delete request to IEstatus_PacienteService. Each write attempt that reaches the service is also
 * recorded as a Spartan_Bitacora_SQL audit entry: the entry is built by BitacoraHelper.GetBitacora
 * with a success flag or error text and saved through ISpartan_Bitacora_SQLService. The Tunnel
 * actions take a user and password, get authentication headers from TokenManager, and call this
 * controller's own routes over HTTP at baseApi + ApiControllerUrl. They then relay the remote
 * response to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using oAuth.WebApi.Providers;
using System.Security.Claims;
using Zalrimex.Core.Classes;
using System.Web.Http.Description;
using oAuth.WebApi.Controllers;
using Zalrimex.Core.Classes.Estatus_Paciente;
using Zalrimex.Services.Estatus_Paciente;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;
using System.Configuration;

using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_PacienteController : BaseApiController
    {
        private IEstatus_PacienteService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        public string baseApi;
        /// <summary>
        /// Passed as the object identifier in every audit entry this controller writes, so all log
        /// rows for this entity share it.
        /// </summary>
        private static int object_id = 44335;

        /// <summary>
        /// Static and rewritten with the same value by every constructor call. Each Tunnel action
        /// appends its route name to it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Estatus_PacienteController(IEstatus_PacienteService service,
            ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_Paciente";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var varEstatus_Paciente = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Paciente, this.Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Estatus_Paciente> varEstatus_Pacientes = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Pacientes, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total count come from two separate service calls with the same
            // where text. RowCount therefore reports all matching rows, not only the maximumRows
            // returned.
            Estatus_PacientePagingModel varEstatus_Pacientes = this.service.ListaSelAll( startRowIndex, maximumRows, where, order);
            varEstatus_Pacientes.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Pacientes, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Estatus_Paciente> varEstatus_Pacientes = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Pacientes, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Estatus_Paciente> varEstatus_Pacientes = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varEstatus_Pacientes, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Estatus_Paciente varEstatus_Paciente)
        {
            if (this.ModelState.IsValid)
            {
                // Only ServiceException is caught below. Any other exception, including a
                // FormatException from Convert.ToInt32, propagates without a failure audit entry.
                string resultado = "-1";
                try
                {
                    // The service's insert result, which is expected to be the new key, is turned
                    // into a string. It is later parsed back to int for the audit entry.
                    resultado = Convert.ToString(this.service.Insert(varEstatus_Paciente));
                    //Bitacora de Inserción
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), true, null);
                    // This audit insert sits inside the try block. If it throws a ServiceException
                    // after the entity insert succeeded, the catch still logs a failure with id 0
                    // and answers 500.
                    this.serviceBitacora.Insert(varbitacora);
                }
                catch (ServiceException ex)
                {
                    //Bitacora de Inserción
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), false, ex.Message);
                    this.serviceBitacora.Insert(varbitacora);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every invalid model property into one list of strings.
                // The exception message is used when an error has an empty ErrorMessage. Two
                // errors on one field yield two entries. The list is comma-joined for the audit
                // text and sent as-is in the 400 body.
                var errors = ModelState.Where(m => m.Value.Errors.Count() >= 1).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                //Bitacora de Inserción
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), false, String.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(varbitacora);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_Paciente varEstatus_Paciente)
        {
            // Both conditions route to the same BadRequest branch. With a valid model but id=5 and
            // Clave=7, ModelState has no errors, so the response is an empty list and the audit
            // message is an empty string.
            if (this.ModelState.IsValid && id == varEstatus_Paciente.Clave)
            {
                string resultado = "-1";
                try
                {
                    // Unlike Post, the audit entry here uses the route id, not the service result,
                    // so the result is never parsed as a number.
                    resultado = Convert.ToString(this.service.Update(varEstatus_Paciente));
                    //Bitacora de Actualización
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), true, null);
                    this.serviceBitacora.Insert(varbitacora);
                }
                catch (ServiceException ex)
                {
                    //Bitacora de Actualización
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), false, ex.Message);
                    this.serviceBitacora.Insert(varbitacora);

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post. It is reached either through invalid model
                // state or through a route id that differs from Clave.
                var errors = ModelState.Where(m => m.Value.Errors.Count() >= 1).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                //Bitacora de Actualización
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente), false, String.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(varbitacora);

                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // No model validation applies here. The audit payload is only the serialized integer
            // id, for example "5", because no entity body exists.
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(this.service.Delete(id));
                //Bitacora de Eliminación
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus_Paciente", new JavaScriptSerializer().Serialize(id), true, null);
                this.serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora de Eliminación
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelEstatus_Paciente", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                this.serviceBitacora.Insert(varbitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Skips both the ModelState check and the id comparison that Put performs. The audit key
        /// comes from the body's Clave, and the same procedure name as Put is logged.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_Paciente varEstatus_Paciente_Datos_Generales)
        {
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(this.service.Update_Datos_Generales(varEstatus_Paciente_Datos_Generales));
                //Bitacora de Actualización
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varEstatus_Paciente_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente_Datos_Generales), true, null);
                this.serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora de Actualización
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varEstatus_Paciente_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdEstatus_Paciente", new JavaScriptSerializer().Serialize(varEstatus_Paciente_Datos_Generales), false, ex.Message);
                this.serviceBitacora.Insert(varbitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Looks up one row through the paging call with a text filter. For id=3 the filter
            // becomes "Estatus_Paciente.Clave='3'". First() throws InvalidOperationException when
            // no row matches.
            Estatus_Paciente estatus_paciente = this.service.ListaSelAll(1, 1, "Estatus_Paciente.Clave='" + id + "'", "").Estatus_Pacientes.First();
            // A fresh object receives only Clave and Descripcion, so any other properties are sent
            // with their default values.
            Estatus_Paciente estatus_pacienteSend = new Estatus_Paciente();
            estatus_pacienteSend.Clave = estatus_paciente.Clave;
            estatus_pacienteSend.Descripcion = estatus_paciente.Descripcion;

            return this.Request.CreateResponse(HttpStatusCode.OK, estatus_pacienteSend, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_PacienteGenerateID()
        {
            // Inserts an entity with default values to obtain a new key, which is returned as the
            // response string. The audit entry names sp_Estatus_PacienteGenerateID even though the
            // ordinary service Insert is called.
            Estatus_Paciente varEstatus_Paciente = new Estatus_Paciente();
            string resultado = "-1";
            try
            {
                resultado = Convert.ToString(this.service.Insert(varEstatus_Paciente));
                //Bitacora de Inserción
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_PacienteGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Paciente), true, null);
                this.serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                //Bitacora de Inserción
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_PacienteGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Paciente), false, ex.Message);
                this.serviceBitacora.Insert(varbitacora);

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, resultado, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The Tunnel actions carry no Authorize attribute. Instead they authenticate their own
            // outgoing request with the given credentials. DownloadString throws WebException on a
            // non-success status, and nothing here catches it.
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The remote GetAll answers with the JSON formatter's output. That text is parsed back
            // into entities here and serialized again for the caller.
            List<Estatus_Paciente> response = new JavaScriptSerializer().Deserialize<List<Estatus_Paciente>>(responseString);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id,string user,string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended as a query parameter to the remote Get route, for example
            // ".../Get?id=7".
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Estatus_Paciente response = new JavaScriptSerializer().Deserialize<Estatus_Paciente>(responseString);
            return this.Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this Tunnel action sets UTF-8 decoding explicitly. The others use WebClient's
            // default encoding for the downloaded text.
            client.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are URL-escaped and omitted when empty. With startRowIndex=1,
            // maximumRows=10 and both filters empty, the request is
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10".
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() +
                              (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                              (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote JSON is passed through untouched as text/plain. It is not deserialized,
            // so RowCount and the rows reach the caller exactly as the remote route produced them.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(responseString, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_Paciente emp,string user,string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The remote Post already returns a JSON-encoded string. Passing responseString
            // through the JSON formatter encodes it again, so the caller receives a quoted string
            // that contains the remote JSON text.
            string responseString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, responseString, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_Paciente emp, string user,string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The body's Clave is sent as the route Id, so the remote Put's id-equals-Clave check
            // passes only because both come from the same object.
            string responseString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
            return this.Request.CreateResponse(HttpStatusCode.OK, responseString, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id,string user,string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Issues a DELETE with an empty body. The Content-Type header set above has no payload
            // to describe, and the remote response text is wrapped as a JSON string like the other
            // Tunnel writes.
            string responseString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return this.Request.CreateResponse(HttpStatusCode.OK, responseString, this.Configuration.Formatters.JsonFormatter);

        }
    }
}
