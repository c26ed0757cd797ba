/*
 * Exposes Web API endpoints that read, page, insert, update and delete Subgrupos_Ingredientes
 * records through the injected ISubgrupos_IngredientesService and answer with JSON. Each write
 * path (Post, Put, Delete, Put_Datos_Generales and the ID generator) calls the service first and
 * then writes an entry through ISpartan_Bitacora_SQLService. That entry marks success, or, when a
 * ServiceException is caught, failure with its message before a 500 is returned. Validation
 * failures in Post and Put are also recorded before a 400 with the collected messages. The Tunnel
 * methods take a user and password, obtain an authentication header and call this same controller
 * over HTTP at an address built from the DBBaseURL setting and ApiControllerUrl, relaying the
 * answer.
 */
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Subgrupos_Ingredientes;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Subgrupos_Ingredientes;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Controlador para los subgrupos de ingredientes
    /// </summary>
    public class Subgrupos_IngredientesController : BaseApiController
    {
        /// <summary>
        /// Objeto id en SPARTAN
        /// </summary>
        private static int object_id = 44721;

        #region "Propiedades"
        /// <summary>
        /// Data access for the subgroups; every endpoint except the Tunnel methods reads or writes
        /// through it directly.
        /// </summary>
        private ISubgrupos_IngredientesService service;
        /// <summary>
        /// Receives one entry per write attempt, success or failure, each tagged with object_id.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Read from the DBBaseURL setting in the constructor; the Tunnel methods prepend it to
        /// ApiControllerUrl with no separator, so the setting must end with a slash for the URL to
        /// form.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by every instance and rewritten with the same value on each
        /// constructor call.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion "Propiedades"

        #region "Constructor"
        /// <summary>
        /// Controlador para recibir las variables del controlador "Subgrupos_IngredientesController"
        /// </summary>
        /// <param name="service">Variable con la referencia del modelo "ISubgrupos_IngredientesService"</param>
        /// <param name="bitacoraService">Variable con la referencia del servicio de bitacora</param>
        public Subgrupos_IngredientesController(ISubgrupos_IngredientesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer yields null for a missing key, so construction throws
            // NullReferenceException unless DBBaseURL is configured.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Subgrupos_Ingredientes";
        }
        #endregion "Constructor"

        #region "Selects"
        /// <summary>
        /// Devuelve de manera individual el subgrupo con el identificador enviado
        /// </summary>
        /// <param name="id">Variable con la key para buscar el subgrupo</param>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // The result is answered with 200 whatever it holds; no not-found response is produced
            // here.
            var objectToReturn = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, objectToReturn, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Devuelve una lista de todos los subgrupos de ingredientes
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            var objectsListToReturn = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, objectsListToReturn, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para hacer el select del mantenimiento. Devuelve una lista paginada de los subgrupos de ingredientes
        /// </summary>
        /// <returns>Subgrupos seleccionados</returns>
        [AuthorizeAttribute]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order texts are passed through unchanged to the service, which decides
            // how they filter and sort the page.
            var objectData = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a second query that counts the rows matching the same where,
            // so a client can size its pager. For example, with 25 matches and maximumRows 10, the
            // page holds the requested slice while RowCount reads 25.
            objectData.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, objectData, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una lista completa de todos los subgrupos de ingredientes
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            var objectsListToReturn = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objectsListToReturn, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Devuelve una lista filtrada y ordenada de los subgrupos de ingredientes
        /// </summary>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as the parameterless GetAll but forwards where and order to the service; Web
            // API selects this overload when both query values are supplied.
            var objectsListToReturn = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objectsListToReturn, Configuration.Formatters.JsonFormatter);
        }
        #endregion "Selects"

        #region "Operations"
        /// <summary>
        /// Metodo para insertar
        /// </summary>
        /// <param name="varSubgrupos_Ingredientes">Variable con el objeto para guardar</param>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Post(Subgrupos_Ingredientes varSubgrupos_Ingredientes)
        {
            // Binding or validation errors on the body keep the request away from the service and
            // send it to the 400 path below.
            if (ModelState.IsValid)
            {
                // Holds -1 only until Insert returns; the catch returns early, so -1 is never sent
                // back.
                string id = "-1";
                try
                {
                    // The service result is taken as the new key. It is turned into a string for
                    // the response and back into an int for the entry, so it must be numeric, or
                    // Convert.ToInt32 throws FormatException, which the ServiceException catch
                    // does not handle.
                    id = Convert.ToString(service.Insert(varSubgrupos_Ingredientes));

                    // The true flag marks success; the entry carries object_id, the new key, the
                    // procedure name and the body as serialized by JavaScriptSerializer.
                    Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), true);
                    serviceBitacora.Insert(bitacoraObj);
                }
                catch (ServiceException Error)
                {
                    // Only ServiceException is handled; any other exception escapes the action.
                    // The failure entry uses key 0 because no row was created, and the message
                    // goes both into the entry and back to the caller with 500.
                    Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), false, Error.Message);
                    serviceBitacora.Insert(bitacoraObj);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, Error.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }

            // Flattens every error under every ModelState key into one list, using the exception
            // message when ErrorMessage is empty, as happens when the body fails to deserialize.
            var errorBadRequest = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            // The same list is joined with commas for the failure entry, so two messages A and B
            // are stored as A,B, while the caller receives them as a JSON array.
            Spartan_Bitacora_SQL bitacoraObjError = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), false, string.Join(",", errorBadRequest.ToArray()));
            serviceBitacora.Insert(bitacoraObjError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errorBadRequest);
        }

        /// <summary>
        /// Metodo para actualizar
        /// </summary>
        /// <param name="id">Variable con la key para buscar el subgrupo a modificar</param>
        /// <param name="varSubgrupos_Ingredientes">Variable con el objeto para guardar</param>
        /// <returns></returns>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put(int id, Subgrupos_Ingredientes varSubgrupos_Ingredientes)
        {
            // A body whose Folio differs from the route id also falls through to the 400 path. In
            // that case ModelState may hold no errors, so the response carries an empty list and
            // the entry an empty message.
            if (ModelState.IsValid && id == varSubgrupos_Ingredientes.Folio)
            {
                string resultado = "-1";

                try
                {
                    // The Update result is returned unchanged as a string with 200.
                    resultado = Convert.ToString(service.Update(varSubgrupos_Ingredientes));

                    // Unlike Post, the route id is recorded on both success and failure, since the
                    // row is addressed by it.
                    Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), true);
                    serviceBitacora.Insert(bitacoraObj);
                }
                catch (ServiceException Error)
                {
                    Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), false, Error.Message);
                    serviceBitacora.Insert(bitacoraObj);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, Error.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }

            var errorBadRequest = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            Spartan_Bitacora_SQL bitacoraObjError = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes), false, string.Join(",", errorBadRequest.ToArray()));
            serviceBitacora.Insert(bitacoraObjError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errorBadRequest);
        }

        /// <summary>
        /// Deletes by key with no body; for the entry payload the id is serialized as a bare JSON
        /// number, so 7 is stored as 7.
        /// </summary>
        [AuthorizeAttribute]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string resultado = "-1";

            try
            {
                // The service result is stringified and returned with 200; a ServiceException is
                // recorded under the same key and turned into 500.
                resultado = Convert.ToString(service.Delete(id));

                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacoraObj);
            }
            catch (ServiceException Error)
            {
                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(id), false, Error.Message);
                serviceBitacora.Insert(bitacoraObj);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, Error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para actualizar los datos generales del subgrupo de ingredientes
        /// </summary>
        /// <param name="varSubgrupos_Ingredientes_Datos_Generales">Variable con el objeto de datos generales por actualizar</param>
        /// <returns></returns>
        [AuthorizeAttribute]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Subgrupos_Ingredientes varSubgrupos_Ingredientes_Datos_Generales)
        {
            string resultado = "-1";

            try
            {
                // Unlike Put, there is no ModelState or route-id check; the key comes only from
                // the body's Folio, which is also the key both entries record.
                resultado = Convert.ToString(service.Update_Datos_Generales(varSubgrupos_Ingredientes_Datos_Generales));

                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSubgrupos_Ingredientes_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes_Datos_Generales), true);
                serviceBitacora.Insert(bitacoraObj);
            }
            catch (ServiceException Error)
            {
                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSubgrupos_Ingredientes_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSubgrupos_Ingredientes", new JavaScriptSerializer().Serialize(varSubgrupos_Ingredientes_Datos_Generales), false, Error.Message);
                serviceBitacora.Insert(bitacoraObj);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, Error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo para obtener la informacion de datos generales del subgrupo de ingredientes
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [AuthorizeAttribute]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reuses the paged query as a lookup: a one-row page filtered on Folio, taking its
            // first row. First throws InvalidOperationException when nothing matches, so an
            // unknown id is never answered with 200.
            Subgrupos_Ingredientes data = service.ListaSelAll(1, 1, "Subgrupos_Ingredientes.Folio='" + id + "'", "").Subgrupos_Ingredientess.First();

            //solo seleccionamos los datos generales de la clase para que los demas datos no aparescan en el Json de respuesta
            Subgrupos_Ingredientes dataReturn = new Subgrupos_Ingredientes();
            dataReturn.Folio = data.Folio;
            dataReturn.Nombre = data.Nombre;
            dataReturn.Clasificacion = data.Clasificacion;
            dataReturn.Clasificacion_Clasificacion_Ingredientes = data.Clasificacion_Clasificacion_Ingredientes;
            
            return Request.CreateResponse(HttpStatusCode.OK, dataReturn, Configuration.Formatters.JsonFormatter);
        }
        #endregion "Operations"

        /// <summary>
        /// Metodo para generar un nuevo ID
        /// </summary>
        /// <returns>ID generado</returns>
        [AuthorizeAttribute]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Subgrupos_IngredientesGenerateID()
        {
            // Inserting a blank object makes the service create a row and return its key; the row
            // holds only the defaults of a new Subgrupos_Ingredientes.
            Subgrupos_Ingredientes tabla = new Subgrupos_Ingredientes();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(tabla));

                // The returned key must parse as int for the entry; the payload recorded is the
                // blank object as serialized.
                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Subgrupos_IngredientesGenerateID", new JavaScriptSerializer().Serialize(tabla), true);
                serviceBitacora.Insert(bitacoraObj);
            }
            catch (ServiceException Error)
            {
                Spartan_Bitacora_SQL bitacoraObj = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Subgrupos_IngredientesGenerateID", new JavaScriptSerializer().Serialize(tabla), false, Error.Message);
                serviceBitacora.Insert(bitacoraObj);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, Error.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region WS
        /// <summary>
        /// Forwards to this controller's GetAll over HTTP. It carries no AuthorizeAttribute itself,
        /// so access is decided by the inner call, which sends the header TokenManager builds from
        /// user and password.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            // Assigning Headers replaces the whole collection, so anything set earlier would be
            // lost; the later tunnels set Content-Type after this assignment for that reason.
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // A failing remote call raises WebException from DownloadString, which is not caught
            // here.
            string result = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The JSON is parsed into objects and serialized again by the JSON formatter, so the
            // reply uses this API's formatting rather than the raw text.
            List<Subgrupos_Ingredientes> dataReturn = serializer.Deserialize<List<Subgrupos_Ingredientes>>(result);

            return Request.CreateResponse(HttpStatusCode.OK, dataReturn, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended without escaping, which an int does not need.
            string result = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Subgrupos_Ingredientes dataReturn = serializer.Deserialize<Subgrupos_Ingredientes>(result);

            return Request.CreateResponse(HttpStatusCode.OK, dataReturn, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 is set only in this tunnel, so accented text in the page decodes correctly; the
            // other tunnels keep WebClient's default encoding.
            httpRequest.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are URL-escaped and left out when null or empty, so ListaSelAll
            // falls back to its empty-string defaults. For example, Where "Nombre = 1" travels as
            // Nombre%20%3D%201.
            string result = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The page JSON is passed through as text/plain without being parsed, unlike the other
            // tunnels.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(result, System.Text.Encoding.UTF8, "text/plain") };
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Subgrupos_Ingredientes emp, string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment above so it is not discarded; it lets the inner
            // Post bind the JSON body.
            httpRequest.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);

            // The inner response body is already JSON, yet it is returned as a string, so it is
            // encoded a second time. For example, an inner reply of "12" reaches the caller as
            // "\"12\"".
            string result = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Subgrupos_Ingredientes emp, string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();
            var json = serializer.Serialize(emp);

            // Folio doubles as the query Id, which satisfies the id-equals-Folio check in Put.
            string result = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient httpRequest = new System.Net.WebClient();
            httpRequest.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            httpRequest.Headers["Content-Type"] = "application/json";

            // DELETE is sent through UploadString with an empty body; the key travels only in the
            // query string.
            string result = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
