/*
 * Exposes Detalle_pantalla_Gallanix records over ASP.NET Web API, sending reads, paged listing,
 * inserts, updates and deletes to the injected IDetalle_pantalla_GallanixService. Each write
 * attempt, whether it succeeds, fails in the service or fails model validation, also builds a
 * Spartan_Bitacora_SQL entry through BitacoraHelper.GetBitacora and stores it with
 * serviceBitacora. The Tunnel methods call this same controller again over HTTP, at the address
 * made from the DBBaseURL setting plus ApiControllerUrl, with an authentication header built from
 * a user and password. Every endpoint answers with an HttpResponseMessage, mostly JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Configuration;
using System.Web.Script.Serialization;
using Zalrimex.Services.Detalle_pantalla_Gallanix;
using Zalrimex.Core.Classes.Detalle_pantalla_Gallanix;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;


namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_pantalla_GallanixController : BaseApiController
    {
        /// <summary>
        /// Performs every read and write on Detalle_pantalla_Gallanix records; assigned once in the
        /// constructor.
        /// </summary>
        private readonly IDetalle_pantalla_GallanixService service;
        /// <summary>
        /// Stores the Spartan_Bitacora_SQL entries that each write endpoint builds, on its success
        /// path and on its failure path.
        /// </summary>
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root address for the Tunnel calls, read from the DBBaseURL app setting; the controller
        /// route is appended directly to it, so it should end with a slash.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so all instances share it; each constructor call sets it again to the same
        /// route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the object id to every BitacoraHelper.GetBitacora call in this controller.
        /// </summary>
        private static readonly int object_id = 44563;

        public Detalle_pantalla_GallanixController(IDetalle_pantalla_GallanixService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Throws a NullReferenceException when DBBaseURL is missing from AppSettings, so
            // construction fails before any action runs.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_pantalla_Gallanix";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Convert.ToBoolean(0) evaluates to false, so the service is called with false as its
            // second argument.
            var entity = service.GetByKey(id, Convert.ToBoolean(0));
            return Request.CreateResponse(HttpStatusCode.OK, entity, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var entities = service.SelAll(Convert.ToBoolean(0));
            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Gets one page, starting at startRowIndex with at most maximumRows rows, filtered by
            // where and sorted by order.
            Detalle_pantalla_GallanixPagingModel model = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A second service call counts all rows matching the same where, ignoring paging, so
            // with 25 matches and maximumRows 10 the model holds 10 rows and RowCount 25.
            model.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, model, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var entities = service.SelAllComplete(Convert.ToBoolean(0));
            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as GetAll but with the caller's where and order strings passed to the service.
            var entities = service.SelAll(Convert.ToBoolean(0), where, order);
            return Request.CreateResponse(HttpStatusCode.OK, entities, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_pantalla_Gallanix varDetalle_pantalla_Gallanix)
        {
            // Model binding and data annotations decide validity; when the model is invalid the
            // service is never called and the else branch logs and returns the messages.
            if (ModelState.IsValid)
            {
                string outputParameter = "-1";

                try
                {
                    //***INICIA LLENADO DE OBJETO BITACORA***
                    outputParameter = Convert.ToString(service.Insert(varDetalle_pantalla_Gallanix));
                    // Convert.ToInt32 on the returned key must succeed here; only ServiceException
                    // is caught below, so any other exception from this block propagates
                    // unhandled.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(outputParameter), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), true);
                    serviceBitacora.Insert(bitacora);
                    //***TERMINA LLENADO DE OBJETO BITACORA***
                }
                catch (ServiceException serviceException)
                {
                    //***INICIA LLENADO DE OBJETO BITACORA***
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), true);
                    // The entity id is 0 here because no key was returned by the failed insert.
                    serviceBitacora.Insert(bitacora);
                    //***TERMINA LLENADO DE OBJETO BITACORA***

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                // On success the body is the new key as a JSON string, for example "12".
                return Request.CreateResponse(HttpStatusCode.OK, outputParameter, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens the errors of every ModelState entry; when an error has no message, as
                // with binding failures, the message of its exception is used instead.
                var errors = (from m in ModelState
                              from err in m.Value.Errors
                              select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                //***INICIA LLENADO DE OBJETO BITACORA***
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), false, string.Join(",", errors));
                // The joined validation messages are stored with the entry, separated by commas.
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_pantalla_Gallanix varDetalle_pantalla_Gallanix)
        {
            // The route id must equal the body's Folio; when only this check fails, ModelState
            // holds no errors, so the else branch returns BadRequest with an empty list and logs
            // an empty message.
            if (ModelState.IsValid && id == varDetalle_pantalla_Gallanix.Folio)
            {
                string outputParameter = "-1";
                try
                {
                    //***INICIA LLENADO DE OBJETO BITACORA***
                    outputParameter = Convert.ToString(service.Update(varDetalle_pantalla_Gallanix));
                    // The route id, which equals Folio at this point, is the entity id written to
                    // the entry.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), true);
                    serviceBitacora.Insert(bitacora);
                    //***TERMINA LLENADO DE OBJETO BITACORA***
                }
                catch (ServiceException seriviceException)
                {
                    //***INICIA LLENADO DE OBJETO BITACORA***
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), false, seriviceException.Message);
                    // The service message is logged and also sent back as the 500 body.
                    serviceBitacora.Insert(bitacora);
                    //***TERMINA LLENADO DE OBJETO BITACORA***

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, seriviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, outputParameter, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                var errors = (from m in ModelState
                              from err in m.Value.Errors
                              select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                //***INICIA LLENADO DE OBJETO BITACORA***
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), false, string.Join(",", errors));
                // Logged against the route id even when it differs from Folio.
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string outputParameter = "-1";
            try
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                outputParameter = Convert.ToString(service.Delete(id));
                // The id alone is serialized for the entry, so id 5 is stored as "5".
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***
            }
            catch (ServiceException seriviceException)
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(id), false, seriviceException.Message);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***

                return Request.CreateResponse(HttpStatusCode.InternalServerError, seriviceException.Message);
            }

            // Returns the service result as a string, as with Post and Put.
            return Request.CreateResponse(HttpStatusCode.OK, outputParameter, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates through Update_Datos_Generales without any ModelState check or id comparison,
        /// keying everything on the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_pantalla_Gallanix varDetalle_pantalla_Gallanix_Datos_Generales)
        {
            string outputParameter = "-1";
            try
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                outputParameter = Convert.ToString(service.Update_Datos_Generales(varDetalle_pantalla_Gallanix_Datos_Generales));
                // The procedure name recorded here is the same one Put records.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_pantalla_Gallanix_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***
            }
            catch (ServiceException seriviceException)
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_pantalla_Gallanix_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_pantalla_Gallanix", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix_Datos_Generales), false, seriviceException.Message);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***

                return Request.CreateResponse(HttpStatusCode.InternalServerError, seriviceException.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, outputParameter, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads the row through the paged query with page start 1, size 1 and a where clause
            // built from id; First throws InvalidOperationException when no row matches, so an
            // unknown id fails instead of returning empty.
            Detalle_pantalla_Gallanix detalle_pantalla_Gallanix = service.ListaSelAll(1, 1, "Detalle_pantalla_Gallanix.Folio='" + id.ToString() + "'", string.Empty).Detalle_pantalla_Gallanixs.First();

            // A fresh entity is filled with only Folio, Archivo, Archivo_Zalrimex_File and Campo,
            // so every other property goes out with its default value.
            Detalle_pantalla_Gallanix detalle_pantalla_GallanixReturn = new Detalle_pantalla_Gallanix();

            detalle_pantalla_GallanixReturn.Folio = (detalle_pantalla_Gallanix.Folio);
            detalle_pantalla_GallanixReturn.Archivo = (detalle_pantalla_Gallanix.Archivo);
            detalle_pantalla_GallanixReturn.Archivo_Zalrimex_File = (detalle_pantalla_Gallanix.Archivo_Zalrimex_File);
            detalle_pantalla_GallanixReturn.Campo = (detalle_pantalla_Gallanix.Campo);

            return Request.CreateResponse(HttpStatusCode.OK, detalle_pantalla_GallanixReturn, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Reserves a new key by inserting a freshly constructed entity with all properties at
        /// their defaults and returning the key the service reports.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_pantalla_GallanixGenerateID()
        {
            Detalle_pantalla_Gallanix varDetalle_pantalla_Gallanix = new Detalle_pantalla_Gallanix();

            string outputParameter = "-1";
            try
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                outputParameter = Convert.ToString(service.Insert(varDetalle_pantalla_Gallanix));
                // As in Post, Convert.ToInt32 failures are not caught by the ServiceException
                // handler.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(outputParameter), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_pantalla_GallanixGenerateID", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), true);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***
            }
            catch (ServiceException seriviceException)
            {
                //***INICIA LLENADO DE OBJETO BITACORA***
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_pantalla_GallanixGenerateID", new JavaScriptSerializer().Serialize(varDetalle_pantalla_Gallanix), true);
                serviceBitacora.Insert(bitacora);
                //***TERMINA LLENADO DE OBJETO BITACORA***

                return Request.CreateResponse(HttpStatusCode.InternalServerError, seriviceException.Message);
            }
            // The caller receives the new key, which later Put or Put_Datos_Generales calls can
            // use as Folio.
            return Request.CreateResponse(HttpStatusCode.OK, outputParameter, Configuration.Formatters.JsonFormatter);
        }
        //******TUNNEL - PRUEBAS*******//
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Builds the URL of this controller's own GetAll action, so the call goes through
            // routing and the Authorize check again.
            string url = baseApi + ApiControllerUrl + "/GetAll";

            // The header comes from TokenManager for the given user and password, and becomes the
            // credential the called [Authorize] action checks.
            WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // A blocking call; a non-success status from the called action surfaces as a
            // WebException, which nothing here catches.
            string resultadoService = client.DownloadString(url);
            // The JSON text is turned back into entities and then serialized again by the JSON
            // formatter below.
            List<Detalle_pantalla_Gallanix> detalle_pantalla_GallanixReturn = new JavaScriptSerializer().Deserialize<List<Detalle_pantalla_Gallanix>>(resultadoService);

            return Request.CreateResponse(HttpStatusCode.OK, detalle_pantalla_GallanixReturn, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Hits the Get action with the id in the query string.
            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            string resultadoService = client.DownloadString(url);
            Detalle_pantalla_Gallanix detalle_pantalla_GallanixReturn = new JavaScriptSerializer().Deserialize<Detalle_pantalla_Gallanix>(resultadoService);

            return Request.CreateResponse(HttpStatusCode.OK, detalle_pantalla_GallanixReturn, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are URL-escaped and left out entirely when null or empty; for
            // example Where "Folio=3" becomes "&Where=Folio%3D3".
            string urlTunnel = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                                ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            // UTF-8 decoding is set here so non-ASCII text in the paged JSON survives the
            // download.
            WebClient client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 };
            string resultadoService = client.DownloadString(urlTunnel);

            // The downloaded JSON is passed through unparsed as a text/plain body, unlike the
            // other Tunnel methods, which reformat their result as JSON.
            HttpResponseMessage toReturn = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(resultadoService, System.Text.Encoding.UTF8, "text/plain")
            };

            return toReturn;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_pantalla_Gallanix emp, string user, string password)
        {
            // Targets the Post action, which inserts and returns the new key.
            string url = baseApi + ApiControllerUrl + "/Post";

            WebClient client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            // Set after the header collection is assigned, because assigning Headers replaces
            // whatever was there before.
            client.Headers["Content-Type"] = "application/json";

            string json = new JavaScriptSerializer().Serialize(emp);

            // The server's response text, the quoted key or an error body, is returned inside the
            // JSON response below, so it arrives JSON-encoded a second time.
            string resultadoService = client.UploadString(new Uri(url), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, resultadoService, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_pantalla_Gallanix emp, string user, string password)
        {
            // Taking the route id from emp.Folio keeps it equal to the body's Folio, which the
            // called Put action requires.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;

            WebClient client = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            client.Headers["Content-Type"] = "application/json";

            string json = new JavaScriptSerializer().Serialize(emp);

            // Sends the entity as JSON with the PUT verb.
            string resultadoService = client.UploadString(new Uri(url), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, resultadoService, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Calls the Delete action through HTTP with the given credentials.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();

            WebClient client = new WebClient();
            // Headers is replaced after construction here, which has the same effect as the
            // initializer used by the other Tunnel methods.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            client.Headers["Content-Type"] = "application/json";
            // UploadString is used only to issue the DELETE verb; the empty string is sent as the
            // body.
            string resultadoService = client.UploadString(new Uri(url), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, resultadoService, Configuration.Formatters.JsonFormatter);
        }
    }
}
