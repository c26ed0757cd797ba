/*
 * Exposes create, read, update, delete and paging endpoints for Interpretacion_consumo_de_agua
 * records by delegating to the injected IInterpretacion_consumo_de_aguaService. Every writing
 * endpoint calls the service first, then builds a Spartan_Bitacora_SQL entry with
 * BitacoraHelper.GetBitacora and stores it through serviceBitacora. It does this on success, on a
 * caught ServiceException, and for Post and Put also on invalid input. Only ServiceException is
 * caught, so any other exception leaves the action unhandled. The tunnel methods at the end send
 * the same operations back over HTTP to this controller's own routes, at baseApi plus
 * ApiControllerUrl. They pass the caller's user and password through TokenManager to get the
 * authentication headers.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Autofac;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Http.Description;
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Interpretacion_consumo_de_agua;
using Zalrimex.Services.Interpretacion_consumo_de_agua;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Script.Serialization;
using System.Web.Http.ModelBinding;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;


namespace Zalrimex.WebApi.Controllers
{
    public class Interpretacion_consumo_de_aguaController : BaseApiController
    {
        IInterpretacion_consumo_de_aguaService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so every instance shares one value; each constructor call reassigns it, and all
        /// tunnel methods build their target URLs from it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;
        /// <summary>
        /// Passed as the same argument to every BitacoraHelper.GetBitacora call in this controller,
        /// so all entries written here carry this value.
        /// </summary>
        private static int object_id = 44390;

        public Interpretacion_consumo_de_aguaController(IInterpretacion_consumo_de_aguaService service, ISpartan_Bitacora_SQLService bitacoraService)
            : base()
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, and ToString on null throws, so the
            // DBBaseURL setting must exist or constructing the controller fails.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Interpretacion_consumo_de_agua";
        }

        [Authorize]
        public HttpResponseMessage Get(int id) 
        {

            // The result goes out as-is; whatever GetByKey returns for an unknown id is serialized
            // with the JSON formatter under status 200.
            Interpretacion_consumo_de_agua var = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, var, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll() 
        {

            IList<Interpretacion_consumo_de_agua> list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,string where="",string order="")
        {
            // The same where filter feeds both the page query and the count, so RowCount is the
            // total number of matching rows rather than the number of rows on this page. This
            // costs two service calls per request.
            Interpretacion_consumo_de_aguaPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {

            IList<Interpretacion_consumo_de_agua> list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of the parameterless GetAll; Web API chooses this one when the request supplies
        /// where and order values.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {

            IList<Interpretacion_consumo_de_agua> list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Interpretacion_consumo_de_agua varInterpretacion_consumo_de_agua)
        {

            if (ModelState.IsValid)
            {

                string response = "-1";
                try
                {
                    // Insert's return value becomes the response text, and the next statement
                    // parses that same text as an int to pass as the entry's key. A non-numeric
                    // result would make Convert.ToInt32 throw a FormatException, which the catch
                    // below does not handle.
                    response = Convert.ToString(this.service.Insert(varInterpretacion_consumo_de_agua));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                        Interpretacion_consumo_de_aguaController.object_id, Convert.ToInt32(response),
                                        BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_consumo_de_agua",
                                        new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , true);
                    // This call is inside the try, so a ServiceException thrown while storing the
                    // success entry is also handled by the catch below.
                    this.serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so 0 is passed in its place and the
                    // exception message is attached with the false flag.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                        Interpretacion_consumo_de_aguaController.object_id, 0,
                                        BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_consumo_de_agua",
                                        new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , false, ex.Message);
                    this.serviceBitacora.Insert(bitacora);
                    // Unlike the success path, this response uses content negotiation instead of
                    // the forced JSON formatter; the body is just the exception message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every ModelState error into one list. It uses ErrorMessage when it is
                // non-empty, otherwise the message of the exception recorded during model binding.
                List<string> result = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, 0,
                                     BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_consumo_de_agua",
                                     new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , false, String.Join(",", result.ToArray()));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, result);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Interpretacion_consumo_de_agua varInterpretacion_consumo_de_agua) {

            // The route id must equal the body's Folio. With id 5 and Folio 7 on an otherwise
            // valid model, control goes to the else branch with an empty error list, so the entry
            // has an empty message and the client gets 400 with [].
            if (ModelState.IsValid && id == varInterpretacion_consumo_de_agua.Folio)
            {

                string response = "-1";
                try
                {
                    // Update's return value is converted to a string and returned to the client;
                    // the entry is keyed by the route id, not by this result.
                    response = Convert.ToString(this.service.Update(varInterpretacion_consumo_de_agua));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                        Interpretacion_consumo_de_aguaController.object_id, id,
                                        BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_consumo_de_agua",
                                        new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , true);
                    this.serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                        Interpretacion_consumo_de_aguaController.object_id, id,
                                        BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_consumo_de_agua",
                                        new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , false, ex.Message);
                    this.serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> result = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, id,
                                     BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_consumo_de_agua",
                                     new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua)
                                        , false, String.Join(",",result.ToArray()));
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, result);
            }

        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string response = "-1";
            try
            {
                // Delete takes only the key, so the serialized payload stored with the entry is
                // just the number; id 12 is stored as 12.
                response = Convert.ToString(this.service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, id,
                                    BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_consumo_de_agua",
                                    new JavaScriptSerializer().Serialize(id)
                                    , true);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, id,
                                    BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_consumo_de_agua",
                                    new JavaScriptSerializer().Serialize(id)
                                    , false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action checks neither ModelState nor a route id. The key comes from the
        /// body's Folio, and the entry reuses the procedure name that Put logs.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Interpretacion_consumo_de_agua varInterpretacion_consumo_de_agua_Datos_Generales)
        {

            string response = "-1";
            try
            {
                // Update_Datos_Generales receives the whole object; which columns it writes is
                // decided by the service.
                response = Convert.ToString(this.service.Update_Datos_Generales(varInterpretacion_consumo_de_agua_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, varInterpretacion_consumo_de_agua_Datos_Generales.Folio,
                                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_consumo_de_agua",
                                    new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua_Datos_Generales)
                                    , true);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, varInterpretacion_consumo_de_agua_Datos_Generales.Folio,
                                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_consumo_de_agua",
                                    new JavaScriptSerializer().Serialize(varInterpretacion_consumo_de_agua_Datos_Generales)
                                    , false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter on Folio and asks for a single-row page starting at 1, then takes
            // the first row. First throws InvalidOperationException when no row matches, so an
            // unknown id leaves the action with an exception rather than a 404.
            Interpretacion_consumo_de_agua var = service.ListaSelAll(1, 1, "Interpretacion_consumo_de_agua.Folio='" + id + "'", "").Interpretacion_consumo_de_aguas.First();
            // Only Folio and Descripcion are copied into a fresh object, so every other property
            // in the response keeps its default value. This matches the fields the Datos_Generales
            // pair works with.
            Interpretacion_consumo_de_agua varDatos_Generales = new Interpretacion_consumo_de_agua();
            varDatos_Generales.Folio = var.Folio;
            varDatos_Generales.Descripcion = var.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, varDatos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_consumo_de_aguaGenerateID()
        {
            // A blank entity is inserted only to obtain a new key; the key goes back to the client
            // as a string and is also parsed as an int for the entry.
            Interpretacion_consumo_de_agua var = new Interpretacion_consumo_de_agua();
            string response = "-1";
            try
            {
                response = Convert.ToString(this.service.Insert(var));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, Convert.ToInt32(response),
                                    BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_consumo_de_aguaGenerateID",
                                    new JavaScriptSerializer().Serialize(var)
                                    , true);
                this.serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                // The key passed is 0 because the insert failed and no key was produced.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(this.Request,
                                    Interpretacion_consumo_de_aguaController.object_id, 0,
                                    BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_consumo_de_aguaGenerateID",
                                    new JavaScriptSerializer().Serialize(var)
                                    , false, ex.Message);
                this.serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);

        }

        //Métodos para el "Túnel WEB API"
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Unlike the methods above, the tunnel methods carry no [Authorize] attribute;
            // authentication happens on the forwarded request through the headers TokenManager
            // builds from user and password.
            System.Net.WebClient w = new System.Net.WebClient();
            w.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // ApiControllerUrl starts without a slash, so baseApi has to end with one for the
            // parts to join into baseApi + "api/Interpretacion_consumo_de_agua/GetAll".
            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it.
            string s = w.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer js = new JavaScriptSerializer();
            // The downloaded JSON is turned back into typed objects and then serialized again
            // through this controller's JSON formatter, not passed through as text.
            var items = js.Deserialize<List<Zalrimex.Core.Classes.Interpretacion_consumo_de_agua.Interpretacion_consumo_de_agua>>(s);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient w = new System.Net.WebClient();
            w.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id is appended to the query string as-is; an int needs no escaping.
            string s = w.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            JavaScriptSerializer js = new JavaScriptSerializer();
            var item = js.Deserialize<Zalrimex.Core.Classes.Interpretacion_consumo_de_agua.Interpretacion_consumo_de_agua>(s);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient w = new System.Net.WebClient();
            w.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 is set only for this tunnel call; the other tunnel methods use the WebClient
            // default encoding when reading responses.
            w.Encoding = System.Text.Encoding.UTF8;
            // Where and Order are URL-escaped and left out entirely when null or empty, so the
            // target's defaults of empty strings apply in that case.
            string s = w.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is returned unchanged as text/plain, so the paging JSON reaches the
            // client exactly as the target produced it, including RowCount.
            httpResponseMessage.Content = new StringContent(s, System.Text.Encoding.UTF8, "text/plain");
            return httpResponseMessage;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Interpretacion_consumo_de_agua.Interpretacion_consumo_de_agua emp, string user, string password)
        {
            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers collection has been replaced by TokenManager's, so the request
            // carries both the authentication headers and the JSON content type.
            httpRequest.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The remote response body is returned as a string value, so the client receives it
            // JSON-encoded a second time rather than as a raw key.
            string s = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Interpretacion_consumo_de_agua.Interpretacion_consumo_de_agua emp, string user, string password)
        {
            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);
            // The route Id is taken from emp.Folio, so the pair passes the id-equals-Folio check
            // in Put as long as Folio is set.
            string s = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            var httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";
            // A DELETE is sent through UploadString with an empty body; the id goes only in the
            // query string.
            string s = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, s, Configuration.Formatters.JsonFormatter);
        }
        //"Fin de Métodos para el "Túnel WEB API""
    }
}
