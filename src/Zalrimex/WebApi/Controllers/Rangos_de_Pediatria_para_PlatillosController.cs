/*
 * Exposes the pediatric-range-for-dishes records over HTTP as a thin layer over the injected
 * service, with reads returned as JSON and writes also recorded as log entries through the second
 * injected service. Each insert, update and delete follows the same path: call the service, build
 * a log entry from the request, the stored procedure name and the serialized payload, and store it
 * whether the call succeeded or threw a ServiceException. The Tunnel actions carry no Authorize
 * attribute. They take a user and password, get authentication headers from TokenManager, and call
 * this same controller's authorized routes over HTTP at the configured base address, relaying the
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Rangos_de_Pediatria_para_Platillos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Rangos_de_Pediatria_para_Platillos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;

using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Rangos_de_Pediatria_para_PlatillosController : BaseApiController
    {
        /// <summary>
        /// Data service that does all reads and writes; the controller adds no data logic of its
        /// own.
        /// </summary>
        private IRangos_de_Pediatria_para_PlatillosService service;
        /// <summary>
        /// Log service; every write action stores exactly one entry through it on each path it
        /// handles, success, ServiceException or invalid model.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Root address for the Tunnel calls, read from the DBBaseURL app setting; the route is
        /// joined to it with no separator, so the setting must end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and is reassigned to the same value each time a
        /// controller is built.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44794;

        public Rangos_de_Pediatria_para_PlatillosController(IRangos_de_Pediatria_para_PlatillosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If DBBaseURL is absent from the config, the indexer returns null and ToString
            // throws, so no action of this controller can run.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Rangos_de_Pediatria_para_Platillos";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Rangos_de_Pediatria_para_Platillos Rangos_de_Pediatria_para_Platillos = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, Rangos_de_Pediatria_para_Platillos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Rangos_de_Pediatria_para_Platillos> Rangos_de_Pediatria_para_Platillos = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Rangos_de_Pediatria_para_Platillos, Configuration.Formatters.JsonFormatter);
        }
 
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page and then counts all matching rows with the same filter; the count
            // overwrites RowCount so the client can work out the page total.
            Rangos_de_Pediatria_para_PlatillosPagingModel Rangos_de_Pediatria_para_PlatillosPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Rangos_de_Pediatria_para_PlatillosPagingModel.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Rangos_de_Pediatria_para_PlatillosPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Rangos_de_Pediatria_para_Platillos> Rangos_de_Pediatria_para_Platillos = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Rangos_de_Pediatria_para_Platillos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Rangos_de_Pediatria_para_Platillos> Rangos_de_Pediatria_para_Platillos = this.service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Rangos_de_Pediatria_para_Platillos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Rangos_de_Pediatria_para_Platillos varRangos_de_Pediatria_para_Platillos)
        {
            // Only a valid model reaches the service; otherwise control falls through to the
            // BadRequest path below, which still writes a failure log entry.
            if (ModelState.IsValid)
            {
                string varResult = "-1";
                try
                {
                    // The service's return value is used as the new key; it is converted to a
                    // string for the response and back to an int for the log entry.
                    varResult = Convert.ToString(this.service.Insert(varRangos_de_Pediatria_para_Platillos));
                    Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varResult), BitacoraHelper.TypeSql.INSERT, "sp_InsRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), true, null);
                    // This log write sits inside the try, so a ServiceException raised here takes
                    // the same catch path as one raised by the insert. Other exception types are
                    // not caught and leave the action.
                    this.serviceBitacora.Insert(_spartan_bitacora);
                }
                catch (ServiceException e)
                {
                    // Key 0 is logged because no record was created; the exception message becomes
                    // both the log text and the 500 body.
                    Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), false, e.Message);
                    this.serviceBitacora.Insert(_spartan_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
            }

            // Collects every model error, taking ErrorMessage when it is non-empty and the
            // exception's message otherwise, so errors raised while binding still give readable
            // text.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => { return err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message; })).ToList();
            // The error texts are joined with commas into the single message field of the log
            // entry.
            Spartan_Bitacora_SQL _spartan_bitacoraE = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), false, string.Join(",", errors.ToArray()));
            this.serviceBitacora.Insert(_spartan_bitacoraE);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Rangos_de_Pediatria_para_Platillos varRangos_de_Pediatria_para_Platillos)
        {
            // Both checks gate the update. With a valid body whose Folio is 7 sent to id 5, the
            // second check fails and the request gets a 400 with an empty error list, since
            // ModelState itself holds no errors.
            if (ModelState.IsValid && id == varRangos_de_Pediatria_para_Platillos.Folio)
            {
                string varResult = "-1";

                try
                {
                    varResult = Convert.ToString(this.service.Update(varRangos_de_Pediatria_para_Platillos));
                    // The log entry uses the route id, which the check above has already made
                    // equal to the body's Folio.
                    Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), true, null);
                    this.serviceBitacora.Insert(_spartan_bitacora);
                }
                catch (ServiceException e)
                {
                    Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), false, e.Message);
                    this.serviceBitacora.Insert(_spartan_bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => { return err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message; })).ToList();
            // This path covers both an invalid model and an id that does not match Folio, and logs
            // under the same procedure name as a normal update.
            Spartan_Bitacora_SQL _spartan_bitacoraE = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), false, string.Join(",", errors.ToArray()));
            this.serviceBitacora.Insert(_spartan_bitacoraE);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string varResult = "-1";

            try
            {
                // Only the key is sent to the service; the log payload below is the serialized id
                // rather than a record.
                varResult = Convert.ToString(this.service.Delete(id));
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(id), true, null);
                this.serviceBitacora.Insert(_spartan_bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(id), false, e.Message);
                this.serviceBitacora.Insert(_spartan_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Rangos_de_Pediatria_para_Platillos varRangos_de_Pediatria_para_Platillos_Datos_Generales)
        {
            // Unlike Put, this action neither checks ModelState nor compares a route id, and it
            // takes the key for the log entry from the body's Folio.
            string varResult = "-1";

            try
            {
                // The general-data update is logged under the same procedure name as a full
                // update, so log entries do not tell the two apart.
                varResult = Convert.ToString(this.service.Update_Datos_Generales(varRangos_de_Pediatria_para_Platillos_Datos_Generales));
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varRangos_de_Pediatria_para_Platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos_Datos_Generales), true, null);
                this.serviceBitacora.Insert(_spartan_bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, varRangos_de_Pediatria_para_Platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRangos_de_Pediatria_para_Platillos", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos_Datos_Generales), false, e.Message);
                this.serviceBitacora.Insert(_spartan_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks the record up through the paging query, with a filter on Folio built from the
            // integer id and no sort order. When no row matches, First throws
            // InvalidOperationException and the request fails.
            Rangos_de_Pediatria_para_Platillos Rangos_de_Pediatria_para_Platillos = this.service.ListaSelAll(1, 1, "Rangos_de_Pediatria_para_Platillos.Folio='" + id.ToString() + "'", "").Rangos_de_Pediatria_para_Platilloss.First();

            // Copies only the general-data fields into a new object, so all other properties go
            // back to the client at their default values.
            Rangos_de_Pediatria_para_Platillos varRangos_de_Pediatria_para_Platillos = new Rangos_de_Pediatria_para_Platillos();
            varRangos_de_Pediatria_para_Platillos.Folio = Rangos_de_Pediatria_para_Platillos.Folio;
            varRangos_de_Pediatria_para_Platillos.Nombre_del_Rango = Rangos_de_Pediatria_para_Platillos.Nombre_del_Rango;
            varRangos_de_Pediatria_para_Platillos.Edad_minima = Rangos_de_Pediatria_para_Platillos.Edad_minima;
            varRangos_de_Pediatria_para_Platillos.Edad_maxima = Rangos_de_Pediatria_para_Platillos.Edad_maxima;
            varRangos_de_Pediatria_para_Platillos.Categoria_del_Platillo = Rangos_de_Pediatria_para_Platillos.Categoria_del_Platillo;
            // Each related field goes out next to its matching category or condition field, so the
            // client can show it without a second lookup.
            varRangos_de_Pediatria_para_Platillos.Categoria_del_Platillo_Categorias_de_platillos = Rangos_de_Pediatria_para_Platillos.Categoria_del_Platillo_Categorias_de_platillos;
            varRangos_de_Pediatria_para_Platillos.Padecimiento = Rangos_de_Pediatria_para_Platillos.Padecimiento;
            varRangos_de_Pediatria_para_Platillos.Padecimiento_Padecimientos = Rangos_de_Pediatria_para_Platillos.Padecimiento_Padecimientos;

            return Request.CreateResponse(HttpStatusCode.OK, varRangos_de_Pediatria_para_Platillos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Rangos_de_Pediatria_para_PlatillosGenerateID()
        {
            // An empty entity is inserted, so the service must accept a record with only default
            // values; the new key it returns is the reply.
            Rangos_de_Pediatria_para_Platillos varRangos_de_Pediatria_para_Platillos = new Rangos_de_Pediatria_para_Platillos();

            string varResult = "-1";
            try
            {
                varResult = Convert.ToString(this.service.Insert(varRangos_de_Pediatria_para_Platillos));
                // The key is logged together with the serialized empty entity.
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(varResult), BitacoraHelper.TypeSql.INSERT, "sp_Rangos_de_Pediatria_para_PlatillosGenerateID", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), true, null);
                this.serviceBitacora.Insert(_spartan_bitacora);
            }
            catch (ServiceException e)
            {
                Spartan_Bitacora_SQL _spartan_bitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Rangos_de_Pediatria_para_PlatillosGenerateID", new JavaScriptSerializer().Serialize(varRangos_de_Pediatria_para_Platillos), false, e.Message);
                this.serviceBitacora.Insert(_spartan_bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varResult, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string json;
            // Targets this controller's own GetAll route, so the list comes from the authorized
            // action above, reached by HTTP rather than by a direct service call.
            string u = ApiControllerUrl + "/GetAll";

            var client = new WebClient();
            // The headers TokenManager builds from the given credentials replace the client's
            // whole header collection.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status from the inner call, such
            // as a 401, and it is not caught here.
            json = client.DownloadString(baseApi + u);

            var serializer = new JavaScriptSerializer();
            // The JSON is turned back into entities and then serialized again for the reply, so
            // the caller gets the same shape as GetAll returns.
            List<Rangos_de_Pediatria_para_Platillos> res = serializer.Deserialize<List<Rangos_de_Pediatria_para_Platillos>>(json);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string json;
            string u = string.Concat(ApiControllerUrl, "/Get?id=", id.ToString()) ;

            var client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            json = client.DownloadString(baseApi + u);

            var serializer = new JavaScriptSerializer();
            Rangos_de_Pediatria_para_Platillos res = serializer.Deserialize<Rangos_de_Pediatria_para_Platillos>(json);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string json;

            var client = new WebClient();
            // UTF-8 is set so the response text is decoded correctly; the other Tunnel actions
            // keep the client's default encoding.
            client.Encoding = Encoding.UTF8;
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Where and Order are escaped and added only when they are non-empty, so a blank
            // filter leaves the query string out and the inner action falls back to its default of
            // an empty string.
            string uri = string.Concat(baseApi, ApiControllerUrl, "/ListaSelAll?startRowIndex=", startRowIndex.ToString(), "&maximumRows=", maximumRows.ToString(), (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)), (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            json = client.DownloadString(uri);

            // The inner JSON is relayed as text/plain without being parsed, so the caller must
            // parse the paging model itself.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Rangos_de_Pediatria_para_Platillos emp, string user, string password)
        {
            string u = ApiControllerUrl + "/Post";

            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers have been assigned, because that assignment
            // replaces the whole collection and would drop a header set earlier.
            client.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);

            Uri address = new Uri(string.Concat(baseApi, u));

            // The reply is the raw body of the inner Post, which is the new key serialized as
            // JSON. Wrapping it again makes the response a JSON string that holds that serialized
            // key.
            var response = client.UploadString(address, "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Rangos_de_Pediatria_para_Platillos emp, string user, string password)
        {
            // The key comes from the body's Folio, so the inner Put's check that id equals Folio
            // always passes; only model validation can reject the record there.
            string u = ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString();

            var client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);

            Uri address = new Uri(string.Concat(baseApi, u));

            var response = client.UploadString(address, "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string u = string.Concat(ApiControllerUrl, "/Delete?id=", id.ToString());

            var client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            Uri address = new Uri(string.Concat(baseApi, u));

            // DELETE is sent with an empty body because the key travels in the query string.
            var response = client.UploadString(address, "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }
    }
}
