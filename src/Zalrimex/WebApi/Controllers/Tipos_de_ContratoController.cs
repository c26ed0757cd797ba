/*
 * An ASP.NET Web API controller that serves contract-type records through an injected service and
 * writes an audit entry for each insert, update or delete it performs. Every write action follows
 * one path: call the service, build an entry with BitacoraHelper.GetBitacora from object_id, the
 * affected key, the operation kind, a procedure name and the JSON-serialized input, then store it
 * through the audit service. On a ServiceException the entry is marked failed and carries the
 * message, and the client gets a 500. The tunnel actions skip the service and repeat the request
 * over HTTP against baseApi + ApiControllerUrl, relaying the reply.
 */
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Tipos_de_Contrato;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipos_de_Contrato;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Tipos_de_ContratoController : BaseApiController
    {

        /// <summary>
        /// Data access for the records; every read and write action delegates to it.
        /// </summary>
        private ITipos_de_ContratoService service;
        /// <summary>
        /// Stores the audit entries; only the write actions use it.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL, read once per controller instance in the constructor.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// The same value goes into every audit entry built by this controller, tying the entries
        /// to this entity.
        /// </summary>
        private static int object_id = 44414;
        /// <summary>
        /// Static, so it is shared by all instances; each constructor sets it again to the same
        /// value. Tunnels join it directly after baseApi with no separator added, so the configured
        /// base must end with a slash.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

    
        /// <summary>
        /// Both services come in through the constructor, and the base URL is read from
        /// configuration at this point.
        /// </summary>
        public Tipos_de_ContratoController(ITipos_de_ContratoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL app setting must exist: if it is absent, ToString is called on null
            // and the constructor throws before any action runs.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Contrato";

        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Tipos_de_Contrato varTipos_de_Contrato= service.GetByKey(id,false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Contrato, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipos_de_Contrato> Tipos_de_Contratos = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Tipos_de_Contratos, Configuration.Formatters.JsonFormatter);
        }
         /// <summary>
         /// Returns one page of rows plus the total matching count, so a client can work out the
         /// number of pages.
         /// </summary>
         [Authorize]
         [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order texts are passed to the service unchanged.
            Tipos_de_ContratoPagingModel Tipos_de_Contratos = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count takes only the filter, not the paging values. With 45 matches and
            // maximumRows 10, RowCount is 45 while the page holds at most 10 rows.
            Tipos_de_Contratos.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, Tipos_de_Contratos, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipos_de_Contrato> Tipos_de_Contratos = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, Tipos_de_Contratos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of GetAll that forwards a filter and a sort order to the service.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {

            IList<Tipos_de_Contrato> Tipos_de_Contratos = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK,  Tipos_de_Contratos, Configuration.Formatters.JsonFormatter);

        }
        /// <summary>
        /// Inserts a record and returns the service's insert result as a JSON string. Invalid input
        /// is logged as a failed insert and rejected with 400.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Tipos_de_Contrato varTipos_de_Contrato)
        {
            if (ModelState.IsValid)
            {
                // Holds "-1" until the insert returns. It is replaced only on success, so a
                // successful response always carries the service's value.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varTipos_de_Contrato));
                    // The insert result is converted back to int to serve as the logged key. A
                    // non-numeric result would throw FormatException, which the ServiceException
                    // catch below does not handle.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                            this.Request, 
                                                            object_id, 
                                                            Convert.ToInt32(result), 
                                                            BitacoraHelper.TypeSql.INSERT, 
                                                            "sp_InsTipos_de_Contrato", 
                                                            new JavaScriptSerializer().Serialize(varTipos_de_Contrato), 
                                                            true, 
                                                            null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exception)
                {
                    // No key exists after a failed insert, so the failure entry uses 0 as the key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        0, 
                                                        BitacoraHelper.TypeSql.INSERT, 
                                                        "sp_InsTipos_de_Contrato", 
                                                        new JavaScriptSerializer().Serialize(varTipos_de_Contrato), 
                                                        false, 
                                                        exception.Message);
                    serviceBitacora.Insert(bitacora);
                    // The exception message goes back to the client as the body of the 500.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
                }
                
                return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list. Each error uses its
                // ErrorMessage, or the message of its exception when that text is empty, as
                // happens when the JSON body cannot be converted to a field's type.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                // The failure entry joins the messages with commas, while the client receives them
                // as an array.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request,
                                                        object_id,
                                                        0,
                                                        BitacoraHelper.TypeSql.INSERT,
                                                        "sp_InsTipos_de_Contrato",
                                                        new JavaScriptSerializer().Serialize(varTipos_de_Contrato),
                                                        false,
                                                        String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        /// <summary>
        /// Full update. The route id must equal the body's Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipos_de_Contrato varTipos_de_Contrato )
        {
            // A valid model whose Clave differs from id also lands in the else branch. ModelState
            // then holds no errors, so the client gets a 400 with an empty array and the log entry
            // has an empty message.
            if (ModelState.IsValid && (id == varTipos_de_Contrato.Clave))
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varTipos_de_Contrato));
                    // The key logged is the route id, which equals Clave on this path.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        id, 
                                                        BitacoraHelper.TypeSql.UPDATE, 
                                                        "sp_UpdTipos_de_Contrato", 
                                                        new JavaScriptSerializer().Serialize(varTipos_de_Contrato), 
                                                        true, 
                                                        null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException exception)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        id, 
                                                        BitacoraHelper.TypeSql.UPDATE, 
                                                        "sp_UpdTipos_de_Contrato", 
                                                        new JavaScriptSerializer().Serialize(varTipos_de_Contrato), 
                                                        false, 
                                                        exception.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
                }

                return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        id, 
                                                        BitacoraHelper.TypeSql.UPDATE, 
                                                        "sp_UpdTipos_de_Contrato",
                                                        new JavaScriptSerializer().Serialize(varTipos_de_Contrato),
                                                        false, 
                                                        String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);

            }
        }

        /// <summary>
        /// Deletes by key without any model validation. Its audit entry stores the id serialized as
        /// JSON, so id 7 is logged as 7.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                    this.Request, 
                                                    object_id, 
                                                    id, 
                                                    BitacoraHelper.TypeSql.DELETE, 
                                                    "sp_DelTipos_de_Contrato", 
                                                    new JavaScriptSerializer().Serialize(id), 
                                                    true, 
                                                    null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exception)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                    this.Request, 
                                                    object_id, 
                                                    id, 
                                                    BitacoraHelper.TypeSql.DELETE, 
                                                    "sp_DelTipos_de_Contrato", 
                                                    new JavaScriptSerializer().Serialize(id), 
                                                    false, 
                                                    exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Partial update through Update_Datos_Generales. It checks neither ModelState nor any
        /// route id. The key comes from the body's Clave, and the entries reuse the full update's
        /// procedure name.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipos_de_Contrato varTipos_de_Contrato_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Contrato_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                    this.Request, 
                                                    object_id, 
                                                    varTipos_de_Contrato_Datos_Generales.Clave, 
                                                    BitacoraHelper.TypeSql.UPDATE, 
                                                    "sp_UpdTipos_de_Contrato", 
                                                    new JavaScriptSerializer().Serialize(varTipos_de_Contrato_Datos_Generales), 
                                                    true, 
                                                    null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exception)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                    this.Request, 
                                                    object_id, 
                                                    varTipos_de_Contrato_Datos_Generales.Clave, 
                                                    BitacoraHelper.TypeSql.UPDATE, 
                                                    "sp_UpdTipos_de_Contrato", 
                                                    new JavaScriptSerializer().Serialize(varTipos_de_Contrato_Datos_Generales), 
                                                    false, 
                                                    exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Fetches a single row by filtering on Clave through ListaSelAll with a page of one. If no
        /// row matches, First throws InvalidOperationException, which is not caught.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //Requerimiento en el que el modelo es demasiado grande

            Tipos_de_Contrato varTipos_de_Contrato = service.ListaSelAll(1, 1, "Tipos_de_Contrato.Clave='" + id.ToString() + "'", "").Tipos_de_Contratos.First();
            //Solo colocamos los atributos que queremos regresar al cliente
            Tipos_de_Contrato varTipos_de_ContratoDto = new Tipos_de_Contrato();
            // A fresh object receives only Clave and Descripcion. Every other field of the
            // response keeps its default value.
            varTipos_de_ContratoDto.Clave = varTipos_de_Contrato.Clave;
            varTipos_de_ContratoDto.Descripcion = varTipos_de_Contrato.Descripcion;

            return this.Request.CreateResponse(HttpStatusCode.OK, varTipos_de_ContratoDto, Configuration.Formatters.JsonFormatter);
        }
     
        /// <summary>
        /// Inserts a new record with every field at its default and returns the key that the insert
        /// produces, logged under its own procedure name.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_ContratoGenerateID()
        {
            Tipos_de_Contrato varArtista = new Tipos_de_Contrato();
            string result = "-1";
            try
            {
                // If the insert fails, result stays "-1" only inside this method, because the
                // catch returns a 500 instead.
                result = Convert.ToString(service.Insert(varArtista));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        Convert.ToInt32(result), 
                                                        BitacoraHelper.TypeSql.INSERT, 
                                                        "sp_Tipos_de_ContratoGenerateID", 
                                                        new JavaScriptSerializer().Serialize(varArtista), 
                                                        true, 
                                                        null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException exception)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(
                                                        this.Request, 
                                                        object_id, 
                                                        0, 
                                                        BitacoraHelper.TypeSql.INSERT, 
                                                        "sp_Tipos_de_ContratoGenerateID", 
                                                        new JavaScriptSerializer().Serialize(varArtista), 
                                                        false,
                                                        exception.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, exception.Message);
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// The tunnel actions carry no [Authorize]. They authenticate the downstream call with the
        /// header TokenManager builds from the supplied user and password. WebClient errors are not
        /// caught, so a failed downstream call surfaces as an unhandled exception.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Calls the GetAll action under the configured base.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downstream JSON is deserialized into records and then serialized again for the
            // response.
            List<Tipos_de_Contrato> list = new JavaScriptSerializer().Deserialize<List<Tipos_de_Contrato>>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The downstream Get binds id from the query string, so the key is appended as ?id=.
            string result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Tipos_de_Contrato tipos_de_contrato = new JavaScriptSerializer().Deserialize<Tipos_de_Contrato>(result);

            return this.Request.CreateResponse(HttpStatusCode.OK, tipos_de_contrato, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards a paged query and relays the downstream body without change.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding keeps non-ASCII text in the downstream JSON intact.
            client.Encoding = Encoding.UTF8;

            // Where and Order are appended only when non-empty, and each is escaped. An Order of
            // "Clave desc" becomes "&Order=Clave%20desc", and an empty Where adds nothing.
            string result = client.DownloadString(
                String.Format(
                    "{0}{1}{2}?startRowIndex={3}&maximumRows={4}{5}{6}",
                    baseApi,
                    ApiControllerUrl,
                    "/ListaSelAll",
                    startRowIndex.ToString(),
                    maximumRows.ToString(),
                    String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where),
                    String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                    );

            // The body goes back as raw text/plain rather than being serialized again, so the
            // downstream JSON, RowCount included, reaches the client exactly as received.
            HttpResponseMessage varReturn = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };

            return varReturn;
        }

        /// <summary>
        /// Posts the record as JSON to the downstream Post action.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipos_de_Contrato emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            string encodedPersona = new JavaScriptSerializer().Serialize(emp);

            string outputstr = client.UploadString(
                new Uri(baseApi + ApiControllerUrl + "/Post"),
                "POST",
                encodedPersona
                );

            // The downstream reply is already JSON, and here it is wrapped again as a JSON string.
            // A downstream "5" with its quotes therefore reaches the client as a string that
            // contains those quotes.
            return this.Request.CreateResponse(HttpStatusCode.OK, outputstr, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipos_de_Contrato emp, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            string encodedPersona = new JavaScriptSerializer().Serialize(emp);

            // Id is taken from the record's own Clave, so the id check in the downstream Put holds
            // for whatever record is sent.
            string outputstr = client.UploadString(
                new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave),
                "PUT",
                encodedPersona
                );

            return this.Request.CreateResponse(HttpStatusCode.OK, outputstr, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // UploadString sends the DELETE with an empty body. The key goes only in the query
            // string.
            string outputstr = client.UploadString(
                new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()),
                "DELETE", ""
                );

            return this.Request.CreateResponse(HttpStatusCode.OK, outputstr, Configuration.Formatters.JsonFormatter);
        }
    }
}
