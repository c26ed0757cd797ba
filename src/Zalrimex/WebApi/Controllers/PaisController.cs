/*
 * Serves create, read, update, delete and list operations on Pais records by delegating to an
 * injected IPaisService and returning JSON through the configured JsonFormatter. Post, both Put
 * actions, Delete and PaisGenerateID follow one pattern: call the service, then build a bitácora
 * entry with BitacoraHelper.GetBitacora and store it through serviceBitacora. They log on success,
 * on ServiceException and, where ModelState is checked, on invalid input, before the response is
 * built. The Tunnel actions never call the service. They relay each request over HTTP to this
 * controller's own route under the DBBaseURL setting, using authentication headers built from the
 * user and password they receive.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using Zalrimex.Core.Classes.Pais;
    using Services.Pais;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

    using System.Net.Http.Formatting;
    using System.Web.Script.Serialization;

    using Zalrimex.WebApi;



    /// <summary>
    /// Every non-tunnel action carries [Authorize]. The Tunnel actions carry no attribute; they
    /// authenticate only when calling the remote API with headers built from their user and
    /// password parameters.
    /// </summary>
    public class PaisController : BaseApiController
    {
        // Services
        private IPaisService service;

        // Services
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

        // Variables Globales
        public string baseApi;

        /// <summary>
        /// Passed as the object identifier to every bitácora entry this controller writes.
        /// </summary>
        private static int object_id = 44285;

        /// <summary>
        /// Static, so all instances share it. Each constructor call sets it to api/Pais again, and
        /// the tunnel actions read it to build remote URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public PaisController(IPaisService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so ToString throws here and the
            // controller cannot be constructed without DBBaseURL.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Pais";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns, including null, is sent with status 200; no not-found
            // status is produced here.
            Pais result = this.service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = this.service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page starting at startRowIndex with up to maximumRows rows.
            PaisPagingModel result = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a separate count query over the same where filter, ignoring
            // order, so clients can size the pager; for example RowCount 45 with maximumRows 10
            // gives 5 pages.
            result.RowCount = this.service.ListaSelAllCount(where);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = this.service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // This GetAll overload forwards the where and order filters to the service unchanged,
            // alongside the same false flag as the parameterless version.
            var result = this.service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Pais varPais)
        {
            string strId;

            if (ModelState.IsValid)
            {
                // strId stays "-1" until Insert returns, so a failed insert never reports an id.
                strId = "-1";
                try
                {
                    // The new key returned by Insert is sent back as a string and also converted
                    // to int as the record id in the bitácora entry.
                    strId = Convert.ToString(this.service.Insert(varPais));

                    //Para bitácora
                    Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                    (
                        this.Request,
                        object_id,
                        Convert.ToInt32(strId),
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsPais",
                        new JavaScriptSerializer().Serialize(varPais)
                    );


                    // This entry is written only after Insert succeeds. The catch block logs
                    // record id 0 instead, because no row id exists there.
                    this.serviceBitacora.Insert(objBitacora);
                    //Termina Para bitácora


                    return this.Request.CreateResponse(HttpStatusCode.OK, strId, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Para bitácora
                    Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                    (
                        this.Request,
                        object_id,
                        0,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                        "sp_InsPais",
                        new JavaScriptSerializer().Serialize(varPais),
                        false,
                        ex.Message
                    );


                    // Failure entries pass two extra arguments, false and the exception message,
                    // which the success path omits.
                    this.serviceBitacora.Insert(objBitacora);
                    //Termina Para bitácora

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }

            // Flattens every ModelState error into one list. When ErrorMessage is empty, as with
            // errors raised during body deserialization, the exception message is used instead.
            List<string> errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

            //Para bitácora
            Spartan_Bitacora_SQL objBitacora1 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
            (
                this.Request,
                object_id,
                0,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                "sp_InsPais",
                new JavaScriptSerializer().Serialize(varPais),
                false,
                string.Join(",", errors.ToArray())
            );


            // Invalid input is logged too, with the errors joined by commas (["a","b"] becomes
            // "a,b"), before the 400 response returns the list itself.
            this.serviceBitacora.Insert(objBitacora1);
            //Termina Para bitácora


            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Pais varPais)
        {
            string strId;

            // The request is rejected when the route id differs from varPais.Clave, so an update
            // cannot touch a record other than the one the URL names.
            if (ModelState.IsValid && id == varPais.Clave)
            {
                strId = "-1";
                try
                {
                    // Update's return value is echoed back as the response body. The bitácora
                    // record id is the route id, which equals Clave at this point.
                    strId = Convert.ToString(this.service.Update(varPais));

                    //Para bitácora
                    Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                    (
                        this.Request,
                        object_id,
                        id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdPais",
                        new JavaScriptSerializer().Serialize(varPais)
                    );


                    this.serviceBitacora.Insert(objBitacora);
                    //Termina Para bitácora

                    return this.Request.CreateResponse(HttpStatusCode.OK, strId, Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Para bitácora
                    Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                    (
                        this.Request,
                        object_id,
                        id,
                        oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdPais",
                        new JavaScriptSerializer().Serialize(varPais),
                        false,
                        ex.Message
                    );


                    this.serviceBitacora.Insert(objBitacora);
                    //Termina Para bitácora

                    return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }

            // A valid model with a mismatched id also lands here. For example, id 5 with Clave 7
            // yields an empty list, a 400 body of [] and an empty bitácora message.
            List<string> errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

            //Para bitácora
            Spartan_Bitacora_SQL objBitacora1 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
            (
                this.Request,
                object_id,
                id,
                oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                "sp_UpdPais",
                new JavaScriptSerializer().Serialize(varPais),
                false,
                string.Join(",", errors.ToArray())
            );


            this.serviceBitacora.Insert(objBitacora1);
            //Termina Para bitácora

            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strId;
            // Delete has no entity body, so the id itself, serialized as JSON, is logged in its
            // place on both paths.
            strId = "-1";
            try
            {
                // The service's return value, not the id, becomes the response body.
                strId = Convert.ToString(this.service.Delete(id));

                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelPais",
                    new JavaScriptSerializer().Serialize(id)
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora

                return this.Request.CreateResponse(HttpStatusCode.OK, strId, Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    id,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE,
                    "sp_DelPais",
                    new JavaScriptSerializer().Serialize(id),
                    false,
                    ex.Message
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Pais varPais_Datos_Generales)
        {
            string strId = "-1";
            try
            {
                // Unlike Put, there is no route id or ModelState check. The record id for logging
                // comes from the body's Clave, and the entry is labelled sp_UpdPais as in Put.
                strId = Convert.ToString(this.service.Update_Datos_Generales(varPais_Datos_Generales));


                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    varPais_Datos_Generales.Clave,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdPais",
                    new JavaScriptSerializer().Serialize(varPais_Datos_Generales)
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora


                return this.Request.CreateResponse(HttpStatusCode.OK, strId, Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    varPais_Datos_Generales.Clave,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdPais",
                    new JavaScriptSerializer().Serialize(varPais_Datos_Generales),
                    false,
                    ex.Message
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks the record up through the paged list with a filter on Pais.Clave, taking the
            // first row of a one-row page. First throws InvalidOperationException when no row
            // matches.
            Pais objPais = this.service.ListaSelAll(1, 1, "Pais.Clave='" + id.ToString() + "'", "").Paiss.First();

            // Only Clave, Nombre_del_Pais, Abreviatura and Codigo are copied into a fresh object,
            // so every other property in the response keeps its default value.
            Pais pais = new Pais();
            pais.Clave = objPais.Clave;
            pais.Nombre_del_Pais = objPais.Nombre_del_Pais;
            pais.Abreviatura = objPais.Abreviatura;
            pais.Codigo = objPais.Codigo;

            return this.Request.CreateResponse(HttpStatusCode.OK, pais, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage PaisGenerateID()
        {
            string strId;
            // An empty Pais is inserted only to obtain a new key from the service.
            Pais emp = new Pais();;

            strId = "-1";
            try
            {
                // The generated key is returned as the response body and logged under the
                // sp_PaisGenerateID label. On failure the entry uses record id 0, as Post does.
                strId = Convert.ToString(this.service.Insert(emp));


                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    Convert.ToInt32(strId),
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_PaisGenerateID",
                    new JavaScriptSerializer().Serialize(emp)
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora


                return this.Request.CreateResponse(HttpStatusCode.OK, strId, Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Para bitácora
                Spartan_Bitacora_SQL objBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora
                (
                    this.Request,
                    object_id,
                    0,
                    oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT,
                    "sp_PaisGenerateID",
                    new JavaScriptSerializer().Serialize(emp),
                    false,
                    ex.Message
                );


                this.serviceBitacora.Insert(objBitacora);
                //Termina Para bitácora

                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }                        
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // TokenManager builds the header collection for the given credentials, and the
            // WebClient sends those headers with the download.
            WebClient webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };

            // The remote address is baseApi, then api/Pais, then /GetAll, joined with no separator
            // added between baseApi and the route.
            var result = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is parsed into Pais objects and serialized again through this
            // controller's formatter, so fields Pais does not declare are dropped.
            List<Pais> dataList = new JavaScriptSerializer().Deserialize<List<Pais>>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, dataList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };

            // The id is appended as the remote Get action's query parameter, and the single result
            // is re-serialized the same way GetAllTunnel does.
            var result = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);

            Pais data = new JavaScriptSerializer().Deserialize<Pais>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Setting UTF8 makes DownloadString decode the reply as UTF-8. This matters because
            // this tunnel passes the text through unparsed.
            WebClient webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            };

            // Where and Order are added only when non-empty, and Uri.EscapeDataString keeps
            // spaces, quotes and ampersands in a filter from breaking the query string; for
            // example "Nombre desc" becomes Nombre%20desc.
            var result = webClient.DownloadString
                (
                this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                        (string.IsNullOrEmpty(Where)    ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                        (string.IsNullOrEmpty(Order)    ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );

            // The remote paging JSON is returned verbatim as text/plain, without being
            // deserialized or re-serialized by this controller.
            var msg = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
            return msg;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Pais emp, string user, string password)
        {
            WebClient webClient = new WebClient();

            // Headers is replaced wholesale by the token header collection, so Content-Type has to
            // be set after this assignment or it would be discarded.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            string parametros = new JavaScriptSerializer().Serialize(emp);

            // result holds the remote response body as raw text and is returned as a string value
            // without being parsed.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", parametros);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Pais emp, string user, string password)
        {
            WebClient webClient = new WebClient();

            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            string parametros = new JavaScriptSerializer().Serialize(emp);

            // The Id query parameter is taken from emp.Clave, which satisfies the remote Put check
            // that the route id matches Clave.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", parametros);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();

            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            // WebClient has no dedicated delete call, so UploadString issues the DELETE with an
            // empty body. The remote reply text is returned as a string value, as in PostTunnel.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", string.Empty);

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
    }
}
