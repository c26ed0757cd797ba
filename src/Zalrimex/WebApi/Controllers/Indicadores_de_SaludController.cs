/*
 * Serves HTTP endpoints for Indicadores_de_Salud records. Reads, paging and writes go to
 * IIndicadores_de_SaludService, and each write path (insert, full update, partial update, delete,
 * ID generation) then stores a Spartan_Bitacora_SQL entry built by BitacoraHelper.GetBitacora
 * through ISpartan_Bitacora_SQLService. Write endpoints turn a ServiceException into a 500
 * carrying its message, and Post and Put turn an invalid model into a 400 listing the model-state
 * errors. The "Tunnel" endpoints take a user and password, get auth headers from TokenManager,
 * call this same controller's routes over HTTP at the configured base URL, and pass the reply
 * back.
 */
using Zalrimex.Core.Classes.Indicadores_de_Salud;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Indicadores_de_Salud;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Indicadores_de_SaludController : BaseApiController
    {
        /// <summary>
        /// Static, so it is shared by every instance; each constructor run writes the same route
        /// prefix into it. The tunnel methods join it directly after baseApi with no separator, so
        /// the configured base URL has to supply the slash between them.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        private IIndicadores_de_SaludService service;

        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Base address for the tunnel calls, read from configuration when the controller is
        /// constructed.
        /// </summary>
        public string baseApi;

        public Indicadores_de_SaludController(IIndicadores_de_SaludService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so an absent "DBBaseURL" makes ToString
            // throw here and the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            //-----Add URL ---------//

            ApiControllerUrl = "api/Indicadores_de_Salud";
        }

        [Authorize]
        public HttpResponseMessage Get(Int32 id)
        {
            // The service result is serialized as-is; the boolean flag is passed through unchanged
            // from this controller.
            Indicadores_de_Salud varIndicadores_de_Salud = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Indicadores_de_Salud> varIndicadores_de_Salud = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, String where = "", String order = "")
        {
            // Fetches one page of rows for the given filter and order, then replaces RowCount with
            // a separate count call. That count call gets only the filter and no paging arguments,
            // so the total comes from a different query than the page.
            Indicadores_de_SaludPagingModel varIndicadores_de_Salud = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Example: startRowIndex 1 and maximumRows 10 return at most the first page, while
            // RowCount comes from ListaSelAllCount(where) alone, so a client can work out the
            // number of pages.
            varIndicadores_de_Salud.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varIndicadores_de_Salud = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Indicadores_de_Salud> varIndicadores_de_Salud = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Object identifier passed as the second argument of every log entry this controller
        /// writes; it is static and shared by all endpoints.
        /// </summary>
        private static Int32 object_id = 44849;

        //Insert de servicio de Indicadores_de_Salud
        [Authorize]
        public HttpResponseMessage Post(Indicadores_de_Salud varIndicadores_de_Salud)
        {
            // Validate the model
            if (ModelState.IsValid)
            {
                // This "-1" never reaches the client: a successful insert overwrites it, and a
                // caught ServiceException returns early. Any other exception type is not caught
                // here and propagates.
                string varRsp = "-1";
                try
                {
                    // The key returned by the service is kept as a string for the response and
                    // parsed back with Convert.ToInt32 for the log entry. A value that is not an
                    // integer string throws FormatException, which the ServiceException catch does
                    // not handle.
                    varRsp = Convert.ToString(service.Insert(varIndicadores_de_Salud));
                    Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, Convert.ToInt32(varRsp), BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), true);
                    // The log write sits inside the try block, so a ServiceException from it also
                    // lands in the catch below, and the client gets a 500 even though the record
                    // insert already ran.
                    serviceBitacora.Insert(variableBitacora);
                }
                catch (ServiceException e)
                {
                    //Guardar el Bitacora de la operacion
                    Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), true);
                    // No key is known after a failed insert, so the entry is written with key 0.
                    serviceBitacora.Insert(variableBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varRsp, Configuration.Formatters.JsonFormatter);
            }
            // Flattens the errors of every model-state entry into one list. Each error contributes
            // its ErrorMessage, or the message of its Exception when ErrorMessage is empty, as
            // happens when a value fails to bind.
            List<string> errorsList = ModelState.SelectMany
            (
                m => m.Value.Errors.Select
                (
                    err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
                ).ToList()
            ).ToList();

            // The joined error text goes into the log entry with the success flag false; errors
            // "A" and "B" become "A,B".
            Spartan_Bitacora_SQL variableBitacoraError = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_InsIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), false, string.Join(",", errorsList.ToArray()));
            serviceBitacora.Insert(variableBitacoraError);
            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorsList);
        }

        //Put de servicio de Indicadores_de_Salud
        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(Int32 id, Indicadores_de_Salud varIndicadores_de_Salud)
        {
            // The route id must equal the body's Folio. A valid model with a mismatched id still
            // falls through to the 400 branch, and then both errorsList and the logged error text
            // are empty.
            if (ModelState.IsValid && id == varIndicadores_de_Salud.Folio)
            {
                string varRsp = "-1";

                try
                {
                    // The service result is converted to a string and returned as the response
                    // body.
                    varRsp = Convert.ToString(service.Update(varIndicadores_de_Salud));
                    // The log key is the route id, which the check above has already matched to
                    // the body's Folio.
                    Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), true);
                    serviceBitacora.Insert(variableBitacora);
                }
                catch (ServiceException e)
                {
                    //Guardar el Bitacora de la operacion
                    Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), false, e.Message);
                    // Unlike the Post catch, this entry carries the success flag false and the
                    // exception message.
                    serviceBitacora.Insert(variableBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, varRsp, Configuration.Formatters.JsonFormatter);
            }
            List<string> errorsList = ModelState.SelectMany
            (
                m => m.Value.Errors.Select
                (
                    err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
                ).ToList()
            ).ToList();

            Spartan_Bitacora_SQL variableBitacoraError = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud), false, string.Join(",", errorsList.ToArray()));
            serviceBitacora.Insert(variableBitacoraError);
            return Request.CreateResponse<List<string>>(HttpStatusCode.BadRequest, errorsList);
        }

        [Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(Int32 id)
        {
            string varRsp = "-1";

            try
            {
                // The log payload is only the serialized id: id 7 is logged as "7".
                varRsp = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelIndicadores_de_Salud", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(variableBitacora);
            }
            catch (ServiceException e)
            {
                //Guardar el Bitacora de la operacion
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelIndicadores_de_Salud", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(variableBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varRsp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Indicadores_de_Salud varIndicadores_de_Salud_Datos_Generales)
        {
            // This endpoint checks no model state and takes no route id. The key for the log entry
            // comes from the body's Folio, and the entry uses the same procedure name as the full
            // Put.
            string varRsp = "-1";
            try
            {
                // Only the general-data section is sent to the service through its own update
                // method, so this path never goes through Put's id check.
                varRsp = Convert.ToString(service.Update_Datos_Generales(varIndicadores_de_Salud_Datos_Generales));
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, varIndicadores_de_Salud_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud_Datos_Generales), true);
                serviceBitacora.Insert(variableBitacora);
            }
            catch (ServiceException e)
            {
                //Guardar el Bitacora de la operacion
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, varIndicadores_de_Salud_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIndicadores_de_Salud", new JavaScriptSerializer().Serialize(varIndicadores_de_Salud_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(variableBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varRsp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {
            string where;
            String wId;
            // Builds a filter string for one key: id 5 gives Indicadores_de_Salud.Folio='5'. The
            // id is an Int32, so only digits and a minus sign can appear inside the quotes.
            wId = "Indicadores_de_Salud.Folio='" + id.ToString() + "'";
            where = wId;

            // Asks for one row starting at row 1 with no ordering. First throws
            // InvalidOperationException when the filter matches no row, and nothing here catches
            // it.
            Indicadores_de_Salud varIndicadores_de_Salud_Resultant = service.ListaSelAll(1, 1, where, "").Indicadores_de_Saluds.First<Indicadores_de_Salud>();

            // Only the general-data fields, including the paired Indicador and Sexo values, are
            // copied into a new object; every other property keeps its default value in the
            // response.
            Indicadores_de_Salud varIndicadores_de_Salud = new Indicadores_de_Salud();
            varIndicadores_de_Salud.Folio = varIndicadores_de_Salud_Resultant.Folio;
            varIndicadores_de_Salud.Nombre = varIndicadores_de_Salud_Resultant.Nombre;
            varIndicadores_de_Salud.Indicador = varIndicadores_de_Salud_Resultant.Indicador;
            varIndicadores_de_Salud.Indicador_Indicadores_Consultas = varIndicadores_de_Salud_Resultant.Indicador_Indicadores_Consultas;
            varIndicadores_de_Salud.Sexo = varIndicadores_de_Salud_Resultant.Sexo;
            varIndicadores_de_Salud.Sexo_Sexo = varIndicadores_de_Salud_Resultant.Sexo_Sexo;
            varIndicadores_de_Salud.Edad_minima = varIndicadores_de_Salud_Resultant.Edad_minima;
            varIndicadores_de_Salud.Edad_maxima = varIndicadores_de_Salud_Resultant.Edad_maxima;
            varIndicadores_de_Salud.Limite_bajo = varIndicadores_de_Salud_Resultant.Limite_bajo;
            varIndicadores_de_Salud.Limite_normal = varIndicadores_de_Salud_Resultant.Limite_normal;
            varIndicadores_de_Salud.Limite_alto = varIndicadores_de_Salud_Resultant.Limite_alto;
            varIndicadores_de_Salud.Limite_muy_alto = varIndicadores_de_Salud_Resultant.Limite_muy_alto;
            varIndicadores_de_Salud.Limite_extra_alto = varIndicadores_de_Salud_Resultant.Limite_extra_alto;
            return Request.CreateResponse(HttpStatusCode.OK, varIndicadores_de_Salud, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Indicadores_de_SaludGenerateID()
        {

            // A default-constructed record is inserted only to obtain a new key from the service,
            // and that key is returned as the response body.
            Indicadores_de_Salud variable = new Indicadores_de_Salud();

            string varRsp = "-1";
            try
            {
                varRsp = Convert.ToString(service.Insert(variable));
                // The log entry uses the GenerateID procedure name instead of the insert name, so
                // these calls can be told apart from Post in the log.
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, Convert.ToInt32(varRsp), BitacoraHelper.TypeSql.INSERT, "sp_Indicadores_de_SaludGenerateID", new JavaScriptSerializer().Serialize(variable), true);
                serviceBitacora.Insert(variableBitacora);
            }
            catch (ServiceException e)
            {
                //Guardar el Bitacora de la operacion
                Spartan_Bitacora_SQL variableBitacora = BitacoraHelper.GetBitacora(Request, Indicadores_de_SaludController.object_id, Convert.ToInt32(0), BitacoraHelper.TypeSql.INSERT, "sp_Indicadores_de_SaludGenerateID", new JavaScriptSerializer().Serialize(variable), true);
                // As in Post, a failure is logged with key 0 and no error text.
                serviceBitacora.Insert(variableBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varRsp, Configuration.Formatters.JsonFormatter);
        }

        //---------- Servicios con Tunel ---------//

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {
            // These tunnel endpoints carry no [Authorize]. The credentials from the query are
            // turned into headers for a request back to this API at baseApi, and an error status
            // from that request throws WebException out of DownloadString.
            var client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            var res = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The reply is parsed into typed records and serialized again by Web API's JSON
            // formatter instead of being passed through as text.
            var result = new JavaScriptSerializer().Deserialize<List<Indicadores_de_Salud>>(res);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            var client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // The id is appended unescaped, which is enough for an int.
            var res = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var result = new JavaScriptSerializer().Deserialize<Indicadores_de_Salud>(res);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, String Where, String Order, String user, String password)
        {
            // UTF-8 is set so that non-ASCII text in the downloaded JSON is decoded correctly.
            var client = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            // Where and Order are escaped and added only when they are non-empty. Example: 1, 10,
            // empty Where and Order "Folio" give
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10&Order=Folio".
            var jsonString = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downloaded JSON is passed back as it is, labelled text/plain, so the client
            // parses it itself.
            var httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(jsonString, System.Text.Encoding.UTF8, "text/plain") };
            return httpResponseMessage;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Indicadores_de_Salud emp, String user, String password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The JSON content type lets the remote Post endpoint bind the body to an
            // Indicadores_de_Salud.
            client.Headers["Content-Type"] = "application/json";
            var respuesta = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the raw reply text, and CreateResponse serializes that text
            // once more as a JSON string, so the client receives an encoded string instead of the
            // original JSON value.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", respuesta);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Indicadores_de_Salud emp, String user, String password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            client.Headers["Content-Type"] = "application/json";

            var respuesta = new JavaScriptSerializer().Serialize(emp);
            // Putting emp.Folio in the query as Id satisfies the remote Put's check that the route
            // id matches the body's Folio.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", respuesta);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            client.Headers["Content-Type"] = "application/json";

            // UploadString is used only to send the DELETE verb, with an empty body; the reply
            // text is wrapped as a JSON string as in PostTunnel.
            var result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


    }
}
