/*
 * Serves HTTP endpoints that read, page, insert, update and delete Detalle_Preferencia_Bebidas
 * records through IDetalle_Preferencia_BebidasService, returning results as JSON. Every write
 * action outside the tunnel region builds a Spartan_Bitacora_SQL record with
 * BitacoraHelper.GetBitacora and stores it through serviceBitacora: on success, on
 * ServiceException, and for Post and Put also on a failed model check. The tunnel actions take a
 * user and password, get request headers from TokenManager and call this controller's own routes
 * over HTTP at baseApi plus ApiControllerUrl, relaying what comes back. The constructor must run
 * first because it sets both of those URL parts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using System.Web.Script.Serialization;
using Zalrimex.Services.Detalle_Preferencia_Bebidas;
using Zalrimex.Core.Classes.Detalle_Preferencia_Bebidas;
using System.Linq;
using oAuth.WebApi.Helpers;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action outside the tunnel region carries [Authorize]; the tunnel actions have no such
    /// attribute and instead send the supplied credentials on their outgoing request.
    /// </summary>
    public class Detalle_Preferencia_BebidasController : BaseApiController
    {
        /// <summary>
        /// Passed as the object id to every GetBitacora call, so all records written by this
        /// controller share this one value.
        /// </summary>
        private static int object_id = 44336;

        // <SnippetDeclareFields>
        private IDetalle_Preferencia_BebidasService service;
        /// <summary>
        /// Receives one record per write attempt, whether the write succeeded or failed.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Used only by the tunnel actions as the URL prefix; they append ApiControllerUrl to it
        /// directly, with no separator added between the two.
        /// </summary>
        public string baseApi;
        // </SnippetDeclareFields>

        public static string ApiControllerUrl { get; set; }

        // <SnippetConstructor>
        public Detalle_Preferencia_BebidasController(IDetalle_Preferencia_BebidasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // AppSettings yields null for a missing key and calling ToString on null throws, so
            // the DBBaseURL setting must exist or every request to this controller fails at
            // construction.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static and rewritten with the same value on each construction; the tunnel actions
            // append an action name such as "/GetAll" to it.
            ApiControllerUrl = "api/Detalle_Preferencia_Bebidas";
        }
        // </SnippetConstructor>

        // <SnippetGetByID>
        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // There is no not-found check: whatever GetByKey returns is sent with status 200.
            Detalle_Preferencia_Bebidas item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetGetByID>

        // <SnippetGetAll>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Detalle_Preferencia_Bebidas> lista = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// ListaSelAll
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // Two service calls: one fetches the requested page, the other counts all rows
            // matching the same where filter, so RowCount reflects the whole filtered set rather
            // than the page size. The order value is not needed for the count.
            Detalle_Preferencia_BebidasPagingModel item = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            item.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetGetAll>

        // <GetAllComplete>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Detalle_Preferencia_Bebidas> lista = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
        // </GetAllComplete>

        // <GetAllByFilters>
        [Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // The where and order strings are passed to the service unchanged.
            System.Collections.Generic.IList<Detalle_Preferencia_Bebidas> lista = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetGetAllByFilters>

        // <SnippetPostMethod>
        [Authorize]
        public HttpResponseMessage Post(Detalle_Preferencia_Bebidas varDetalle_Preferencia_Bebidas)
        {
            if (ModelState.IsValid)
            {
                string varreturn = "-1";

                try
                {
                    // The key returned by Insert is turned into a string for the response body and
                    // parsed back to an int for the record; an Insert result of 57 gives "57" in
                    // the body and 57 in the record.
                    varreturn = Convert.ToString(service.Insert(varDetalle_Preferencia_Bebidas));
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varreturn),
                    BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Preferencia_Bebidas", new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), true, null);
                    // This call sits inside the try, so a ServiceException raised here is handled
                    // by the catch below as well.
                    serviceBitacora.Insert(BitacoraSQL);
                }
                catch (ServiceException ex)
                {
                    // No key exists yet, so 0 is recorded together with the false flag and the
                    // exception message; the client gets status 500 with that message as the body.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, 0,
                    BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Preferencia_Bebidas", new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), false, ex.Message);
                    serviceBitacora.Insert(BitacoraSQL);
                    return Request.CreateResponse<String>(HttpStatusCode.InternalServerError, ex.Message);
                }

                // The body is the new key as a JSON string, such as "57".
                return Request.CreateResponse<String>(HttpStatusCode.OK, varreturn, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers each model-state error; when ErrorMessage is empty the attached
                // exception's message is used instead. The record stores them joined by commas,
                // while the 400 response returns them as a list.
                List<string> ListErrores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQLMS = BitacoraHelper.GetBitacora(Request, object_id, 0,
                BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Preferencia_Bebidas", new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), false, string.Join(",", ListErrores.ToArray()));
                serviceBitacora.Insert(BitacoraSQLMS);
                return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrores);
            }
        }
        // </SnippetPostMethod>

        // <SnippetPutMethod>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Detalle_Preferencia_Bebidas varDetalle_Preferencia_Bebidas)
        {
            // Requires the route id to equal the body's Folio; id 5 with Folio 6 falls into the
            // 400 branch even when the model is valid, in which case ListErrores is empty.
            if (ModelState.IsValid && id == varDetalle_Preferencia_Bebidas.Folio)
            {
                string varreturn = "-1";
                try
                {

                    // The value returned by Update is sent back as a string.
                    varreturn = Convert.ToString(service.Update(varDetalle_Preferencia_Bebidas));
                    // In this branch the route id equals Folio, so either could serve as the
                    // record's key.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Preferencia_Bebidas"
                    , new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), true, null);
                    serviceBitacora.Insert(BitacoraSQL);
                }
                catch (ServiceException ex)
                {
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Preferencia_Bebidas"
                    , new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), false, ex.Message);
                    serviceBitacora.Insert(BitacoraSQL);
                    return Request.CreateResponse<String>(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse<String>(HttpStatusCode.OK, varreturn, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> ListErrores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // The route id is recorded here and may differ from the body's Folio.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                   BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Preferencia_Bebidas"
                   , new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas), false, string.Join(",", ListErrores.ToArray()));
                serviceBitacora.Insert(BitacoraSQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrores);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            // Delete has no model check; only a ServiceException from the service or the record
            // insert is turned into a 500 response.
            string varreturn = "-1";
            try
            {

                varreturn = Convert.ToString(service.Delete(id));
                // The serialized payload is the id itself, so id 12 is stored as "12".
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Preferencia_Bebidas"
                , new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(BitacoraSQL);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Preferencia_Bebidas"
                , new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(BitacoraSQL);
                return Request.CreateResponse<String>(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse<String>(HttpStatusCode.OK, varreturn, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetPutMethod>

        // <SnippetPutMethod>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Preferencia_Bebidas varDetalle_Preferencia_Bebidas_Datos_Generales)
        {
            // Unlike Put, this action checks neither ModelState nor a route id; the record's key
            // comes from the body's Folio, and the same procedure name as Put is recorded.
            string varreturn = "-1";
            try
            {
                varreturn = Convert.ToString(service.Update_Datos_Generales(varDetalle_Preferencia_Bebidas_Datos_Generales));
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Preferencia_Bebidas_Datos_Generales.Folio,
                BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Preferencia_Bebidas"
                , new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas_Datos_Generales), true, null);
                serviceBitacora.Insert(BitacoraSQL);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Preferencia_Bebidas_Datos_Generales.Folio,
                BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Preferencia_Bebidas"
                , new JavaScriptSerializer().Serialize(varDetalle_Preferencia_Bebidas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(BitacoraSQL);

                return Request.CreateResponse<String>(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse<String>(HttpStatusCode.OK, varreturn, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetPutMethod>

        // <SnippetGetByID>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Builds a where filter on Folio and asks for one row starting at index 1, then takes
            // the first; id 7 gives the filter Detalle_Preferencia_Bebidas.Folio='7'. First throws
            // InvalidOperationException on an empty list, so an unknown id surfaces as an
            // exception, not a 404.
            var ItemIn = service.ListaSelAll(1, 1, "Detalle_Preferencia_Bebidas.Folio='" + id.ToString() + "'", "").Detalle_Preferencia_Bebidass.First();
            //Ocultamos Campos que no ocupamos por Seguridad
            Detalle_Preferencia_Bebidas itemOut = new Detalle_Preferencia_Bebidas();
            // Only these five properties are copied to a fresh object; every other property keeps
            // its default value in the JSON output.
            itemOut.Folio = ItemIn.Folio;
            itemOut.Bebida = ItemIn.Bebida;
            itemOut.Bebida_Bebidas = ItemIn.Bebida_Bebidas;
            itemOut.Cantidad = ItemIn.Cantidad;
            itemOut.Cantidad_Rango_Consumo_Bebidas = ItemIn.Cantidad_Rango_Consumo_Bebidas;

            return Request.CreateResponse(HttpStatusCode.OK, itemOut, Configuration.Formatters.JsonFormatter);
        }
        // </SnippetGetByID>

        //<SnippetGenerateID>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Preferencia_BebidasGenerateID()
        {
            // Inserts a default-constructed entity, so the returned key belongs to a row holding
            // only default values.
            Detalle_Preferencia_Bebidas item = new Detalle_Preferencia_Bebidas();
            string varreturn = "-1";

            try
            {
                varreturn = Convert.ToString(service.Insert(item));
                // The record uses its own procedure name rather than the one Post uses, although
                // both call service.Insert.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varreturn),
                BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Preferencia_BebidasGenerateID", new JavaScriptSerializer().Serialize(item), true, null);
                serviceBitacora.Insert(BitacoraSQL);
            }
            catch (ServiceException ex)
            {
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL BitacoraSQL = BitacoraHelper.GetBitacora(Request, object_id, 0,
                BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Preferencia_BebidasGenerateID", new JavaScriptSerializer().Serialize(item), false, ex.Message);
                serviceBitacora.Insert(BitacoraSQL);
                return Request.CreateResponse<String>(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse<String>(HttpStatusCode.OK, varreturn, Configuration.Formatters.JsonFormatter);
        }
        //</SnippetGenerateID>

        #region Tunnel Methods
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // WebClient.DownloadString throws WebException when the remote call returns an error
            // status, so remote failures propagate out of this action instead of being relayed.
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
            // Calls this controller's GetAll through baseApi; the remote call is checked by the
            // [Authorize] on GetAll using the headers set above.
            string response = wc.DownloadString(baseApi + ApiControllerUrl+"/GetAll");

            // The downloaded JSON is deserialized into entities and serialized again for the
            // response, so properties the entity type lacks are dropped.
            List<Detalle_Preferencia_Bebidas> result = new JavaScriptSerializer().Deserialize<List<Detalle_Preferencia_Bebidas>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string that GetTunnel forwards to Get.
            string response = wc.DownloadString(baseApi + ApiControllerUrl+"/Get?id=" + id);

            Detalle_Preferencia_Bebidas result = new JavaScriptSerializer().Deserialize<Detalle_Preferencia_Bebidas>(response);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 decoding; the others use WebClient's default encoding.
            wc.Encoding = System.Text.Encoding.UTF8;
            // where and order are escaped with Uri.EscapeDataString and left out when null or
            // empty; startRowIndex 1, maximumRows 10 and no filter give
            // "/ListaSelAll?startRowIndex=1&maximumRows=10". Web API binds query names without
            // regard to case, so Where reaches where.
            string response = wc.DownloadString(baseApi + ApiControllerUrl+"/ListaSelAll?startRowIndex=" + startRowIndex +
                "&maximumRows=" + maximumRows +
                    (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                    (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote text is passed through as text/plain without deserializing, unlike the
            // other tunnels.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, Encoding.UTF8, "text/plain")
            };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Preferencia_Bebidas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
            // Set after the Headers assignment, because assigning Headers replaces the whole
            // collection and would drop a header added earlier.
            wc.Headers["Content-Type"] = "application/json";
            string serializedUser = new JavaScriptSerializer().Serialize(emp);
            
            // The remote Post body is already a JSON string such as "57", and CreateResponse
            // encodes that text again, so the client receives a JSON string that contains the
            // quoted key.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedUser);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Preferencia_Bebidas emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
            wc.Headers["Content-Type"] = "application/json";
            string serializedUser = new JavaScriptSerializer().Serialize(emp);

            // The remote Put requires the query Id to equal the body's Folio; both come from emp,
            // so they match.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", serializedUser);
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            // UploadString sends DELETE with an empty body; the id travels only in the query
            // string.
            string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
