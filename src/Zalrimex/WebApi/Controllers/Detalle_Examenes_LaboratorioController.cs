/*
 * Exposes laboratory exam detail records over Web API, with authorized actions that read, page,
 * insert, update and delete through the injected service. Every write action records its outcome
 * through the log service, under a fixed object id and the stored-procedure name of the operation,
 * on success and on ServiceException alike. The unattributed "Tunnel" actions take a user and
 * password, get authentication headers from TokenManager, and call this same controller's
 * authorized actions over HTTP at the configured base URL. Those calls build their URLs from
 * baseApi and the static ApiControllerUrl, both of which the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Detalle_Examenes_Laboratorio;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Examenes_Laboratorio;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.WebApi.Controllers;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Examenes_LaboratorioController : BaseApiController
    {
        #region Fields
        /// <summary>
        /// Data service for the records; every non-tunnel action reads or writes through it.
        /// </summary>
        private IDetalle_Examenes_LaboratorioService service;
        /// <summary>
        /// Receives one log entry per write attempt, built by BitacoraHelper.GetBitacora.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object id in every log entry this controller writes, so all of its entries
        /// share one value.
        /// </summary>
        private static int object_id = 44344;
        /// <summary>
        /// Root URL that the tunnel actions put in front of ApiControllerUrl, read from
        /// configuration in the constructor.
        /// </summary>
        public String baseApi;
        #endregion
        #region Properties
        /// <summary>
        /// Static, so all instances share it, and each constructor call sets it again to the same
        /// relative route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion
        #region Constructor
        public Detalle_Examenes_LaboratorioController(IDetalle_Examenes_LaboratorioService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString throws here and no instance
            // can be built without "DBBaseURL". The tunnels append "api/..." straight after this
            // value, so it must end with its own path separator.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Examenes_Laboratorio";
        }
        #endregion

        #region Methods

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed through unchanged, and whatever GetByKey returns,
            // including a missing row, is sent with status 200.
            Detalle_Examenes_Laboratorio Itm = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Itm, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns every record in one response, with no paging.
            IList<Detalle_Examenes_Laboratorio> Items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, String where = "", String order = "")
        {
            // Two service calls: the page itself, then a separate count with the same filter.
            // RowCount is overwritten with the count, so clients get the total number of matching
            // rows, not the page size.
            Detalle_Examenes_LaboratorioPagingModel Items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll() but goes through SelAllComplete.
            IList<Detalle_Examenes_Laboratorio> Items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // Web API chooses this overload over the parameterless GetAll when the request carries
            // where and order values.
            IList<Detalle_Examenes_Laboratorio> Items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Examenes_Laboratorio varDetalle_Examenes_Laboratorio)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws before assignment, and that path returns early,
                // so a 200 response always carries the key from Insert.
                String Id = "-1";
                try
                {
                    // The returned key is turned into a string for the response and then back into
                    // an int for the log entry, so Insert's result must convert to an integer or
                    // Convert.ToInt32 throws.
                    Id = Convert.ToString(service.Insert(varDetalle_Examenes_Laboratorio));
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), true);
                    serviceBitacora.Insert(bitacora_sql);

                }
                catch (ServiceException ex)
                {
                    // The failed insert is logged against record id 0, since no key exists yet.
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), true);
                    serviceBitacora.Insert(bitacora_sql);
                    // Only ServiceException is caught here; any other exception leaves the action
                    // without a log entry.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list. An entry with an empty message
                // falls back to its exception's message, as happens for malformed JSON bodies.
                List<string> errors = (from m in ModelState
                                       from err in m.Value.Errors
                                       select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The joined error text goes into the log entry with a false flag, and the same
                // list is the body of the 400 response.
                Spartan_Bitacora_SQL bitacora_sql1 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora_sql1);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Examenes_Laboratorio varDetalle_Examenes_Laboratorio)
        {
            // The route id must match the body's Folio. With a valid model but a mismatched id,
            // such as id 5 and Folio 7, control reaches the else branch, where the error list is
            // empty, so the 400 body is [] and the logged message is an empty string.
            if ((ModelState.IsValid) && (id == varDetalle_Examenes_Laboratorio.Folio))
            {
                String rtn = "-1";
                try
                {
                    // The service's return value is sent to the client as a string.
                    rtn = Convert.ToString(service.Update(varDetalle_Examenes_Laboratorio));
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), true);
                    serviceBitacora.Insert(bitacora_sql);
                }
                catch (ServiceException ex)
                {
                    // Unlike the insert path, the failure entry here carries false and the
                    // exception text.
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), false, ex.Message);
                    serviceBitacora.Insert(bitacora_sql);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = (from m in ModelState
                                       from err in m.Value.Errors
                                       select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora_sql);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // With only an int parameter, model state can only fail on binding the id, so a
            // non-numeric id reaches the 400 branch.
            if (ModelState.IsValid)
            {
                String rtn = "-1";
                try
                {
                    rtn = Convert.ToString(service.Delete(id));
                    // The logged payload is just the serialized id, since no record body exists
                    // for a delete.
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(id), true);
                    serviceBitacora.Insert(bitacora_sql);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                    serviceBitacora.Insert(bitacora_sql);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = (from m in ModelState
                                       from err in m.Value.Errors
                                       select (err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(id), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora_sql);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Examenes_Laboratorio varDetalle_Examenes_Laboratorio_Datos_Generales)
        {
            String rtn = "-1";
            try
            {
                rtn = Convert.ToString(service.Update_Datos_Generales(varDetalle_Examenes_Laboratorio_Datos_Generales));
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Examenes_Laboratorio_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio_Datos_Generales), true);
                serviceBitacora.Insert(bitacora_sql);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Examenes_Laboratorio_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Examenes_Laboratorio", new JavaScriptSerializer().Serialize(varDetalle_Examenes_Laboratorio_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora_sql);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads one row through the paging query, filtered on Folio. First() throws
            // InvalidOperationException when no row matches, so an unknown id fails instead of
            // returning an empty result.
            Detalle_Examenes_Laboratorio filtro = service.ListaSelAll(1, 1, "Detalle_Examenes_Laboratorio.Folio='" + id + "'", "").Detalle_Examenes_Laboratorios.First();
            // Copies only these eight fields into a fresh object, so every other property
            // serializes with its default value.
            Detalle_Examenes_Laboratorio Itm = new Detalle_Examenes_Laboratorio();
            Itm.Folio = filtro.Folio;
            Itm.Indicador = filtro.Indicador;
            Itm.Indicador_Indicadores_Laboratorio = filtro.Indicador_Indicadores_Laboratorio;
            Itm.Resultado = filtro.Resultado;
            Itm.Unidad = filtro.Unidad;
            Itm.Intervalo_de_Referencia = filtro.Intervalo_de_Referencia;
            Itm.Fecha_de_Resultado = filtro.Fecha_de_Resultado;
            Itm.Estatus_Indicador = filtro.Estatus_Indicador;





            return Request.CreateResponse(HttpStatusCode.OK, Itm, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Detalle_Examenes_LaboratorioGenerateID()
        {
            Detalle_Examenes_Laboratorio Itm = new Detalle_Examenes_Laboratorio();


            String rtn = "-1";

            try
            {
                rtn = Convert.ToString(service.Insert(Itm));
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(rtn), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Examenes_LaboratorioGenerateID", new JavaScriptSerializer().Serialize(Itm), true);
                serviceBitacora.Insert(bitacora_sql);

            }
            catch (ServiceException ex)
            {
                // A failed reservation is logged with record id 0.
                Spartan_Bitacora_SQL bitacora_sql = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Examenes_LaboratorioGenerateID", new JavaScriptSerializer().Serialize(Itm), true);
                serviceBitacora.Insert(bitacora_sql);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// This route and the tunnel routes below carry no [Authorize]. Each one authenticates by
        /// sending the supplied credentials on its own request to the authorized route.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // TokenManager turns the credentials into headers that replace the client's whole
            // header collection.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            String rtn = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is parsed into typed records and then serialized again by the
            // Web API formatter.
            List<Detalle_Examenes_Laboratorio> Items = new JavaScriptSerializer().Deserialize<List<Detalle_Examenes_Laboratorio>>(rtn);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // Calls the Get action with the id in the query string.
            String rtn = client.DownloadString(baseApi + ApiControllerUrl + "/" + "Get?id=" + id.ToString());
            Detalle_Examenes_Laboratorio Items = new JavaScriptSerializer().Deserialize<Detalle_Examenes_Laboratorio>(rtn);
            return Request.CreateResponse(HttpStatusCode.OK, Items, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, String user, String password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            // Parameters with empty values are left out of the query string, so the inner action
            // falls back to its "" defaults. Values that are sent are percent-escaped, so filter
            // text containing quotes or ampersands reaches the inner action intact.
            String result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The inner JSON is passed on untouched as text/plain and is not parsed, unlike
            // GetAllTunnel.
            var msg = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain")
            };
            return msg;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Examenes_Laboratorio emp, String user, String password)
        {
            // WebClient throws WebException on a non-success status, so a 400 or 500 from the
            // inner Post reaches the caller as an exception and not as the inner response.
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, so that both the auth headers and the
            // JSON content type are sent.
            client.Headers["Content-Type"] = "application/json";
            var dataString = new JavaScriptSerializer().Serialize(emp);

            // The inner Post returns the new key as JSON text.
            string rtn = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", dataString);

            // rtn is already JSON, and it is serialized again as a string, so the client receives
            // it wrapped in a second layer of quoting.
            return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Examenes_Laboratorio emp, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var dataString = new JavaScriptSerializer().Serialize(emp);
            // The route id comes from emp.Folio, which always satisfies the id-equals-Folio check
            // in Put.
            string rtn = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", dataString);
            return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // UploadString is used only to issue a DELETE, with an empty body. Its response text,
            // the inner Delete result, is returned as a JSON string.
            string rtn = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, rtn, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }

}
