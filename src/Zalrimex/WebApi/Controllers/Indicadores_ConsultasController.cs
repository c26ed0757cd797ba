/*
 * Handles HTTP create, read, update and delete actions for Indicadores_Consultas records by
 * passing each one to the injected IIndicadores_ConsultasService and returning its result with the
 * JSON formatter. Every write action (insert, update, partial update, delete, generate ID) then
 * builds a Spartan_Bitacora_SQL entry with BitacoraHelper.GetBitacora and stores it through the
 * second injected service, on both the success and the failure path. The "Tunnel" actions take a
 * user and password, get headers from TokenManager, and call this same controller's routes over
 * HTTP with WebClient, using the DBBaseURL app setting plus ApiControllerUrl. They then relay the
 * remote response. The constructor sets baseApi and the static ApiControllerUrl, which those
 * tunnel actions read.
 */
using oAuth.WebApi;
using oAuth.WebApi.Controllers;
using oAuth.WebApi.Helpers;
using oAuth.WebApi.Providers;
using oAuth.WebAPI.Consumer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Indicadores_Consultas;
using System.Web.Http.ModelBinding;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Indicadores_Consultas Controller Api Rest 
    /// </summary>
    /// <list type="table">
    /// <listheader>
    ///        <date>15/06/2016</date>
    ///        <description>
    ///            This code is used as model.
    ///            Is a principal api rest of the class Indicadores_Consultas.
    ///        </description>
    /// </listheader>
    /// </list>
    public class Indicadores_ConsultasController : BaseApiController
    {
        
        /// <summary>
        /// Passed as the second argument to every BitacoraHelper.GetBitacora call in this
        /// controller. Because it is static, all instances share the one value.
        /// </summary>
        private static int object_id = 44406;
        /// <summary>
        /// Performs every data operation for the entity: reads, paging, insert, update, partial
        /// update and delete.
        /// </summary>
        private Zalrimex.Services.Indicadores_Consultas.IIndicadores_ConsultasService service;
        /// <summary>
        /// Only its Insert method is used here, to store the entries that
        /// BitacoraHelper.GetBitacora builds after each write.
        /// </summary>
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL taken from configuration. The tunnel actions join it directly to
        /// ApiControllerUrl with no separator, so it must end with "/" for the joined URL to be
        /// valid.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static and reset to the same literal on each construction. The tunnel actions append
        /// route names to it, for example "api/Indicadores_Consultas/GetAll".
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Indicadores_ConsultasController(Zalrimex.Services.Indicadores_Consultas.IIndicadores_ConsultasService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so a missing DBBaseURL makes ToString()
            // throw and the controller cannot be constructed.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Indicadores_Consultas";
        }

        // GET api/</summary>
        /// Get Action
        /// </list>
        /// <returns>Indicadores_Consultas</returns>
        /// <name>Get</name>
        /// <date>15/06/2016</date>
        [Authorize()]
        public HttpResponseMessage Get(int id)
        {
           
            
           // The second argument is false, as in the other read calls. Whatever GetByKey returns
           // is sent with 200 OK; no not-found check is made here.
           Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas var_Indicadores_Consultas = service.GetByKey(id, false);
           return Request.CreateResponse(HttpStatusCode.OK, var_Indicadores_Consultas, Configuration.Formatters.JsonFormatter); 
        }

        // SELALL api///
        /// GET All Action
        /// </list>
        /// <returns>List of Indicadores_Consultas</returns>
        /// <name>GetAll</name>
        /// <date>15/06/2016</date>
        [Authorize()]
        public HttpResponseMessage GetAll()
        {
            // Returns the unfiltered result of SelAll with the same false flag that the
            // single-record read uses.
            IList<Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas> lstIndicadores_Consultas = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstIndicadores_Consultas, Configuration.Formatters.JsonFormatter);
        }

/// ListaSelAll api///
       /// GET LISTALLAll Action
       /// </list>
       /// <param name="startRowIndex">startRowIndex</param>
       /// <param name="maximumRows">maximumRows</param>
       /// <param name="where">Where</param>
       /// <param name="order">Order</param>
       /// <returns>List of Indicadores_Consultas</returns>
       /// <name>GetAll</name>
       /// <date>06/06/2014</date>
       [Authorize()]
       [HttpGet()]
       public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
       {
           // Fetches one page of rows that match the where and order strings, which are passed
           // through unchanged.
           Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_ConsultasPagingModel lstIndicadores_Consultas = service.ListaSelAll(startRowIndex, maximumRows, where, order);

           // A second service call with the same where string overwrites RowCount. The client
           // therefore receives the total number of matching rows along with the current page,
           // which it needs for paging controls.
           lstIndicadores_Consultas.RowCount = service.ListaSelAllCount(where);

           return Request.CreateResponse(HttpStatusCode.OK, lstIndicadores_Consultas, Configuration.Formatters.JsonFormatter);
       }
        /// SELALLComplete api///
        /// GET All Complete Action
        /// </list>
        /// <returns>List of Indicadores_Consultas</returns>
        /// <name>GetAllComplete</name>
        /// <date>15/06/2016</date>
        [Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but it calls SelAllComplete, so the service decides what extra
            // data the records carry.
            IList<Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas> lstIndicadores_Consultas = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstIndicadores_Consultas, Configuration.Formatters.JsonFormatter);
        }
        /// SELALLWHERE api///
        /// GET All Where Action
        /// </list>
        /// <param name="where">condicion</param>
        /// <param name="order">ordenamiento</param>
        /// <returns>List of Indicadores_Consultas</returns>
        /// <name>GetAll</name>
        /// <date>06/06/2014</date>
        [Authorize()]
        public HttpResponseMessage GetAll(String where, String order)
        {
            // Overload of GetAll that forwards the caller's where and order text to the service as
            // they are.
            IList<Zalrimex.Core.Classes.Indicadores_Consultas.Indicadores_Consultas> lstIndicadores_Consultas = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstIndicadores_Consultas, Configuration.Formatters.JsonFormatter);
        }
         /// INSERT api///
        /// POST Insert Action
        /// </list>
        /// <param name="Indicadores_Consultas">Indicadores_Consultas variable</param>
        /// <returns>List of Indicadores_Consultas</returns>
        /// <name>Insert</name>
        /// <date>15/06/2016</date>
        [Authorize()]
        public HttpResponseMessage Post(Indicadores_Consultas varIndicadores_Consultas)
        {
            // Placeholder that the service result replaces before the 200 response is built.
            string oResult = "-1";

            Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = null;

            // Model binding has already validated the posted body. An invalid body skips the
            // insert and goes to the 400 branch below.
            if (ModelState.IsValid)
            {

                try
                {
                    // The service result is stored as a string. The log call below parses it back
                    // with Convert.ToInt32, so a non-numeric result throws FormatException, which
                    // the ServiceException catch does not handle.
                    oResult = Convert.ToString(service.Insert(varIndicadores_Consultas));

                    // Success entry: it records the new key, the insert type, the procedure name
                    // and the JSON of the posted object, with flag true and no message.
                    oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        Convert.ToInt32(oResult),
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        true,
                        null);
                    // This call is inside the try block. A ServiceException thrown while storing
                    // the log entry is caught below, so the client gets a 500 even though the
                    // record was already inserted.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException exSer)
                {
                    //agregando a la bitacora
                    oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        true,
                        null);
                    // No key exists after a failed insert, so the entry uses 0 as the record key.
                    // The exception message goes back to the client with status 500.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    //enviando error
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exSer.Message);
                }
                // Returns the new key as a JSON string, for example "15".
                return Request.CreateResponse(HttpStatusCode.OK, oResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of all ModelState entries into one list. An error with an
                // empty ErrorMessage contributes its Exception's message instead, which covers
                // cases such as a value that could not be converted during binding.
                List<String> listaResult = ModelState.SelectMany(m => m.Value.Errors
                                       .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)
                                       .ToList()).ToList();
                //agregando a la bitacora
                oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        false,
                        string.Join(",", listaResult.ToArray()));
                // Failure entry with flag false. The validation messages are joined with commas,
                // so errors "A" and "B" are stored as "A,B".
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                // The same message list goes back to the client as a JSON array with status 400.
                return Request.CreateResponse(HttpStatusCode.BadRequest, listaResult);
            }
        }

        /// UPDATE api///
       /// PUT UPDATE Action
       /// </list>
       /// <param name="Id">Identificador</param>
       /// <param name="Indicadores_Consultas">Indicadores_Consultas variable</param>
       /// <returns>List of Indicadores_Consultas</returns>
       /// <name>UPDATE</name>
       /// <date>15/06/2016</date>
       [Authorize()]
       [HttpPut()]
       public HttpResponseMessage Put(int id, Indicadores_Consultas varIndicadores_Consultas)
       {
           // Placeholder that service.Update's result replaces on success.
           string oResult = "-1";
           Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = null;
           // The route id must equal the body's Clave. With id 5 and Clave 7 and an otherwise
           // valid model, the else branch runs, but ModelState holds no errors, so the client gets
           // 400 with an empty list.
           if (ModelState.IsValid && id == varIndicadores_Consultas.Clave)
            {
                try
                {
                    // The update result is converted to a string and returned as is. Unlike Post,
                    // it is not parsed as a number.
                    oResult = Convert.ToString(service.Update(varIndicadores_Consultas));
                    //agregando a la bitacora
                    oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                         Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        true,
                        null);
                    // The success entry uses the route id, which the check above has matched to
                    // the body's key.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                }
                catch (ServiceException exSer)
                {
                    //agregando a la bitacora
                    oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        false,
                        exSer.Message);
                    // Failure entry with flag false and the service exception's message. The
                    // client then receives that message with status 500.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    //enviando error
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, exSer.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, oResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post: an empty ErrorMessage falls back to the
                // Exception's message.
                List<String> listaResult = ModelState.SelectMany(m => m.Value.Errors
                                       .Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message)
                                       .ToList()).ToList();
                //agregando a la bitacora
                oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                        object_id,
                        id,
                        BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdIndicadores_Consultas",
                        new JavaScriptSerializer().Serialize(varIndicadores_Consultas),
                        false,
                        string.Join(",", listaResult.ToArray()));
                // Logs the rejected update against the route id, with the joined validation
                // messages.
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.BadRequest, listaResult);
            }
           
       }

       /// <summary>
       /// Delete takes only the key, so the payload logged for it is the serialized id; id 12 is
       /// stored as "12".
       /// </summary>
       [Authorize()]
       [HttpDelete]
       public HttpResponseMessage Delete(int id)
       {
           string oResult = "-1";
           Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = null;
           try
           {
               // The result of service.Delete is returned to the client as a string inside the 200
               // response.
               oResult = Convert.ToString(service.Delete(id));
               //agregando a la bitacora
               oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                    Request,
                   object_id,
                   id,
                   BitacoraHelper.TypeSql.DELETE,
                   "sp_DelIndicadores_Consultas",
                   new JavaScriptSerializer().Serialize(id),
                   true,
                   null);
               // The log entry is written only after the delete call has returned without an
               // exception.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
           }
           catch (ServiceException exSer)
           {
               //agregando a la bitacora
               oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                   Request,
                   object_id,
                   id,
                   BitacoraHelper.TypeSql.DELETE,
                   "sp_DelIndicadores_Consultas",
                   new JavaScriptSerializer().Serialize(id),
                   false,
                   exSer.Message);
               // Failure entry for the delete, carrying the exception message, before the 500
               // response.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
               //enviando error
               return Request.CreateResponse(HttpStatusCode.InternalServerError, exSer.Message);
           }
           // Returns the delete result as a JSON string.
           return Request.CreateResponse(HttpStatusCode.OK, oResult, Configuration.Formatters.JsonFormatter);
       }

       /// UPDATE_Datos_Generales api///
       /// PUT UPDATE_Datos_Generales Action
       /// </list>
       /// <param name="Indicadores_Consultas">Indicadores_Consultas variable</param>
       /// <returns>String</returns>
       /// <name>Indicadores_Consultas</name>
       /// <date>15/06/2016</date>
       [Authorize()]
       [HttpPut()]
       public HttpResponseMessage Put_Datos_Generales(Indicadores_Consultas varIndicadores_Consultas_Datos_Generales)
       {
           // Placeholder that the partial update's result replaces.
           string oResult = "-1";
           try
           {
               // Neither ModelState nor a route id is checked here. The record to update is
               // identified only by the body's Clave, which the service receives together with the
               // rest of the object.
               oResult = Convert.ToString(service.Update_Datos_Generales(varIndicadores_Consultas_Datos_Generales));
               //agregando a la bitacora
               Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                        Request,
                       object_id,
                       varIndicadores_Consultas_Datos_Generales.Clave,
                       BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdIndicadores_Consultas",
                       new JavaScriptSerializer().Serialize(varIndicadores_Consultas_Datos_Generales),
                       true,
                       null);
               // The entry is logged as an UPDATE under the same procedure name as the full
               // update, keyed by the body's Clave.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
           }
           catch (ServiceException exSer)
           {
               //agregando a la bitacora
               Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                       Request,
                       object_id,
                       varIndicadores_Consultas_Datos_Generales.Clave,
                       BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdIndicadores_Consultas",
                       new JavaScriptSerializer().Serialize(varIndicadores_Consultas_Datos_Generales),
                       false,
                       exSer.Message);
               // Failure entry for the partial update, with flag false and the exception message.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
               //enviando error
               return Request.CreateResponse(HttpStatusCode.InternalServerError, exSer.Message);
           }
           // Returns the partial update's result as a JSON string.
           return Request.CreateResponse(HttpStatusCode.OK,oResult, Configuration.Formatters.JsonFormatter);
       }

       /// GET_Datos_Generales api///
       /// GET UPDATE_Datos_Generales Action
       /// </list>
       /// <returns>Response</returns>
       /// <name>Indicadores_Consultas</name>
       /// <date>15/06/2016</date>
       [Authorize()]

       public HttpResponseMessage Get_Datos_Generales(int id)
       {
           
           // Reads a page of size 1 filtered on Clave. Id 7 produces the filter
           // "Indicadores_Consultas.Clave='7'". First() throws InvalidOperationException when no
           // row matches, so an unknown id does not produce a normal response.
           Indicadores_Consultas var_Indicadores_Consultas = service.ListaSelAll(1, 1, "Indicadores_Consultas.Clave='" + id.ToString() + "'","").Indicadores_Consultass.First();
           // A new object is built so the response carries only the general-data fields; every
           // other property keeps its default value.
           Indicadores_Consultas var_Indicadores_Consultas_Datos_Generales = new Indicadores_Consultas();
           // Only Clave and Nombre are copied across. Any field added to the general-data view
           // must be copied here as well.
           var_Indicadores_Consultas_Datos_Generales.Clave = var_Indicadores_Consultas.Clave;
           var_Indicadores_Consultas_Datos_Generales.Nombre = var_Indicadores_Consultas.Nombre;
           
           // Returns the trimmed object with status 200.
           return Request.CreateResponse(HttpStatusCode.OK, var_Indicadores_Consultas_Datos_Generales, Configuration.Formatters.JsonFormatter);          
       
       }

       /// GENERATE ID api///
       /// POST Insert Action
       /// </list>
       /// <returns>List of Indicadores_Consultas</returns>
       /// <name>Insert</name>
       /// <date>15/06/2016</date>
       [Authorize()]
       [HttpGet]
       public HttpResponseMessage Indicadores_ConsultasGenerateID()
       {
           // The empty initializer leaves every property at its default, so the service inserts a
           // blank record and produces its key.
           Indicadores_Consultas var_Indicadores_Consultas = new Indicadores_Consultas
           {   
           };

           // Placeholder that the service's returned key replaces on success.
           string oResult = "-1";

           try
           {   
               // Performs the same Insert call as Post, but with the blank object. The returned
               // key is what this action hands back to the client.
               oResult = Convert.ToString(service.Insert(var_Indicadores_Consultas));
               //agregando a la bitacora
               Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                     Request,
                     object_id,
                     Convert.ToInt32(oResult),
                     BitacoraHelper.TypeSql.INSERT,
                     "sp_Indicadores_ConsultasGenerateID",
                     new JavaScriptSerializer().Serialize(var_Indicadores_Consultas),
                     true,
                     null);
               // The success entry uses the generate-ID procedure name and the JSON of the blank
               // object, so it can be told apart from inserts made through Post.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
           }
           catch (ServiceException ex)
           {   
               //Bitacora
               Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(
                     Request,
                     object_id,
                     0,
                     BitacoraHelper.TypeSql.INSERT,
                     "sp_Indicadores_ConsultasGenerateID",
                     new JavaScriptSerializer().Serialize(var_Indicadores_Consultas),
                     true,
                     null);
               // The failure entry uses key 0 because no key was produced.
               serviceBitacora.Insert(oSpartan_Bitacora_SQL);
               // Sends the service exception's message with status 500.
               return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
           }
           return Request.CreateResponse(HttpStatusCode.OK, oResult, Configuration.Formatters.JsonFormatter);

       }

       /// GETALL Tunel api///
       /// GET GetAllTunel Action
       /// </list>
       /// <returns>List of Indicadores_Consultas</returns>
       /// <name>GetAll</name>
       /// <date>06/06/2014</date>
       [HttpGet()]
       public HttpResponseMessage GetAllTunnel(string user, string password)
       {
           // Each tunnel call creates its own WebClient. A non-success status from the remote call
           // throws a WebException, which is not caught here.
           WebClient oWebClient = new WebClient();
           // Assigning Headers replaces the whole collection with the headers TokenManager builds
           // from the caller's user and password.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);          
           // Targets the GetAll action of this same controller.
           string controlador = ApiControllerUrl + "/GetAll"; // Controlador al que consultare          
           // The URL is a plain join, so it is "{DBBaseURL}api/Indicadores_Consultas/GetAll".
           string jsonString = oWebClient.DownloadString(baseApi + controlador);
           JavaScriptSerializer oSerializer = new JavaScriptSerializer();
           // The remote JSON is deserialized into a typed list so that the JSON formatter can
           // write it out again.
           List<Indicadores_Consultas> result = oSerializer.Deserialize<List<Indicadores_Consultas>>(jsonString);
           // Returns the re-serialized list with status 200.
           return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
       }

       /// GET Tunel api///
       /// GET Tunel Action
       /// </list>
       /// <returns>Indicadores_Consultas</returns>
       /// <name>Get</name>
       /// <date>11/06/2014</date>
       [HttpGet()]
       public HttpResponseMessage GetTunnel(int id, string user, string password)
       {
           // Same pattern as GetAllTunnel, but for a single record.
           WebClient oWebClient = new WebClient();
           // The header collection is built from the caller's user and password, as in the other
           // tunnel actions.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
           // The id is placed in the query string, for example ".../Get?id=3", which matches the
           // Get(int id) action above.
           string jsonString = oWebClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
           JavaScriptSerializer oSerializer = new JavaScriptSerializer();
           // Deserialized into a single record before being sent back through the JSON formatter.
           Indicadores_Consultas result = oSerializer.Deserialize<Indicadores_Consultas>(jsonString);
           // Returns the record with status 200.
           return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
       }

       /// ListAll Tunel api///  
       /// GET LISTAll Tunel Action
       /// </list>       
       /// <returns>PagingModel</returns>
       /// <name>ListaSelAll</name>
       /// <date>06/06/2014</date>
       /// <param name="startRowIndex">startRowIndex</param>
       /// <param name="maximumRows">maximumRows</param>
       /// <param name="Where">Where</param>
       /// <param name="Order">Order</param>
       [HttpGet()]
       public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
       {
           // Paging version of the tunnel. Unlike the other tunnel actions, it passes the remote
           // body through without deserializing it.
           WebClient oWebClient = new WebClient();
           // The header collection is built from the caller's user and password.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
           // Makes DownloadString decode the remote response as UTF-8, so non-ASCII text in the
           // page arrives intact.
           oWebClient.Encoding = System.Text.Encoding.UTF8; 
           // Where and Order are added only when they are non-empty, and each is escaped with
           // Uri.EscapeDataString. A Where of "Clave=3" becomes "&Where=Clave%3D3", which keeps
           // its "=" from splitting the query.
           string jsonString = oWebClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString()
                                                        + "&maximumRows=" + maximumRows.ToString()
                                                        + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                                                        + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
           // The response is built by hand instead of with CreateResponse, so the JSON text is not
           // re-encoded.
           HttpResponseMessage oResult = new HttpResponseMessage(HttpStatusCode.OK);
           // The raw JSON from the remote call is sent as UTF-8 with media type text/plain.
           oResult.Content = new StringContent(jsonString, Encoding.UTF8, "text/plain");
           // Returns the hand-built response.
           return oResult;
       }

       /// POST Tunel api///
       /// POST Tunel Action
       /// </list>
       /// <param name="Indicadores_Consultas">Indicadores_Consultas variable</param>
       /// <returns>Indicadores_Consultas</returns>
       /// <name>Insert</name>
       /// <date>11/06/2014</date>
       [HttpPost()]
       public HttpResponseMessage PostTunnel(Indicadores_Consultas emp, string user, string password)
       {
           // Forwards a posted record to the remote Post action.
           WebClient oWebClient = new WebClient();
           // The header collection from TokenManager is assigned first.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);          
           // This must come after the Headers assignment above, because that assignment replaces
           // the collection and would drop a header set earlier.
           oWebClient.Headers["Content-Type"] = "application/json";

           JavaScriptSerializer oSerializer = new JavaScriptSerializer();
           // The body is serialized with JavaScriptSerializer, the same serializer the log entries
           // use.
           string json = oSerializer.Serialize(emp);
           // UploadString returns the remote response body as a string. For Post, that body is the
           // new key as a JSON string.
           string jsonString = oWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST",json);

           // The raw body string is passed to the JSON formatter, so it is encoded a second time.
           // A remote body of "15" in quotes reaches the caller as a JSON string that contains
           // those quotes.
           return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
       }

       /// PUT UPDATE api///
       /// PUT UPDATE Action
       /// </list>
       /// <param name="Id">Id</param>
       /// <param name="Indicadores_Consultas">Indicadores_Consultas variable</param>
       /// <name>UPDATE</name>
       /// <date>11/06/2014</date>
       [HttpPut()]
       public HttpResponseMessage PutTunnel(Indicadores_Consultas emp, string user, string password)
       {
           // Forwards an update to the remote Put action.
           WebClient oWebClient = new WebClient();
           // The header collection is replaced by the one TokenManager builds from the caller's
           // credentials.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
           // Set after the Headers assignment so that the replaced collection keeps it.
           oWebClient.Headers["Content-Type"] = "application/json";
           JavaScriptSerializer oSerializer = new JavaScriptSerializer();
           // The whole record is serialized as the request body.
           string json = oSerializer.Serialize(emp);
           // Uses emp.Clave as the Id query value, which satisfies the remote Put's check that the
           // route id equals the body's Clave.
           string jsonString = oWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);
           
           // The remote result string is wrapped as a JSON string in the response, as in
           // PostTunnel.
           return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
       }

       /// DELETE Tunel api///
       /// DELETE Tunel Action
       /// </list>
       /// <param name="Id">Id</param>
       /// <returns>Msg</returns>
       /// <name>Delete</name>
       /// <date>11/06/2014</date>
       [HttpDelete()]
       public HttpResponseMessage DeleteTunnel(int id, string user, string password)
       {
           // Forwards a delete to the remote Delete action.
           WebClient oWebClient = new WebClient();
           // The header collection comes from TokenManager, built from the caller's user and
           // password.
           oWebClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
           // Set after the Headers assignment so that the replaced collection keeps it.
           oWebClient.Headers["Content-Type"] = "application/json";
           // UploadString with method "DELETE" and an empty body sends the request; only the query
           // string carries the id.
           string jsonString = oWebClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", string.Empty);

           // Relays the remote delete result as a JSON string with status 200.
           return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
       }    
    }
}
