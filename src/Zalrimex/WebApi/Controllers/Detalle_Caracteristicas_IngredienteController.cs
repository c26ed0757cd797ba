/*
 * Serves create, read, update, delete and paging endpoints for Detalle_Caracteristicas_Ingrediente
 * records through ASP.NET Web API, handing each read and write to the injected service. Each write
 * endpoint calls the service, then builds a log entry with BitacoraHelper from object_id, the
 * record key, the operation type, a stored procedure name and the JSON-serialized payload, and
 * stores it through the log service. It returns the service result as text, or a 500 carrying the
 * exception message when a ServiceException is caught. The Tunnel endpoints take a user and
 * password, get auth headers from TokenManager and resend the call over HTTP to this controller's
 * own route under the DBBaseURL setting, then pass back the reply.
 */
using Zalrimex.Core.Classes.Detalle_Caracteristicas_Ingrediente;
using System;
using Zalrimex.Services.Detalle_Caracteristicas_Ingrediente;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every action except the Tunnel ones carries [Authorize]; the Tunnel ones authenticate only
    /// on the outgoing call, using the credentials they are given.
    /// </summary>
    public class Detalle_Caracteristicas_IngredienteController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes, so entries
        /// from all of its endpoints share it.
        /// </summary>
        private static int object_id = 44550;
        IDetalle_Caracteristicas_IngredienteService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root address read from the DBBaseURL app setting; each Tunnel call builds its target as
        /// baseApi + ApiControllerUrl + action name, so this value must end where the route segment
        /// can be appended directly.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by every instance and rewritten with the same constant each time
        /// a controller is constructed.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Caracteristicas_IngredienteController(IDetalle_Caracteristicas_IngredienteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString throws here and the
            // controller cannot be built without DBBaseURL.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Caracteristicas_Ingrediente";
        }

        # region Http Methods

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The entity from GetByKey is serialized as-is, with no status check on what comes
            // back.
            Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_Ingrediente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Caracteristicas_Ingrediente> varDetalle_Caracteristicas_IngredienteList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_IngredienteList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page filtered by where and sorted by order; the total is
            // then filled in by a second query below.
            Detalle_Caracteristicas_IngredientePagingModel varDetalle_Caracteristicas_IngredientePagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses only the filter, since ordering does not change how many rows match;
            // clients use RowCount with maximumRows to size their pager.
            varDetalle_Caracteristicas_IngredientePagingModel.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_IngredientePagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Caracteristicas_Ingrediente> varDetalle_Caracteristicas_IngredienteList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_IngredienteList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Detalle_Caracteristicas_Ingrediente> varDetalle_Caracteristicas_IngredienteList = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_IngredienteList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente)
        {
            // Validation runs before any service call, so an invalid body never reaches Insert and
            // produces only a failure log entry and a 400.
            if (ModelState.IsValid)
            {
                // Holds the service result as text; it is replaced on success, and the catch
                // returns early, so the 200 below always carries the Insert result.
                string _return = "-1";
                try
                {
                    // The new key comes back from Insert and is parsed again with Convert.ToInt32
                    // for the log entry. Because the log insert sits inside the try, a
                    // ServiceException it throws is handled by the catch below even though the
                    // record was already stored.
                    _return = Convert.ToString(service.Insert(varDetalle_Caracteristicas_Ingrediente));
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        this.Request,
                        Detalle_Caracteristicas_IngredienteController.object_id,
                        Convert.ToInt32(_return),
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Caracteristicas_Ingrediente",
                       new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), true); serviceBitacora.Insert(b);
                }
                catch (ServiceException ex)
                {
                    // No key was produced, so the log entry uses 0 as the record key; the payload
                    // is still serialized so the attempted values are kept.
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                       this.Request,
                       Detalle_Caracteristicas_IngredienteController.object_id,
                       0,
                       oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                       "sp_InsDetalle_Caracteristicas_Ingrediente",
                      new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), true); serviceBitacora.Insert(b);
                    // The client sees only the exception message in the 500 body.
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, _return, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list, using the exception message when
                // ErrorMessage is empty, as happens when a body value cannot be bound. For
                // example, two bad fields give two strings, joined with commas in the log entry
                // and returned as an array in the 400.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                         this.Request,
                         Detalle_Caracteristicas_IngredienteController.object_id,
                         0,
                         oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                         "sp_InsDetalle_Caracteristicas_Ingrediente",
                        new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), false, string.Join(",", errors.ToArray()));
                // The log entry is written before the 400 is returned, so rejected requests are
                // recorded too.
                serviceBitacora.Insert(b);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente)
        {
            // The route id must equal the body's Folio. A valid body with a different Folio, such
            // as id 5 with Folio 7, falls to the 400 branch with an empty error list.
            if (ModelState.IsValid && id == varDetalle_Caracteristicas_Ingrediente.Folio)
            {
                string _return = "-1";
                try
                {
                    // Update's result, converted to text, becomes the 200 body.
                    _return = Convert.ToString(service.Update(varDetalle_Caracteristicas_Ingrediente));
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    this.Request,
                    Detalle_Caracteristicas_IngredienteController.object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Caracteristicas_Ingrediente",
                   new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), true);
                    serviceBitacora.Insert(b);
                }
                catch (ServiceException ex)
                {
                    // Unlike the success entry, this one is flagged false and carries ex.Message
                    // as its error text.
                    var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                        this.Request,
                        Detalle_Caracteristicas_IngredienteController.object_id,
                        id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Caracteristicas_Ingrediente",
                       new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), false, ex.Message);
                    serviceBitacora.Insert(b);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, _return, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same flattening as in Post; when only the id check failed, this list is empty
                // and the joined log text is empty.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                      this.Request,
                      Detalle_Caracteristicas_IngredienteController.object_id,
                      id,
                      oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                      "sp_UpdDetalle_Caracteristicas_Ingrediente",
                     new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(b);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete takes no body, so there is no model validation; the id alone decides which
            // record is removed.
            string _return = "-1";
            try
            {
                // On success the log payload is the serialized id, since no entity is available.
                _return = Convert.ToString(service.Delete(id));
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                this.Request,
                Detalle_Caracteristicas_IngredienteController.object_id,
                id,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                "sp_DelDetalle_Caracteristicas_Ingrediente",
               new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(b);
            }
            catch (ServiceException ex)
            {
                // Logged with the real id even on failure, because the key was known before the
                // call.
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    this.Request,
                    Detalle_Caracteristicas_IngredienteController.object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_Caracteristicas_Ingrediente",
                   new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(b);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _return, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente_Datos_Generales)
        {
            // No ModelState check and no route id here; the key for the log comes from the body's
            // Folio.
            string _return = "-1";
            try
            {
                // A separate service update is used here, so a caller can send only the
                // general-data fields.
                _return = Convert.ToString(service.Update_Datos_Generales(varDetalle_Caracteristicas_Ingrediente_Datos_Generales));
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                  this.Request,
                  Detalle_Caracteristicas_IngredienteController.object_id,
                  varDetalle_Caracteristicas_Ingrediente_Datos_Generales.Folio,
                  oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                  "sp_UpdDetalle_Caracteristicas_Ingrediente",
                 new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente_Datos_Generales), true);
                serviceBitacora.Insert(b);
            }
            catch (ServiceException ex)
            {
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                   this.Request,
                   Detalle_Caracteristicas_IngredienteController.object_id,
                   varDetalle_Caracteristicas_Ingrediente_Datos_Generales.Folio,
                   oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdDetalle_Caracteristicas_Ingrediente",
                  new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(b);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, _return, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Reads one row with a filter on Folio built from the integer id, asking for a page of
            // size one. First throws InvalidOperationException when no row matches, so an unknown
            // id ends in an error instead of an empty 200.
            Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente = service.ListaSelAll(1, 1, "Detalle_Caracteristicas_Ingrediente.Folio='" + id.ToString() + "'", "").Detalle_Caracteristicas_Ingredientes.First();
            // A fresh object is filled so the reply carries only Folio, Caracteristica_combo and
            // Descripcion_texto; every other property keeps its default value.
            Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente_Datos_Generales = new Detalle_Caracteristicas_Ingrediente();

            varDetalle_Caracteristicas_Ingrediente_Datos_Generales.Folio = varDetalle_Caracteristicas_Ingrediente.Folio;
            varDetalle_Caracteristicas_Ingrediente_Datos_Generales.Caracteristica_combo = varDetalle_Caracteristicas_Ingrediente.Caracteristica_combo;
            varDetalle_Caracteristicas_Ingrediente_Datos_Generales.Descripcion_texto = varDetalle_Caracteristicas_Ingrediente.Descripcion_texto;

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_Ingrediente_Datos_Generales, Configuration.Formatters.JsonFormatter);

        }

        #region Insert Generate ID

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Detalle_Caracteristicas_IngredienteGenerateID()
        {
            // Inserts a default-valued entity so the store assigns a key; the caller gets that key
            // back and can fill the record later through the update endpoints.
            var varDetalle_Caracteristicas_Ingrediente = new Detalle_Caracteristicas_Ingrediente();

            string _return = "-1";
            try
            {
                _return = Convert.ToString(service.Insert(varDetalle_Caracteristicas_Ingrediente));
                // Logged under a GenerateID procedure name although the same service Insert as
                // Post is called.
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    this.Request,
                    Detalle_Caracteristicas_IngredienteController.object_id,
                    Convert.ToInt32(_return),
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_Caracteristicas_IngredienteGenerateID",
                   new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), true); serviceBitacora.Insert(b);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed insert is logged with key 0.
                var b = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(
                    this.Request,
                    Detalle_Caracteristicas_IngredienteController.object_id,
                    0,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_Caracteristicas_IngredienteGenerateID",
                   new JavaScriptSerializer().Serialize(varDetalle_Caracteristicas_Ingrediente), true); serviceBitacora.Insert(b);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _return, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunnel

        #region Get methods

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient per call; authentication comes only from the headers set below,
            // built from the user and password in the query.
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it, so remote failures surface as errors from this action.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The JSON from the remote GetAll is turned back into entities and then serialized
            // again by the JSON formatter, so the caller receives a normal JSON array.
            List<Detalle_Caracteristicas_Ingrediente> varDetalle_Caracteristicas_Ingrediente = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Detalle_Caracteristicas_Ingrediente.Detalle_Caracteristicas_Ingrediente>>(response);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_Ingrediente, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended unescaped, which is enough because it is an int.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            Detalle_Caracteristicas_Ingrediente varDetalle_Caracteristicas_Ingrediente = new JavaScriptSerializer().Deserialize<Detalle_Caracteristicas_Ingrediente>(response);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Caracteristicas_Ingrediente, Configuration.Formatters.JsonFormatter);

        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The reply is decoded as UTF-8 so text outside ASCII in the paged data is read
            // correctly.
            client.Encoding = Encoding.UTF8;
            // Where and Order are added only when not empty, and each is escaped; for example
            // Where "Folio=5" is sent as "Folio%3D5" so it arrives as one query value.
            string response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The remote body is passed on as raw text instead of being deserialized, so the
            // paging model, RowCount included, reaches the caller unchanged.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(response, Encoding.UTF8, "text/plain")
            };
        }

        #endregion

        #region Post Methods

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Caracteristicas_Ingrediente emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Marks the body as JSON so the remote Post can bind it to the entity.
            client.Headers["Content-Type"] = "application/json";

            var jsonString = new JavaScriptSerializer().Serialize(emp);

            // UploadString returns the remote body as a string; wrapping it with the JSON
            // formatter sends it back as a quoted JSON string, not as a bare number.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Put Methods

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Caracteristicas_Ingrediente emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            var jsonString = new JavaScriptSerializer().Serialize(emp);

            // The Id in the query is taken from emp.Folio, which keeps the remote Put's
            // id-equals-Folio check satisfied.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Delete Methods

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString is used with an empty body to issue a DELETE, and its text reply, the
            // Delete result or an error page, is returned as a JSON string.
            var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #endregion

        #endregion
    }

}
