/*
 * Exposes Template_Dashboard_Detail rows over HTTP. Read endpoints pass straight to
 * ITemplate_Dashboard_DetailService. Each write endpoint calls the service, then builds a record
 * with BitacoraHelper.GetBitacora and stores it through ISpartan_Bitacora_SQLService, with a
 * success flag or the error text. Writes that throw ServiceException answer 500 with the message,
 * and invalid models answer 400 with the list of binding errors. The tunnel endpoints take a user
 * and password, get headers from TokenManager, and call this controller's own routes over HTTP at
 * the configured base URL, so they never touch the service directly.
 */
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Template_Dashboard_Detail;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using Zalrimex.Core.Classes.Template_Dashboard_Detail;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Template_Dashboard_DetailController : BaseApiController
    {
        /// <summary>
        /// Passed as the object id to every GetBitacora call in this controller, so all records
        /// written here share this value.
        /// </summary>
        private static int object_id = 40189;
        /// <summary>
        /// Set once in the constructor from the injected instances. Every non-tunnel endpoint goes
        /// through service, and every write endpoint also calls serviceBitacora.Insert after its
        /// service call.
        /// </summary>
        private ITemplate_Dashboard_DetailService service;
          private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL. The route prefix is appended with no separator, so the
        /// configured value needs a trailing slash to form a valid path before
        /// "api/Template_Dashboard_Detail/GetAll".
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it, and each constructor call assigns it the same
        /// constant again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        

        public Template_Dashboard_DetailController(ITemplate_Dashboard_DetailService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
             this.serviceBitacora = bitacoraService;
            // The AppSettings indexer yields null for a missing key, and calling ToString on that
            // throws. The DBBaseURL setting must therefore exist, or the controller cannot be
            // constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Template_Dashboard_Detail";
        }

        /// <summary>
        /// Gets the specified Template_Dashboard_Detail.
        /// </summary>
        /// <param name="id">The Template_Dashboard_Detail id.</param>
        /// <remarks>Response Type : Template_Dashboard_Detail</remarks>
         [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The service result is returned with 200 as it is, so the status does not depend on
            // whether a row was found.
            var  varTemplate_Dashboard_Detail= service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varTemplate_Dashboard_Detail, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets all Template_Dashboard_Detail.
        /// </summary>
        /// <remarks>Response Type : Template_Dashboard_Detail List</remarks>
         [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Template_Dashboard_DetailAll = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_DetailAll, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Gets a page of Template_Dashboard_Detail.
        /// </summary>
        /// <remarks>Response Type : Template_Dashboard_Detail Paging</remarks>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            // Two service calls use the same filter. The first fetches the page, and the second
            // overwrites RowCount with the total number of matches, so a client can size its
            // pager. For example, 35 matches with maximumRows 10 gives four pages.
            var Template_Dashboard_DetailPaging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            Template_Dashboard_DetailPaging.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_DetailPaging, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Gets all Template_Dashboard_Detail.
        /// </summary>
        /// <remarks>Response Type : Template_Dashboard_Detail List</remarks>
         [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Template_Dashboard_DetailAll = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_DetailAll, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Gets all Template_Dashboard_Detail.
        /// </summary>
        /// <remarks>Response Type : Template_Dashboard_Detail List</remarks>
         [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var Template_Dashboard_DetailAll = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_DetailAll, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Saves the specified Template_Dashboard_Detail.
        /// </summary>
        /// <param name="varTemplate_Dashboard_Detail">The Template_Dashboard_Detail.</param>
        /// <remarks>Response Type : Number of result.</remarks>
         [Authorize]
        public HttpResponseMessage Post(Template_Dashboard_Detail varTemplate_Dashboard_Detail)
        {
            // An invalid model skips the service entirely, but a failure record is still written.
            if (ModelState.IsValid)
            {
                // The -1 default is never sent. If Insert throws ServiceException, the method
                // leaves through the catch, and any other exception type propagates out of the
                // action.
                string newId = "-1";
                try
                {
                    // The service result is kept as a string for the response and converted back
                    // to an int for the record, so the record is written only after Insert has
                    // returned.
                    newId = Convert.ToString(service.Insert(varTemplate_Dashboard_Detail));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(newId), BitacoraHelper.TypeSql.INSERT,  "sp_InsTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // The catch covers both calls in the try. A ServiceException from the record
                    // insert after a successful save also lands here, producing a 500 and a
                    // failure record with id 0.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // The body is the new id serialized as a JSON string, for example "42" in quotes
                // rather than the number 42.
                return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
               // Each binding error contributes its message, or its exception's message when the
               // text is empty. The list becomes the 400 body and, joined with commas, the
               // record's error text.
               List<string> errors = (from m in ModelState
                from err in m.Value.Errors
                select err.ErrorMessage != String.Empty
                    ? err.ErrorMessage
                    : err.Exception.Message).ToList();

              // Id 0 goes into the record because no row was created.
              var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), false, string.Join(",", errors.ToArray()));
                    serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }


        }

        /// <summary>
        /// Updates the specified Template_Dashboard_Detail.
        /// </summary>
        /// <param name="id">The Template_Dashboard_Detail id.</param>
        /// <param name="varTemplate_Dashboard_Detail">The Template_Dashboard_Detail.</param>
        /// <remarks>Response Type : Number of rows affected.</remarks>
         [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Template_Dashboard_Detail varTemplate_Dashboard_Detail)
        {
            // The route id must equal Detail_Id in the body. When the model is valid but the ids
            // differ, ModelState holds no errors, so the 400 body is an empty list and the
            // record's error text is an empty string.
            if (ModelState.IsValid && id == varTemplate_Dashboard_Detail.Detail_Id)
            {
                string newId = "-1";
                try
                {
                    // newId holds whatever Update returns, converted to a string, and that value
                    // becomes the 200 body.
                    newId = Convert.ToString(service.Update(varTemplate_Dashboard_Detail));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Unlike Post, failure records here carry the route id, because the target row
                    // is already known.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = (from m in ModelState
                                       from err in m.Value.Errors
                                       select err.ErrorMessage != String.Empty
                                           ? err.ErrorMessage
                                           : err.Exception.Message).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

         [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string newId = "-1";
            try
            {
                // Delete's result becomes the 200 body. The record stores the id itself serialized
                // as JSON, so 7 is stored as the text 7.
                newId = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Unlike Put, there is no ModelState check and no route id. The row is chosen by Detail_Id
        /// in the body, and Update_Datos_Generales decides which fields are written. The record
        /// reuses the full update's procedure name, so both kinds of update carry the same name.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Template_Dashboard_Detail varTemplate_Dashboard_Detail_Datos_Generales)
        {
            string newId = "-1";
            try
            {
                newId = Convert.ToString(service.Update_Datos_Generales(varTemplate_Dashboard_Detail_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTemplate_Dashboard_Detail_Datos_Generales.Detail_Id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTemplate_Dashboard_Detail_Datos_Generales.Detail_Id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTemplate_Dashboard_Detail", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
        }

      [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

       
            // Filters on the int id and asks for one row starting at 1. First throws
            // InvalidOperationException when nothing matches, so an unknown id does not yield a
            // 200.
            Template_Dashboard_Detail varTemplate_Dashboard_Detail = service.ListaSelAll(1, 1, "Template_Dashboard_Detail.Detail_Id='" + id.ToString() + "'", "").Template_Dashboard_Details.First();
            // Only Detail_Id, Row_Number and Columns are copied into a fresh object, so every
            // other property reaches the client at its default value.
            Template_Dashboard_Detail varTemplate_Dashboard_Detail_DatosGeneraless = new Template_Dashboard_Detail();
    varTemplate_Dashboard_Detail_DatosGeneraless.Detail_Id = varTemplate_Dashboard_Detail.Detail_Id;
            varTemplate_Dashboard_Detail_DatosGeneraless.Row_Number = varTemplate_Dashboard_Detail.Row_Number;
            varTemplate_Dashboard_Detail_DatosGeneraless.Columns = varTemplate_Dashboard_Detail.Columns;
    
            return Request.CreateResponse(HttpStatusCode.OK, varTemplate_Dashboard_Detail_DatosGeneraless, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Generate Template_Dashboard_Detail it.
        /// </summary>
        /// <remarks>Response Type : Template_Dashboard_Detail.</remarks>
         [Authorize]
        [HttpGet]
        public HttpResponseMessage Template_Dashboard_DetailGenerateID()
        {
            // An empty object is inserted so the service hands back a new id before any data is
            // entered. The client receives that id as a JSON string.
            Template_Dashboard_Detail varTemplate_Dashboard_Detail = new Template_Dashboard_Detail();
            string newId = "-1";
            try
            {
                newId = Convert.ToString(service.Insert(varTemplate_Dashboard_Detail));
                // The record names sp_Template_Dashboard_DetailGenerateID, which tells these
                // inserts apart from the ones made through Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(newId), BitacoraHelper.TypeSql.INSERT , "sp_Template_Dashboard_DetailGenerateID", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Template_Dashboard_DetailGenerateID", new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Detail), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
        }



        #region Api TUNNEL
        /// <summary>
        /// Gets all Template_Dashboard_Detail Tunnel.
        /// </summary>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Template_Dashboard_Detail List</remarks>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            // Tunnel methods carry no [Authorize]. Instead, the caller's user and password go to
            // TokenManager, and the returned headers authorize the inner call to the [Authorize]
            // GetAll route.
            var webclient = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // WebClient throws WebException on an error status, and nothing here catches it. A
            // failed inner call therefore surfaces as an unhandled exception rather than a relayed
            // status.
            var objApi = webclient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The JSON is parsed into typed objects and then serialized again by the JSON
            // formatter, so the client sees the same shape GetAll produced.
            var emp = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Template_Dashboard_Detail.Template_Dashboard_Detail>>(objApi);

            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets specified Template_Dashboard_Detail.
        /// </summary>
        /// <param name="id">Template_Dashboard_Detail identify."</param>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Template_Dashboard_Detail List</remarks>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            var webclient = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };

            // The id travels in the query string of the inner Get route, and the inner response
            // body is parsed into a single object.
            var objApi = webclient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            var producto = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Template_Dashboard_Detail.Template_Dashboard_Detail>(objApi);

            return Request.CreateResponse(HttpStatusCode.OK, producto, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets specified Template_Dashboard_Detail list Tunnel.
        /// </summary>
        /// <param name="startRowIndex">start rows."</param>
        /// <param name="maximumRows">end rows."</param>
        /// <param name="Where">Filter Where."</param>
        /// <param name="Order">Filter Order."</param>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Template_Dashboard_Detail Paging</remarks>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF8 is set on this client so that non-ASCII text in the inner response decodes
            // correctly. The other tunnel methods keep the WebClient default encoding.
            var webclient = new WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };

            // Where and Order are escaped with Uri.EscapeDataString, and each is left out when
            // null or empty, so the inner ListaSelAll falls back to its empty-string defaults. A
            // filter containing spaces, quotes or ampersands therefore arrives as one parameter
            // value.
            var objApi = webclient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                                     + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));


            // The inner JSON is relayed verbatim as text/plain without being parsed, so the page
            // and RowCount come through exactly as the inner call wrote them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(objApi, Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Saves the specified Template_Dashboard_Detail Tunnel.
        /// </summary>
        /// <param name="emp">The Template_Dashboard_Detail.</param>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Number of result.</remarks>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Template_Dashboard_Detail.Template_Dashboard_Detail emp, string user, string password)
        {

            var webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the inner Post bind the body into its model parameter.
            webclient.Headers["Content-Type"] = "application/json";
            string jsonValue = new JavaScriptSerializer().Serialize(emp);

            // UploadString returns the raw response body, which is already a JSON string such as
            // "42" with its quotes. Wrapping it again yields a JSON string that contains that
            // quoted text, so the client has to unwrap it twice.
            string newId = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonValue);


            return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Update the specified Template_Dashboard_Detail Tunnel.
        /// </summary>
        /// <param name="emp">The Template_Dashboard_Detail.</param>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Number of result.</remarks>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Template_Dashboard_Detail.Template_Dashboard_Detail emp, string user, string password)
        {

            var webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            string jsonValue = new JavaScriptSerializer().Serialize(emp);

            // The route id comes from emp.Detail_Id, so the inner Put's check that the route id
            // and body id match always holds, and only model validation can reject the call.
            string newId = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Detail_Id.ToString()), "PUT", jsonValue);

            return Request.CreateResponse(HttpStatusCode.OK, newId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Delete the specified Template_Dashboard_Detail Tunnel.
        /// </summary>
        /// <param name="id">The Template_Dashboard_Detail id.</param>
        /// <param name="user">User Integration X3."</param>
        /// <param name="password">Password Integration designer."</param>
        /// <remarks>Response Type : Number of rows affected.</remarks>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webclient = new WebClient();
            webclient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webclient.Headers["Content-Type"] = "application/json";
            // The DELETE request carries an empty body, and the id travels only in the query
            // string. The inner Delete's result is relayed with the same double wrapping as in
            // PostTunnel.
            string delId = webclient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, delId, Configuration.Formatters.JsonFormatter);
        }
        #endregion

    }
}
