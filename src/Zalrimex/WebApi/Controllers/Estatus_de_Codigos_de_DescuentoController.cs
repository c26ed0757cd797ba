/*
 * Serves HTTP endpoints to read, page, insert, update and delete discount-code status records; the
 * authorized actions hand each request to the injected service. Each write action records one
 * audit entry through the log service after the service call. The entry holds the stored-procedure
 * name, the serialized input and a success flag, built by BitacoraHelper from the current request.
 * The TUNNEL actions have no Authorize attribute: they turn a user and password into an
 * authentication header through TokenManager and call routes under ApiControllerUrl on the
 * configured base URL. A ServiceException becomes a 500 carrying its message; failed model
 * validation becomes a 400 listing the messages.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Estatus_de_Codigos_de_Descuento;
using Zalrimex.Services.Spartan_Bitacora_SQL;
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
    public class Estatus_de_Codigos_de_DescuentoController : BaseApiController
    {
        /// <summary>
        /// Data service used by every authorized action; the TUNNEL actions never touch it and go
        /// over HTTP instead.
        /// </summary>
        IEstatus_de_Codigos_de_DescuentoService service;
        /// <summary>
        /// Audit log service; each write action inserts exactly one entry on every path it can
        /// return through.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so it is shared by all controller instances and reassigned by every constructor
        /// call. The TUNNEL actions concatenate it straight onto baseApi with no separator, so
        /// baseApi must end with a slash to form a valid path.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed unchanged as the object identifier in every audit entry this controller writes.
        /// </summary>
        private static int object_id = 44739; //Estatus_de_Codigos_de_DescuentoController

        /// <summary>
        /// Root URL for the TUNNEL calls, filled from configuration when the controller is built.
        /// </summary>
        public string baseApi;

        public Estatus_de_Codigos_de_DescuentoController(IEstatus_de_Codigos_de_DescuentoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL key makes the indexer return null, so ToString throws and the
            // controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Estatus_de_Codigos_de_Descuento";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // The service result goes straight out with status 200; this action adds no separate
            // handling for an absent record.
            Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento> lista = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page query gets the paging and filter arguments, while the count below gets only
            // the filter.
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites RowCount with the total matching the same where clause, so a client can
            // compute the page count from a single page's response.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento> lista = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento> lista = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento varEstatus_de_Codigos_de_Descuento)
        {
            // Binding and validation of the posted entity have already run; only a valid model
            // reaches the service.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The service's return value becomes the response body, and the log call below
                    // parses it back with Convert.ToInt32. A value that is not an integer string
                    // throws FormatException, which this catch does not handle.
                    result = Convert.ToString(service.Insert(varEstatus_de_Codigos_de_Descuento));

                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // No key exists after a failed insert, so the entry is filed under key 0.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), true);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            else
            {
                // Flattens every model-state error into one list, using the exception message when
                // ErrorMessage is empty. The list is joined with commas for the log entry and
                // returned as the 400 body.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(Int32 id, Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento varEstatus_de_Codigos_de_Descuento)
        {
            // The route id must equal the body's Folio as well. For example, id 5 with Folio 7
            // skips the update and falls to the 400 branch with an empty error list, because the
            // model itself was valid.
            if (ModelState.IsValid && (id == varEstatus_de_Codigos_de_Descuento.Folio))
            {
                string result = "-1";
                try
                {
                    // The stringified return of Update is sent back as the 200 body.
                    result = Convert.ToString(service.Update(varEstatus_de_Codigos_de_Descuento));

                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {
                    // Failure entry keeps the route id and the exception message before the 500 is
                    // returned.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), false, e.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            else
            {

                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento), false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            string result = "-1";
            try
            {
                // Deletion is by key only, and the service's return value becomes the body.
                result = Convert.ToString(service.Delete(id));

                // The logged payload is just the serialized id, a bare number.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento varEstatus_de_Codigos_de_Descuento_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Unlike Put, this action has no ModelState check and no route id. The audit key
                // comes from the body's Folio, and the entry reuses the same stored-procedure name
                // as Put.
                result = Convert.ToString(service.Update_Datos_Generales(varEstatus_de_Codigos_de_Descuento_Datos_Generales));


                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_de_Codigos_de_Descuento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_de_Codigos_de_Descuento_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Codigos_de_Descuento", new JavaScriptSerializer().Serialize(varEstatus_de_Codigos_de_Descuento_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            // Filters on Folio, asks for one row starting at index 1 and takes First(). When no
            // row matches, First throws InvalidOperationException, which nothing here catches.
            Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento varEstatus_de_Codigos_de_Descuento = service.ListaSelAll(1, 1, "Estatus_de_Codigos_de_Descuento.Folio='" + id.ToString() + "'", "").Estatus_de_Codigos_de_Descuentos.First();
            // Only Folio and Nombre are copied into a fresh object, so any other field of the
            // entity goes out at its default value.
            Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento item = new Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento();
                item.Folio = varEstatus_de_Codigos_de_Descuento.Folio;
                item.Nombre = varEstatus_de_Codigos_de_Descuento.Nombre;

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_de_Codigos_de_DescuentoGenerateID()
        {
            // An empty entity is inserted to obtain a new key from the service. The record
            // therefore exists after this call, and its key is the response body.
            Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento emp = new Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento();
            string result = "-1";
            try
            {
                // As in Post, the result must parse as an integer for the log call that follows.
                result = Convert.ToString(service.Insert(emp));

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Estatus_de_Codigos_de_DescuentoGenerateID", new JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Estatus_de_Codigos_de_DescuentoGenerateID", new JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region TUNNEL

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Synchronous download with the token header; WebClient throws WebException on a
            // non-success status, and this action does not catch it.
            string result = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is deserialized into entities and then serialized again by the
            // Web API JSON formatter.
            List<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento> lista = new JavaScriptSerializer().Deserialize<List<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(Int32 id, string user, string password)
        {
            string result = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento item = new JavaScriptSerializer().Deserialize<Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento>(result);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel sets UTF-8 on the client. Empty Where or Order values are left out
            // of the query and others are escaped: Where empty and Order "Nombre" with rows 0 and
            // 10 yields "?startRowIndex=0&maximumRows=10&Order=Nombre".
            var result = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            }.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream body is relayed verbatim as text/plain instead of going through the
            // JSON formatter.
            var httpResponse = new HttpResponseMessage(HttpStatusCode.OK);
            httpResponse.Content = new StringContent(result, Encoding.UTF8, "text/plain");

            return httpResponse;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento emp, string user, string password)
        {
            WebClient request = new WebClient();

            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The content type is set after the header collection is replaced; setting it earlier
            // would be lost with the old collection.
            request.Headers["Content-Type"] = "application/json";

            string JSONdata = new JavaScriptSerializer().Serialize(emp);

            // The response string is passed to the JSON formatter, so the caller receives a JSON
            // string literal that wraps the downstream JSON text.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSONdata);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Core.Classes.Estatus_de_Codigos_de_Descuento.Estatus_de_Codigos_de_Descuento emp, string user, string password)
        {
            WebClient request = new WebClient();

            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            string JSONdata = new JavaScriptSerializer().Serialize(emp);

            // The query Id is taken from emp.Folio, which satisfies Put's requirement that the
            // route id equal the body's Folio.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", JSONdata);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(Int32 id, string user, string password)
        {
            WebClient request = new WebClient();

            request.Headers = TokenManager.GetAuthenticationHeader(user, password);
            request.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body, and the downstream reply is
            // wrapped as a JSON string like the other tunnels.
            string response = request.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion


    }
}
