/*
 * Exposes REST actions over Detalle_Platillos records. The authorized actions read through
 * IDetalle_PlatillosService and return JSON. Every write attempt (insert, update, delete) also
 * stores a log entry through ISpartan_Bitacora_SQLService, built by BitacoraHelper.GetBitacora.
 * The tunnel actions take a user and password, obtain an authentication header from TokenManager,
 * and call this same controller's routes over HTTP at baseApi plus ApiControllerUrl. Both of those
 * values are set in the constructor, so any tunnel call depends on the configured base URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Net.Mail;
using System.Configuration;
using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Detalle_Platillos;
using Zalrimex.Services.Detalle_Platillos;

using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;


using oAuth.WebAPI.Consumer;

using Zalrimex.Core.Exceptions.Service;
using System.ComponentModel.DataAnnotations;

using oAuth.WebApi.Helpers;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Dependencies arrive through the constructor; any number of instances share the static
    /// ApiControllerUrl and object_id.
    /// </summary>
    public class Detalle_PlatillosController : BaseApiController
    {
         /// <summary>
         /// Every read and write on the records goes through this service; the controller adds no
         /// caching or transformation beyond Get_Datos_Generales.
         /// </summary>
         private IDetalle_PlatillosService service;
         /// <summary>
         /// Receives one log entry per write attempt, on success, failure and validation rejection
         /// alike.
         /// </summary>
         private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Root address read from configuration, used only as the prefix of the tunnel URLs.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Para obtener el url en formato string
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Constructor del controlador
        /// </summary>
        /// <param name="service"></param>
        /// <param name="bitacoraService"></param>
         public Detalle_PlatillosController(IDetalle_PlatillosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent the indexer yields null and ToString throws, so the
            // controller cannot be built at all.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // No slash is inserted between baseApi and this route, so the configured base must end
            // with a separator for the tunnel URLs to form correctly.
            ApiControllerUrl = "api/Detalle_Platillos";
        }

       
        /// <summary>
        /// Passed unchanged as the object identifier on every log entry this controller writes.
        /// </summary>
        private static int object_id = 44553;
        #region "Weltazo Generator"
        // GET api/Detalle_Platillos
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is returned with status 200 whatever the service hands back; no not-found
            // branch exists here.
            var obj = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }
        
        // GET ALL api/Detalle_Platillos
        /// <summary>
        /// Query
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Same false flag as Get, returning the full set unfiltered.
            var list = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }
        

        // GET api/Detalle_Platillos/ListaSelAll
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="where"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // One page is fetched with the caller's filter and order, e.g. startRowIndex 1 and
            // maximumRows 10.
            var list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is counted with the same filter and written over RowCount, so a client can
            // compute the page count, e.g. 35 rows at 10 per page gives 4 pages.
            list.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }
                
        // GET ALL api/Detalle_Platillos
        /// <summary>
        /// Query
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same false flag as GetAll but through the service's complete selection.
            var list = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
            
        }
         
        // GET ALL api/Detalle_Platillos/Where/Order
        /// <summary>
        /// Query
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings are handed to the service as given.
            var list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);

        }

        
        // POST api/Detalle_Platillos
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="varDetalle_Platillos"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Detalle_Platillos varDetalle_Platillos)
        {


            // Validation results come from model binding before the action runs; an invalid body
            // never reaches the service.
            if (ModelState.IsValid)
            {
                // Replaced by the insert result before the success response; on a ServiceException
                // the method returns earlier.
                var Mnsj = "-1";

                try
                {
                    // The result is later parsed with Convert.ToInt32 for the log, so it must be
                    // numeric; only ServiceException is caught, so a parse failure escapes this
                    // handler.
                    Mnsj = Convert.ToString(service.Insert(varDetalle_Platillos));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Mnsj), BitacoraHelper.TypeSql.INSERT,
                    "sp_InsDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), true, null);

                    // The log entry is written only after the insert call returned, with the new
                    // key as its record id.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // No key exists after a failed insert, so the log entry uses record id 0.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), true, null);

                    serviceBitacora.Insert(bitacora);
                   // The service message is returned as the body of a 500 response.
                   return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // The body is the insert result as a JSON string, not the saved entity.
                return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model error contributes its message, or the message of its exception when
                // the text is empty.
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                // The rejected body is logged with a false flag and the errors joined by commas.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), false, String.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(bitacora);

                 // The client receives the same error list as a 400 body.
                 return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        
        // PUT api/Detalle_Platillos?Id=1
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varDetalle_Platillos"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Platillos varDetalle_Platillos)
        {

            // The route id must equal the body's Folio; a mismatch on an otherwise valid model
            // also falls to the 400 branch, where the error list is then empty, e.g. id 5 with
            // Folio 7.
            if (ModelState.IsValid && id == varDetalle_Platillos.Folio)
            {
                var Mnsj = "-1";

                try
                {
                    // The service's update result becomes the response text.
                    Mnsj = Convert.ToString(service.Update(varDetalle_Platillos));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                   "sp_UpdDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), true, null);

                    serviceBitacora.Insert(bitacora);


                }
                catch (ServiceException e)
                {
                    // Failures are logged with a false flag and the exception message before the
                    // 500 response.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), false, e.Message);

                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
            }

            else
            {
                // Built the same way as in Post, so mismatched ids yield an empty list.
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos), false, String.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(bitacora);

               

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }

        }

        /// <summary>
        /// Delete performs no model validation; the id alone drives the service call and the log
        /// entry.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var Mnsj = "-1";

            try
            {
                // The log data is the serialized id rather than an entity.
                Mnsj = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
               "sp_DelDetalle_Platillos", new JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(bitacora);


            }
            catch (ServiceException e)
            {
                // A failed delete is logged with the id, a false flag and the service message.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                "sp_DelDetalle_Platillos", new JavaScriptSerializer().Serialize(id), false, e.Message);

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            // The response body is the delete result as a string.
            return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }
        
        // PUT api/Detalle_Platillos
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="varDetalle_Platillos_Datos_Generales"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Platillos varDetalle_Platillos_Datos_Generales)
        {
                 // Unlike Put, no model validation or id comparison happens; the record is
                 // identified only by the body's Folio.
                 var Mnsj = "-1";

                try
                {
                    // Only the general-data update of the service is called, so fields outside
                    // that group are left to the service's handling.
                    Mnsj = Convert.ToString(service.Update_Datos_Generales(varDetalle_Platillos_Datos_Generales));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos_Datos_Generales), true, null);

                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException e)
                {
                    // Failures are logged under the body's Folio with the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Platillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdDetalle_Platillos", new JavaScriptSerializer().Serialize(varDetalle_Platillos_Datos_Generales), false, e.Message);

                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }
        
        // GET api/Detalle_Platillos Datos_Generales
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // A one-row page filtered on Folio is requested; First throws
            // InvalidOperationException when no record matches, and nothing here catches it.
            Detalle_Platillos obj = service.ListaSelAll(1, 1, "Detalle_Platillos.Folio='" + id.ToString()+"'",string.Empty).Detalle_Platilloss.First();
            // Only the listed fields are copied to a fresh object, so every other property goes
            // out with its default value.
            Detalle_Platillos objR = new Detalle_Platillos();
            			objR.Folio = obj.Folio;
			objR.Cantidad = obj.Cantidad;
			objR.Unidad = obj.Unidad;
			objR.Ingrediente = obj.Ingrediente;
			objR.Ingrediente_Ingredientes = obj.Ingrediente_Ingredientes;
			objR.Unidad_SMAE = obj.Unidad_SMAE;
			objR.Porciones = obj.Porciones;
			objR.Texto_para_mostrar = obj.Texto_para_mostrar;


            return Request.CreateResponse(HttpStatusCode.OK, objR, Configuration.Formatters.JsonFormatter);          
        }
         
        // GET api/Detalle_Platillos/GenerateID
        /// <summary>
        /// Insert inicial
        /// </summary>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_PlatillosGenerateID()
        {
            // A blank entity is inserted so the service assigns a new key, which the client then
            // uses for later updates.
            Detalle_Platillos varDetalle_Platillos =new Detalle_Platillos();
             var Mnsj = "-1";
            try{
                Mnsj = Convert.ToString(service.Insert(varDetalle_Platillos));
                // The returned key must parse as an integer for the log entry, as in Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Mnsj), BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_PlatillosGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Platillos), true, null);
               
               serviceBitacora.Insert(bitacora);
             }
             catch (ServiceException e)
             {
                // Failure logging uses record id 0 because no key was assigned.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_Detalle_PlatillosGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Platillos), true, null);
               
               serviceBitacora.Insert(bitacora);
               return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
             }  

            // The body is the new key as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #region "Weltazo Generator Tunnel"
        /// <summary>
        /// Tunnel actions carry no Authorize attribute; they build credentials from the query's
        /// user and password and call this controller's authorized routes over HTTP.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The header from TokenManager is attached to every request the client sends.
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient { Headers = headers };

            // The call blocks until the remote GetAll answers; the JSON is deserialized into
            // entities and then serialized again for the reply.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var serializer = new JavaScriptSerializer();

            // Deserialize the object back into the entity
            List<Detalle_Platillos> p = serializer.Deserialize<List<Detalle_Platillos>>(json);


            return Request.CreateResponse(HttpStatusCode.OK, p, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient { Headers = headers };

            // The id is appended as a query string to the remote Get route.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var serializer = new JavaScriptSerializer();

            // Deserialize the object back into the entity
            Detalle_Platillos p = serializer.Deserialize<Detalle_Platillos>(json);

            return Request.CreateResponse(HttpStatusCode.OK, p, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            // UTF8 is set here so non-ASCII text in the downloaded JSON is decoded correctly.
            WebClient client = new WebClient { Headers = headers, Encoding = System.Text.Encoding.UTF8 };


            // Where and Order are escaped and left out entirely when empty, e.g. Where empty and
            // Order "Folio" adds only an escaped Order parameter.
            string json = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );

            // The remote JSON is passed through as text/plain without deserialization, so RowCount
            // and the page reach the client as the remote sent them.
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain");

            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Platillos emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient { Headers = headers };
            // The remote Post expects a JSON body, so the content type is set before the upload.
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The remote response text is wrapped again as a JSON string in this reply.
            string Mnsj = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Platillos emp, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient { Headers = headers };
            client.Headers["Content-Type"] = "application/json";
            string json = new JavaScriptSerializer().Serialize(emp);
            // The route id is taken from emp.Folio, so the remote Put's id check passes whenever
            // Folio is set.
            string Mnsj = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var headers = TokenManager.GetAuthenticationHeader(user, password);

            WebClient client = new WebClient { Headers = headers };
            // The content type is set although the body sent is empty.
            client.Headers["Content-Type"] = "application/json";

            // An empty string is uploaded as the body because UploadString requires one; the id
            // travels in the query.
            string Mnsj = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, Mnsj, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
