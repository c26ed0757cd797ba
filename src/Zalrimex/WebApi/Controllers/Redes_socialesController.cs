/*
 * Exposes the Redes_sociales records over Web API. Authorized actions read through
 * IRedes_socialesService and return the service result as JSON with status 200. Write actions call
 * the service and then write a Spartan_Bitacora_SQL entry through the second service that records
 * the outcome. They answer with the service result as a string, with 500 and the ServiceException
 * message, or with 400 and the model-state errors. The "Tunnel" actions take a user and password,
 * get request headers from TokenManager, forward the call over HTTP to this controller's own route
 * under the base address from the DBBaseURL setting, and relay the reply.
 */
using Autofac.Integration.WebApi;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Redes_sociales;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web;
using System.Web.Http.Description;
using Zalrimex.Services.Redes_sociales;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Http;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using System.Text;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class Redes_socialesController : BaseApiController
    {
        #region Prerequisitos

        private IRedes_socialesService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Base address for the tunnel actions, read from the DBBaseURL app setting. It is joined
        /// to ApiControllerUrl by plain concatenation with no separator added, so it must already
        /// end where "api/Redes_sociales" can follow directly.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so every instance shares it; each constructor assigns the same relative route,
        /// which the tunnel actions append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Fixed object identifier passed to every log entry this controller writes.
        /// </summary>
        private static int object_id = 44451;

        #endregion

        #region Constructor

        public Redes_socialesController(IRedes_socialesService service,
            ISpartan_Bitacora_SQLService bitacoraService)

        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL setting is absent, the indexer yields null and ToString throws, so
            // the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Redes_sociales";
        }

        #endregion

        #region public functions

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The flag is passed to the service unchanged. Whatever the service returns is
            // serialized with status 200, because no not-found branch exists here.
            Redes_sociales varRedes_sociales = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varRedes_sociales, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Redes_sociales> listRedes_sociales = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, listRedes_sociales, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, string where = "", string order = "")
        {
            // The page is fetched first and its RowCount is then overwritten by a separate count
            // that receives only the where filter, not the paging or order. With 25 matching rows
            // and maximumRows 10, the body holds at most 10 rows but RowCount comes from the count
            // call.
            Redes_socialesPagingModel Redes_socialesPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Redes_socialesPagingModel.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Redes_socialesPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Redes_sociales> listRedes_sociales = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, listRedes_sociales, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // The where and order strings go to the service untouched. The empty-string defaults
            // apply only to ListaSelAll, not to this overload.
            IList<Redes_sociales> listRedes_sociales = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, listRedes_sociales, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Redes_sociales varRedes_sociales)
        {
            // Each outcome writes exactly one log entry: success, ServiceException, or invalid
            // model.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The insert result is turned into text for the response. It is then parsed
                    // back to an int as the record key of the log entry, so it must be numeric
                    // text. A FormatException from that parse is not caught by the
                    // ServiceException handler below.
                    result = Convert.ToString(service.Insert(varRedes_sociales));
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request
                        , object_id
                        , Convert.ToInt32(result)
                        , BitacoraHelper.TypeSql.INSERT
                        , "sp_InsRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales)
                        , true
                        , null);
                    // This log write is inside the try. A ServiceException thrown while logging
                    // therefore reaches the catch below, which writes a failure entry and returns
                    // 500 even though the insert already ran.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException sex)
                {
                    // A failed insert has no key, so 0 is logged, together with the false flag and
                    // the exception message.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request
                    , object_id
                    , 0
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_InsRedes_sociales"
                    , new JavaScriptSerializer().Serialize(varRedes_sociales)
                    , false
                    , sex.Message);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    // No formatter is named here, so the message text goes through normal content
                    // negotiation.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Builds one string per model-state error, using the error's exception message
                // when ErrorMessage is empty, as with a value that could not be bound. Two failing
                // fields give two strings, which are joined with "," for the log entry.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message ).ToList()).ToList();
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request
                    , object_id
                    , 0
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_InsRedes_sociales"
                    , new JavaScriptSerializer().Serialize(varRedes_sociales)
                    , false
                    , String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Redes_sociales varRedes_sociales)
        {
            // The route id must equal the body's Clave. For example, id 5 with Clave 7 falls to
            // the else branch with a valid model state, so the errors list is empty: the client
            // gets 400 with [] and the log entry carries an empty message.
            if (ModelState.IsValid && id == varRedes_sociales.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varRedes_sociales));

                    // The route id is logged as the key; on this branch it equals Clave.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , id
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales)
                        , true
                        , null);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException sex)
                {
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL =
                        BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , id
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales)
                        , false
                        , sex.Message);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                // The route id is logged even when it differs from the body's Clave.
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , id
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales)
                        , false
                        , String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Only the key reaches the service.
                result = Convert.ToString(service.Delete(id));

                // The logged payload is just the serialized id, so id 5 is logged as "5".
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id
                    , id
                    , BitacoraHelper.TypeSql.DELETE
                    , "sp_DelRedes_sociales"
                    , new JavaScriptSerializer().Serialize(id)
                    , true
                    , null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException sex)
            {
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL =
                    BitacoraHelper.GetBitacora(
                    this.Request,
                    object_id
                    , id
                    , BitacoraHelper.TypeSql.DELETE
                    , "sp_DelRedes_sociales"
                    , new JavaScriptSerializer().Serialize(id)
                    , false
                    , sex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Redes_sociales varRedes_sociales_Datos_Generales)
        {
            // No model-state check or route id here: the key comes only from the body's Clave.
            string result = "-1";
            try
            {
                // The entry is logged under the same procedure name as the full Put, so log
                // entries do not tell the two updates apart.
                result = Convert.ToString(service.Update_Datos_Generales(varRedes_sociales_Datos_Generales));
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , varRedes_sociales_Datos_Generales.Clave
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales_Datos_Generales)
                        , true
                        , null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException sex)
            {
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , varRedes_sociales_Datos_Generales.Clave
                        , BitacoraHelper.TypeSql.UPDATE
                        , "sp_UpdRedes_sociales"
                        , new JavaScriptSerializer().Serialize(varRedes_sociales_Datos_Generales)
                        , false
                        , sex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query with start 1, at most 1 row, and a filter on Clave. If no row
            // matches, First throws InvalidOperationException, so an unknown id ends in an error
            // instead of an empty 200.
            Redes_sociales varRedes_sociales = service.ListaSelAll(1, 1, "Redes_sociales.Clave='" + id + "'", "").Redes_socialess.First();
            // Copies only Clave, Descripcion and Direccion_URL into a fresh object, so every other
            // property in the response keeps its default value.
            Redes_sociales items = new Redes_sociales();
            items.Clave = varRedes_sociales.Clave;
            items.Descripcion = varRedes_sociales.Descripcion;
            items.Direccion_URL = varRedes_sociales.Direccion_URL;
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Redes_socialesGenerateID()
        {
            // Inserts a model with all default values, and the key the service returns is sent
            // back to the caller as text.
            Redes_sociales model = new Redes_sociales();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(model));
                // As in Post, the result is parsed to an int for the log key, and the entry is
                // tagged with its own procedure name.
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        this.Request,
                        object_id
                        , Convert.ToInt32(result)
                        , BitacoraHelper.TypeSql.INSERT
                        , "sp_Redes_socialesGenerateID"
                        , new JavaScriptSerializer().Serialize(model)
                        , true
                        , null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException sex)
            {
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    this.Request
                    , object_id
                    , 0
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_Redes_socialesGenerateID"
                    , new JavaScriptSerializer().Serialize(model)
                    , false
                    , sex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunnel

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Calls this controller's GetAll over HTTP using headers built from the supplied
            // credentials. The JSON text is deserialized into a list and then serialized again for
            // the reply.
            var result = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) ,
            }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var obj = new JavaScriptSerializer().Deserialize<List<Redes_sociales>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id is appended to the query string as is; the reply is deserialized into a
            // single record.
            var result = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password),
            }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var obj = new JavaScriptSerializer().Deserialize<Redes_sociales>(result);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set so non-ASCII text in the remote reply decodes correctly. Where and
            // Order are added only when non-empty, which leaves the remote defaults of "" in
            // place, and their values are escaped. For example, Where "Clave=3" is sent as
            // "&Where=Clave%3D3".
            var result= new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password),
            Encoding = System.Text.Encoding.UTF8,
            }.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex="
            +startRowIndex+"&maximumRows="+maximumRows
            +(string.IsNullOrEmpty(Where)?"":"&Where="+Uri.EscapeDataString(Where))
            +(string.IsNullOrEmpty(Order)?"":"&Order="+Uri.EscapeDataString(Order)));
            // The remote JSON is relayed as raw text/plain without deserializing, so the page and
            // RowCount reach the caller exactly as the remote produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, Encoding.UTF8, "text/plain") };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Redes_sociales emp, string user, string password)
        {
            // Headers is replaced as a whole on the next line, so the content type has to be set
            // after that assignment or it would be lost.
            var webClientHelper = new WebClient();
            webClientHelper.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClientHelper.Headers[HttpRequestHeader.ContentType] = "application/json";
            var Serializer = new JavaScriptSerializer();
            var text = Serializer.Serialize(emp);
            // The record is sent as the JSON body of a POST to this controller's Post action.
            var result =
                webClientHelper.UploadString(
                    new Uri(baseApi + ApiControllerUrl +"/Post"), "POST", text);
            // The remote reply is already JSON text, and it is serialized again as a string. A
            // remote body of "12" in quotes is therefore returned as "\"12\"".
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Redes_sociales emp, string user, string password)
        {
            var webClientHelper = new WebClient();
            webClientHelper.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClientHelper.Headers[HttpRequestHeader.ContentType] = "application/json";
            var Serializer = new JavaScriptSerializer();
            var text = Serializer.Serialize(emp);
            var result =
                webClientHelper.UploadString(
                    new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", text);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClientHelper = new WebClient();
            webClientHelper.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClientHelper.Headers[HttpRequestHeader.ContentType] = "application/json";
            // UploadString sends the DELETE with an empty body; the id travels only in the query
            // string.
            var result = webClientHelper.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id),"DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
