/*
 * Exposes Ingredientes records over HTTP: reads go straight to the injected service, and every
 * write (insert, update, delete, ID generation) also records a log entry through the bitacora
 * service with the same object id, stored-procedure name and serialized payload. Writes return the
 * service result as a string, with 500 for a ServiceException and 400 with model-state messages
 * for invalid input. The Tunnel actions take a user and password, obtain an authentication header
 * from TokenManager, and call this same controller's routes over HTTP at the DBBaseURL address.
 * The constructor sets the shared route prefix those calls use.
 */
using Zalrimex.Core.Classes.Ingredientes;
using Zalrimex.Services.Ingredientes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using System.Web;
using System.Data;
using System.Collections;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using System.Configuration;
using oAuth.WebAPI.Consumer;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    public class IngredientesController : BaseApiController
    {
        //Read
        private IIngredientesService service;

        /// <summary>
        /// Receives one log row per write attempt, successful or not, so each write action inserts
        /// here after its main service call.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes, so all
        /// entries for this resource share it.
        /// </summary>
        private static readonly int object_id = 43960;
        /// <summary>
        /// Base address of the API that the Tunnel actions call; the route prefix is appended
        /// without adding a separator, so the configured value has to end with a slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so each new controller instance writes the same value that every instance then
        /// reads when building Tunnel URLs.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public IngredientesController(IIngredientesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL setting makes construction throw, because ToString is called on
            // the null lookup result.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Ingredientes";
        }

        /// <summary>
        /// The false argument is passed to the service unchanged, as in the other read actions
        /// here.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var items = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Retrieves all Ingredientes.
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Retrieves all Ingredientes with Paging and Sorting.
        /// </summary>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Two service calls make up the page: one returns the requested rows, and a separate
            // count using the same where filter fills RowCount, so clients get the total across
            // all pages and not just this page's size.
            IngredientesPagingModel Ingredientess = service.ListaSelAll(startRowIndex, maximumRows, where, order);

            //Total
            Ingredientess.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, Ingredientess, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Retrieves all Ingredientes with complete information.
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Ingredientes> ingredientes = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, ingredientes, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Retrieves all Ingredientes filtered by where and order parameters.
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserts a record and logs the attempt; the response body is the new key as a string, or
        /// error text.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Ingredientes varIngredientes)
        { 
            #region Call Service and Bitacora
            // Invalid input never reaches the service; it is logged as a failed insert and
            // answered with 400.
            if (ModelState.IsValid)
            {
                string id = "-1";
                try
                {
                    // The key comes back as a string and is parsed again for the log entry, e.g.
                    // an Insert result of 15 becomes "15" in the response and 15 in the log.
                    id = Convert.ToString(service.Insert(varIngredientes));

                    #region Bitácora Success
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_InsIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), true, null);
                    serviceBitacora.Insert(bitacora);
                    #endregion

                    #region Return Success
                    return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
                    #endregion
                }
                catch (ServiceException ex)
                {
                    #region Bitácora Errors
                    // The key is logged as 0 because no record was created. Only ServiceException
                    // is caught, so other exceptions skip the log entry and propagate.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    #endregion

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Each error contributes its ErrorMessage, or the exception message when
                // ErrorMessage is empty, such as when a JSON value fails to convert to a property
                // type.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                #region Bitácora Errors
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                #endregion

                #region Return Errors
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
                #endregion
            }
            #endregion
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Ingredientes varIngredientes)
        {
            #region Call Service and Bitacora
            // The route id has to equal the body's Clave; for id 5 with Clave 6 the request goes
            // to the else branch even when the model is valid.
            if (ModelState.IsValid && id == varIngredientes.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varIngredientes));

                    #region Bitácora Success
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), true, null);
                    serviceBitacora.Insert(bitacora);
                    #endregion

                    #region Return Success
                    return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                    #endregion
                }
                catch (ServiceException ex)
                {
                    #region Bitácora Errors
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    #endregion

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // In the id mismatch case ModelState may hold no errors, so this list can be
                // empty: the log message is then an empty string and the 400 body is an empty
                // array.
                var messages = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                #region Bitácora Errors
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIngredientes", new JavaScriptSerializer().Serialize(varIngredientes), false, string.Join(",", messages.ToArray()));
                serviceBitacora.Insert(bitacora);
                #endregion

                #region Return Errors
                return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Deletes by key; the log payload is just the serialized id, so id 7 is logged as "7".
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            #region Call Service and Bitacora
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));

                #region Bitácora Success
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelIngredientes", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
                #endregion

                #region Return Success
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                #endregion
            }
            catch (ServiceException ex)
            {
                #region Bitácora Errors
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelIngredientes", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                #endregion

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            #endregion
        }

        #region Ingredientes
        /// <summary>
        /// Unlike Put, this update takes no route id and skips the model-state check, so whatever
        /// the body holds goes to Update_Datos_Generales. The key logged is the body's Clave.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Ingredientes varIngredientes_Datos_Generales)
        {
            #region Call Service and Bitacora
            string id = "-1";

            try
            {
                id = Convert.ToString(service.Update_Datos_Generales(varIngredientes_Datos_Generales));
                #region Bitácora Success
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varIngredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIngredientes", new JavaScriptSerializer().Serialize(varIngredientes_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
                #endregion
            }
            catch (ServiceException ex)
            {
                #region Bitácora Errors
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varIngredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdIngredientes", new JavaScriptSerializer().Serialize(varIngredientes_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                #endregion
                
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // The success response is built after the try block, which holds no return of its own.
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            #endregion
        }

        /// <summary>
        /// Looks up a single record through the paged query and returns a copy holding only its
        /// general-data fields.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //service
            Ingredientes response_Ingredientes = service.ListaSelAll(1, 1, "Ingredientes.Clave='" + id + "'", "").Ingredientess.First<Ingredientes>();

            //clases
            Ingredientes Ingredientes_Datos_Generales = new Ingredientes()
            {
                Clave = response_Ingredientes.Clave,
                Es_un_ingrediente_de_SMAE = response_Ingredientes.Es_un_ingrediente_de_SMAE,
                Clasificacion = response_Ingredientes.Clasificacion,
                Clasificacion_Clasificacion_Ingredientes = response_Ingredientes.Clasificacion_Clasificacion_Ingredientes,
                Subgrupo = response_Ingredientes.Subgrupo,
                Subgrupo_Subgrupos_Ingredientes = response_Ingredientes.Subgrupo_Subgrupos_Ingredientes,
                Nombre_Ingrediente = response_Ingredientes.Nombre_Ingrediente,
                Ingrediente = response_Ingredientes.Ingrediente,
                Imagen = response_Ingredientes.Imagen,
                Imagen_Zalrimex_File = response_Ingredientes.Imagen_Zalrimex_File,
                Cantidad_sugerida = response_Ingredientes.Cantidad_sugerida,
                Cantidad_Sugerida_Decimal = response_Ingredientes.Cantidad_Sugerida_Decimal,
                Unidad = response_Ingredientes.Unidad,
                Unidad_Unidades_de_Medida = response_Ingredientes.Unidad_Unidades_de_Medida,
                Peso_bruto_redondeado_g = response_Ingredientes.Peso_bruto_redondeado_g,
                Peso_neto_g = response_Ingredientes.Peso_neto_g,
                Estatus = response_Ingredientes.Estatus,
                Estatus_Estatus_Ingredientes = response_Ingredientes.Estatus_Estatus_Ingredientes
            };

            return Request.CreateResponse(HttpStatusCode.OK, Ingredientes_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Creates a new record from a default Ingredientes so the caller gets a fresh key before
        /// filling in data, for example through Put_Datos_Generales.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage IngredientesGenerateID()
        {
            Ingredientes varIngredientesClass = new Ingredientes();

            #region Call Service and Bitacora
            string id = "-1";

            try
            {
                id = Convert.ToString(service.Insert(varIngredientesClass));

                #region Bitácora Success
                // Logged under the GenerateID procedure name even though the call is the same
                // service.Insert used by Post.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT, "sp_IngredientesGenerateID", new JavaScriptSerializer().Serialize(varIngredientesClass), true, null);
                serviceBitacora.Insert(bitacora);
                #endregion
            }
            catch (ServiceException ex)
            {
                #region Bitácora Errors
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_IngredientesGenerateID", new JavaScriptSerializer().Serialize(varIngredientesClass), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                #endregion

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            #endregion
        }
        #endregion Ingredientes

        #region Tunnel
        /// <summary>
        /// Tunnel actions carry no Authorize attribute; the caller's user and password become the
        /// authentication header for the inner request to this API's GetAll route.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // WebClient throws a WebException when the inner request returns a non-success status,
            // so a rejected login or a remote 500 propagates from here instead of being mapped to
            // a response.
            var jsonData = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The downloaded JSON is turned back into objects and serialized again by the JSON
            // formatter, so clients see the same shape as a direct GetAll.
            var items = new JavaScriptSerializer().Deserialize<List<Ingredientes>>(jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Same flow as GetAllTunnel, aimed at the single-record Get route with the id in the query
        /// string.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var jsonData = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var items = new JavaScriptSerializer().Deserialize<Ingredientes>(jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards paging arguments to ListaSelAll and relays the downloaded body unchanged.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // The UTF8 encoding makes the downloaded text decode non-ASCII characters correctly.
            // Where and Order are escaped and appended only when non-empty, so an empty filter
            // sends just the two paging parameters, which fits the defaults of ListaSelAll.
            var jsonData = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            }.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The body is passed through as text with a text/plain content type, not
            // re-serialized, so it keeps the paging model's JSON exactly as received, including
            // RowCount.
            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(jsonData, System.Text.Encoding.UTF8, "text/plain")
            };

            return result;
        }

        /// <summary>
        /// Sends the serialized record to the Post route and returns the remote response body.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Ingredientes emp, string user, string password)
        {
            var client = new System.Net.WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, since assigning Headers would otherwise
            // discard it.
            client.Headers["Content-Type"] = "application/json";
            var js = new JavaScriptSerializer();
            string data = js.Serialize(emp);
            var jsonData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);

            // The remote body is already JSON text, and the formatter serializes it as a string,
            // so the client receives it encoded a second time.
            return Request.CreateResponse(HttpStatusCode.OK, jsonData, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Routes the update by the body's Clave, so the Put action's id check always sees matching
        /// values.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Ingredientes emp, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var js = new JavaScriptSerializer();
            string data = js.Serialize(emp);
            var jsonData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", data);

            return Request.CreateResponse(HttpStatusCode.OK, jsonData, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Sends DELETE with an empty body to the Delete route; the Content-Type header has no body
        /// to describe.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var jsonData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, jsonData, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
