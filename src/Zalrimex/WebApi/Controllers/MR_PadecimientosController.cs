/*
 * An ASP.NET Web API controller that reads, pages, inserts, updates and deletes MR_Padecimientos
 * records through an injected service. Each write action makes its service call and then writes an
 * audit entry through BitacoraHelper and the audit service, whether the call succeeds or throws
 * ServiceException. The Tunnel actions call this same API over HTTP, at the base address from the
 * DBBaseURL setting plus ApiControllerUrl. They build an authentication header with TokenManager
 * from the caller's user and password, and they carry no [Authorize] attribute. The constructor
 * fills in both parts of that address before any action runs.
 */
using Zalrimex.Core.Classes.MR_Padecimientos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.MR_Padecimientos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Newtonsoft.Json;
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
    /// <summary>
    /// Web API picks actions by HTTP verb and name, so the two GetAll overloads are told apart by
    /// whether where and order are in the query string.
    /// </summary>
    public class MR_PadecimientosController : BaseApiController
    {
        /// <summary>
        /// Does the data work for every action except the Tunnel ones, which only make HTTP calls.
        /// </summary>
        private IMR_PadecimientosService service;
        /// <summary>
        /// Receives one audit entry for each write attempt, made by BitacoraHelper.GetBitacora.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read in the constructor from the DBBaseURL app setting. The AppSettings indexer returns
        /// null for a missing key, so .ToString() would throw and the controller could not be
        /// built. Tunnel URLs are made by plain concatenation, so this value must end with a slash:
        /// "X/" + "api/MR_Padecimientos" + "/GetAll".
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed as the object identifier to every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44793;

        /// <summary>
        /// Static, so it is shared by all instances. Each constructor call sets it again to the
        /// same value.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public MR_PadecimientosController(IMR_PadecimientosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/MR_Padecimientos";

        }

        #region Peticiones

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            //Obtener el registro de la solicitud
            MR_Padecimientos item = service.GetByKey(id, false);
            // Sends back whatever GetByKey returns as the 200 body, with no check for a missing
            // record.
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            //Obtener un listado de los registros
            IList<MR_Padecimientos> list = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            //Obtener un listado de los registros
            MR_PadecimientosPagingModel list = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Gets the total with a second query that uses the same where filter. RowCount then
            // holds the number of matching rows, not the size of this page. The two calls are
            // separate, so rows changed between them can make the page and the count disagree.
            list.RowCount = this.service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            //Obtener un listado de los registros
            IList<MR_Padecimientos> list = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            //Obtener un listado de los registros
            IList<MR_Padecimientos> list = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(MR_Padecimientos varMR_Padecimientos)
        {
            //Validar los datos recibidos
            if (ModelState.IsValid)
            {
                // Overwritten on success. A ServiceException returns 500 before this value is
                // used.
                string result = "-1";
                //Insert a MR_Padecimientos and ge the result
                try
                {
                    //Insert the result
                    result = Convert.ToString(service.Insert(varMR_Padecimientos));
                    //* Registro de la accion en la bitacora Registrar BITACORA
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), true);
                    // The audit entry is written after the insert, and the new key in result is
                    // parsed back to an int as the record id. A ServiceException from this audit
                    // call also lands in the catch below, so the client gets a 500 even though the
                    // record was already inserted.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Uses record id 0 because the insert produced no key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), true);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                //Enviar informacion 200 con la ruta del objeto insertado
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list of strings. When an error's
                // ErrorMessage is empty, it uses the text of its Exception instead, for example a
                // value that failed to convert during binding.
                List<string> falta = (from m in ModelState
                                      from err in m.Value.Errors
                                      select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                // The messages are joined with commas into the audit entry, and the entry is
                // marked unsuccessful with the false flag.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), false, String.Join(",", falta.ToArray()));
                serviceBitacora.Insert(bitacora);
                //Enviar una respuesta 400 con los errores de validacion
                return Request.CreateResponse(HttpStatusCode.BadRequest, falta);
            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, MR_Padecimientos varMR_Padecimientos)
        {
            //Validar los datos recibidos
            if (ModelState.IsValid && id == varMR_Padecimientos.Folio)
            {
                string result = "-1";
                try
                {
                    //Update the record
                    result = Convert.ToString(service.Update(varMR_Padecimientos));
                    //* Registro de la accion en la bitacora Registrar BITACORA
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), true);
                    // Logged under the route id, which the check above has made equal to Folio.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                //Enviar informacion 200 con la ruta del objeto insertado
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same flattening as in Post: ErrorMessage, or the exception's message when
                // ErrorMessage is empty.
                List<string> falta = (from m in ModelState
                                      from err in m.Value.Errors
                                      select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
                    .ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), false, String.Join(",", falta.ToArray()));
                serviceBitacora.Insert(bitacora);
                //Enviar una respuesta 400 con los errores de validacion
                return Request.CreateResponse(HttpStatusCode.BadRequest, falta);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            //Validar los datos recibidos
            string result = "-1";
            // The audit payload is the serialized id, a bare JSON number such as 5, because no
            // entity is loaded.
            try
            {
                //Update the record
                result = Convert.ToString(service.Delete(id));
                //* Registro de la accion en la bitacora Registrar BITACORA
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMR_Padecimientos", (new JavaScriptSerializer()).Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMR_Padecimientos", (new JavaScriptSerializer()).Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            //Enviar informacion 200 con la ruta del objeto insertado
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        //Modal Guardar
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(MR_Padecimientos varMR_Padecimientos_Datos_Generales)
        {
            // There is no ModelState check and no route id here. The Folio in the body alone picks
            // the record to update and the record id for the audit entry.
            string result = "-1";
            try
            {
                // Calls the service's Update_Datos_Generales rather than Update, but the audit
                // entries below use the same procedure name as Put.
                result = Convert.ToString(service.Update_Datos_Generales(varMR_Padecimientos_Datos_Generales));

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, varMR_Padecimientos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, varMR_Padecimientos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMR_Padecimientos", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        //Modal Editar
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds the filter text from the int id, so it holds only digits and an optional
            // minus sign, and asks for a one-row page. First() throws InvalidOperationException
            // when no row matches, and the request then fails without a structured response.
            MR_Padecimientos item = this.service.ListaSelAll(1, 1, "MR_Padecimientos.Folio='" + id.ToString() + "'", "").MR_Padecimientoss.First();
            // Copies only Folio, Padecimiento and Padecimiento_Padecimientos into a new object, so
            // every other property goes out at its default value.
            MR_Padecimientos item_rsp = new MR_Padecimientos();
            item_rsp.Folio = item.Folio;
            item_rsp.Padecimiento = item.Padecimiento;
            item_rsp.Padecimiento_Padecimientos = item.Padecimiento_Padecimientos;
            return this.Request.CreateResponse(HttpStatusCode.OK, item_rsp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage MR_PadecimientosGenerateID()
        {
            // A default-constructed entity is inserted, and the new key from the service is the
            // response.
            var varMR_Padecimientos = new MR_Padecimientos();
            string result = "-1";
            //Insert a MR_Padecimientos and ge the result
            try
            {
                //Insert the result
                result = Convert.ToString(service.Insert(varMR_Padecimientos));
                //* Registro de la accion en la bitacora Registrar BITACORA
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_MR_PadecimientosGenerateID", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), true);
                // Logged with the key just created, under the procedure name
                // sp_MR_PadecimientosGenerateID instead of sp_InsMR_Padecimientos.
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request, MR_PadecimientosController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MR_PadecimientosGenerateID", (new JavaScriptSerializer()).Serialize(varMR_Padecimientos), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            //Enviar informacion 200 con la ruta del objeto insertado
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunnel
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each Tunnel action creates its own WebClient. On a non-success status,
            // DownloadString and UploadString throw WebException, and the action does not catch
            // it.
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls the authorized GetAll at the base address with the header built from the given
            // user and password.
            string responseContent = proxy.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            //Deserializando la respuesta
            List<MR_Padecimientos> list = (new JavaScriptSerializer()).Deserialize<List<MR_Padecimientos>>(responseContent);
            // Deserializes the remote list and serializes it again, so only the properties that
            // MR_Padecimientos declares reach the caller.
            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id goes straight into the query string. Being an int, it needs no escaping.
            string responseContent = proxy.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            //Deserializando la respuesta
            MR_Padecimientos item = (new JavaScriptSerializer()).Deserialize<MR_Padecimientos>(responseContent);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 makes sure non-ASCII text in the response decodes correctly.
            proxy.Encoding = Encoding.UTF8;

            // Where and Order are URI-escaped and left out when null or empty. For example, Where
            // "Folio=3" becomes "&Where=Folio%3D3". The remote ListaSelAll binds them to its where
            // and order parameters.
            var responseString = proxy.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote JSON goes back as text/plain without being deserialized, so the paging
            // model is relayed as it came.
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(responseString, Encoding.UTF8, "text/plain"),
            };

            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(MR_Padecimientos emp, string user, string password)
        {
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the remote Post bind the body to its MR_Padecimientos
            // parameter.
            proxy.Headers["Content-Type"] = "application/json";

            string parametros = new JavaScriptSerializer().Serialize(emp);
            var response = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", parametros);

            // response is the raw text from the remote Post, which is already a JSON string such
            // as "12". Serializing it again wraps it once more, so the caller gets a quoted string
            // inside a string.
            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(MR_Padecimientos emp, string user, string password)
        {
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";

            string parametros = new JavaScriptSerializer().Serialize(emp);
            // The Id in the query comes from emp.Folio, so it always passes the remote Put's check
            // that the route id equals the body's Folio.
            var response = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", parametros);

            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient proxy = new WebClient();
            proxy.Headers = TokenManager.GetAuthenticationHeader(user, password);
            proxy.Headers["Content-Type"] = "application/json";

            // Sends DELETE with an empty body, and the id goes only in the query string.
            var response = proxy.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return this.Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }


        #endregion

    }
}
