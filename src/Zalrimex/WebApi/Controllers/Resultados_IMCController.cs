/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Resultados_IMC entities
 * through the injected IResultados_IMCService, plus "Tunnel" endpoints that call this same
 * controller again over HTTP at a configured base URL. The tunnel endpoints send a token header
 * built from a user and password, and they carry no [Authorize] attribute of their own. Each write
 * endpoint calls the service first and then builds an entry with BitacoraHelper.GetBitacora and
 * stores it through serviceBitacora.Insert. Failures write their own entry: a ServiceException, or
 * invalid model state in Post and Put. The constructor reads "DBBaseURL" and sets the static
 * ApiControllerUrl, and the tunnel methods join the two to build every target URL.
 */
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using System.Web.Http.Validation;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Zalrimex.Core.Classes.Resultados_IMC;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Resultados_IMC;
using Newtonsoft.Json.Linq;
using oAuth.WebApi.Providers;

namespace Zalrimex.WebApi.Controllers
{
    public class Resultados_IMCController : BaseApiController
    {
        /// <summary>
        /// Passed as the second argument of every GetBitacora call in this controller, so each
        /// entry it writes carries the same object number.
        /// </summary>
        private static int object_id = 44346;
        private IResultados_IMCService service;
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read once per construction and used only by the tunnel methods as the URL prefix.
        /// Because it is joined directly to "api/Resultados_IMC", the configured value needs a
        /// trailing slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances and reassigned to the same constant each time a
        /// controller is constructed.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Resultados_IMCController(IResultados_IMCService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;

            // The AppSettings indexer yields null for a missing key, and ToString on null throws
            // NullReferenceException, so the controller cannot be built without a DBBaseURL entry.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Resultados_IMC";

        }

        /// <returns>Entidad Resultados_IMC</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {          
            // There is no null check, so whatever GetByKey returns is serialized with status 200.
            Resultados_IMC obj = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

        /// <returns>Lista de Entidades Resultados_IMC</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Resultados_IMC> item = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        /// <returns>Entidad Resultados_IMCPagingModel</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Resultados_IMCPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a separate count query using the same where filter, so it
            // reports the total number of filtered rows rather than the size of the returned page.
            result.RowCount = service.ListaSelAllCount(where);
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Resultados_IMC> item = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
                                

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings go to the service unchanged, and this overload is chosen
            // over the parameterless GetAll when both query values are supplied.
            IList<Resultados_IMC> item = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Resultados_IMC varResultados_IMC )
        {
            HttpResponseMessage response;
            // When model binding or validation failed, the service is never called. The request
            // instead falls through to the error entry and a 400 response.
            if (this.ModelState.IsValid)
            {
                string nvalor = "-1";
                try
                {
                    // The result of Insert is turned into a string and then parsed back with
                    // Convert.ToInt32 for the entry key. A non-numeric result throws
                    // FormatException, which the ServiceException catch does not handle.
                    nvalor = Convert.ToString(service.Insert(varResultados_IMC));
                    //Genera Bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraAlta = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(nvalor), BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), true, null);
                    // This call sits inside the try, so a ServiceException raised while writing
                    // the entry is handled by the catch below even though the insert already
                    // succeeded.
                    serviceBitacora.Insert(objBitacoraAlta);
                }
                catch (ServiceException ex)
                {
                    //UPDATE ERROR INTO BITACORA
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), true, null);
                    serviceBitacora.Insert(objBitacoraError);
                    response = this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                    return response;
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, nvalor, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every error from every model-state key into one list. When an error has an
            // empty ErrorMessage, the message of its Exception is used instead.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage == string.Empty ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
            // Key 0 is used because no row was created. The error texts are joined with commas,
            // for example "a,b" for two messages.
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(objBitacora);
            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Resultados_IMC varResultados_IMC)
        {     
            HttpResponseMessage response ;
            // The route id must equal the body's Folio. With id=5 and Folio=7 on a valid model, no
            // errors are present, so the response is 400 with an empty list and the entry gets an
            // empty message.
            if (this.ModelState.IsValid && id == varResultados_IMC.Folio )
            {                            
                string nvalor = "-1";
                try
                {
                    // The value Update returns is sent back as the response body, so its meaning
                    // depends on the service.
                    nvalor = Convert.ToString( service.Update( varResultados_IMC ) );
                    //UPDATE OK INTO BITACORA
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraCambio = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), true, null);
                    serviceBitacora.Insert(objBitacoraCambio);
                }
                catch (ServiceException ex)
                {
                    //UPDATE ERROR INTO BITACORA
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), false, ex.Message);
                    serviceBitacora.Insert(objBitacoraError);
                    response = this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                    return response;
                }
                return this.Request.CreateResponse(HttpStatusCode.OK, nvalor, Configuration.Formatters.JsonFormatter);
            }
            //UPDATE ERROR INTO BITACORA  
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage == string.Empty ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC), false, string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(objBitacora);
            return this.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
     
            HttpResponseMessage response ;
            string nvalor = "-1";
            try
            {
                // The serialized id is stored as the payload. For example, id 5 is stored as "5",
                // because no entity is loaded before the delete.
                nvalor = Convert.ToString( service.Delete(id) );
                //UPDATE OK INTO BITACORA
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraCambio = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelResultados_IMC", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(objBitacoraCambio);
            }
            catch (ServiceException ex)
            {
                //UPDATE ERROR INTO BITACORA
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(this.Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelResultados_IMC", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(objBitacoraError);
                response = this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                return response;
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, nvalor, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this method checks neither ModelState nor a route id. The key for the entry
        /// comes from the body's Folio, and both entries use the same procedure name as Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Resultados_IMC varResultados_IMC_Datos_Generales)
        {
            string nvalor = "-1";
            try
            {    
                nvalor = Convert.ToString( service.Update_Datos_Generales( varResultados_IMC_Datos_Generales ) );
                //UPDATE OK INTO BITACORA
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraCambio = BitacoraHelper.GetBitacora(this.Request, object_id, varResultados_IMC_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC_Datos_Generales), true, null);
                serviceBitacora.Insert(objBitacoraCambio);              
            }
            catch (ServiceException ex)
            {                           
                //UPDATE ERROR INTO BITACORA
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(this.Request, object_id, varResultados_IMC_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdResultados_IMC", new JavaScriptSerializer().Serialize(varResultados_IMC_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(objBitacoraError);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, nvalor, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches a single row by filtering ListaSelAll on Folio, so id 12 gives the filter
            // Resultados_IMC.Folio='12'. When nothing matches, First throws
            // InvalidOperationException instead of returning a not-found response.
            Resultados_IMC obj = service.ListaSelAll(1,1,"Resultados_IMC.Folio='"+ id.ToString()  + "'","").Resultados_IMCs.First();
            // Only Folio, Fecha, IMC and Estatus are copied, and every other property is left at
            // its default in the response.
            var tmp = new Resultados_IMC {
                Folio = obj.Folio,
                Fecha = obj.Fecha,
                IMC = obj.IMC,
                Estatus = obj.Estatus
            };
            return this.Request.CreateResponse(HttpStatusCode.OK, tmp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Resultados_IMCGenerateID()
        {
            // Inserts an entity with only default values and returns whatever Insert yields, so a
            // key exists before any data is filled in.
            Resultados_IMC varResultados_IMC = new Resultados_IMC();
            string nvalor = "-1";
            try
            {
                //INSERT
                nvalor = Convert.ToString(service.Insert(varResultados_IMC));
                //INSERT OK INTO BITACORA
                {
                    // Convert.ToInt32 runs inside the try, but a FormatException from it escapes
                    // the ServiceException catch.
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacora = BitacoraHelper.GetBitacora(this.Request, object_id, Convert.ToInt32(nvalor), BitacoraHelper.TypeSql.INSERT, "sp_Resultados_IMCGenerateID", new JavaScriptSerializer().Serialize(varResultados_IMC), true, null);
                    serviceBitacora.Insert(objBitacora);
                }
            }
            catch (ServiceException ex)
            {
                //INSERT ERROR INTO BITACORA
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL objBitacoraError = BitacoraHelper.GetBitacora(this.Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Resultados_IMCGenerateID", new JavaScriptSerializer().Serialize(varResultados_IMC), true, null);
                serviceBitacora.Insert(objBitacoraError);
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, nvalor, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {

            //CONSUMING API
            var webClient = new System.Net.WebClient();
            // Builds the authentication headers from the supplied credentials and replaces the
            // client's whole header collection with them.
            var new_headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = new_headers;
            // Targets this controller's own GetAll through baseApi. DownloadString throws
            // WebException on a failed call, and nothing here catches it.
            string webdata = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // Decodes with JavaScriptSerializer, then re-encodes with the JSON formatter, so field
            // formats such as dates may differ from the remote body.
            var nativeData = new JavaScriptSerializer().Deserialize<List<Resultados_IMC>>(webdata);

            return this.Request.CreateResponse(HttpStatusCode.OK, nativeData, Configuration.Formatters.JsonFormatter);

        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //CONSUMING API
            var webClient = new System.Net.WebClient();
            var new_headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = new_headers;
            // The id is passed as a query value, which selects the Get(int id) action of this
            // controller.
            string webdata = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id.ToString());
            var new_sp = new JavaScriptSerializer().Deserialize<Resultados_IMC>(webdata);

            return this.Request.CreateResponse(HttpStatusCode.OK, new_sp, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password )
        {
            var webClient = new System.Net.WebClient();
            var new_headers = TokenManager.GetAuthenticationHeader(user, password);       

            webClient.Headers = new_headers;
            // Decodes the downloaded bytes as UTF-8 so that accented text in the paging result is
            // kept.
            webClient.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are appended only when non-empty, and each is escaped with
            // Uri.EscapeDataString. For example, the value Folio=3 is sent as Folio%3D3.
            var webdata = webClient.DownloadString(
            baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                 (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
           
            // The remote text is returned as text/plain without being parsed, so the caller
            // receives the paging JSON exactly as ListaSelAll produced it.
            return new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new System.Net.Http.StringContent( webdata , System.Text.Encoding.UTF8, "text/plain"),
            };
        }


        [HttpPost]
        public HttpResponseMessage PostTunnel(Resultados_IMC emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();
            var new_headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = new_headers;
            // This is set after the header assignment above, because that assignment replaces the
            // whole collection and would drop an earlier Content-Type.
            webClient.Headers["Content-Type"] = "application/json";

            var nativeData = new JavaScriptSerializer().Serialize(emp);

            // The remote body is already a JSON string, and CreateResponse encodes it a second
            // time. A remote body of "15" with its quotes therefore comes back as a quoted string
            // that contains escaped quotes.
            string result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", nativeData);


            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }


        [HttpPut]
        public HttpResponseMessage PutTunnel(Resultados_IMC emp, string user, string password)
        {
            var webClient = new System.Net.WebClient();

            var new_headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = new_headers;
            webClient.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";

            var nativeData = new JavaScriptSerializer().Serialize(emp);

            // The Id query value is taken from emp.Folio, which satisfies the id == Folio check in
            // Put.
            string result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", nativeData);
            
            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new System.Net.WebClient();

            var new_headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers = new_headers;
            webClient.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                        
            // Sends DELETE with an empty body, and the id travels only in the query string.
            string result = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return this.Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

    }

}
