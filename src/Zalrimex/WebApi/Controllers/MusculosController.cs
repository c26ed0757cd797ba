/*
 * Exposes create, read, update and delete actions for Musculos records over HTTP by passing each
 * call to IMusculosService, and writes a log entry through ISpartan_Bitacora_SQLService for each
 * write that succeeds or fails with a ServiceException. Read actions return the service result as
 * JSON with status 200. Write actions return the new or affected folio as a string, 400 with
 * model-state messages, or 500 with the ServiceException message. The Tunnel actions instead call
 * the api/Musculos path on a base address read from configuration, send a header built from
 * caller-supplied credentials, and relay the remote response.
 */
using Zalrimex.Services.Musculos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using System.Web.Http;
namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// The service fields and baseApi are set once per instance in the constructor and read by the
    /// actions below.
    /// </summary>
    public class MusculosController: BaseApiController
    {
        IMusculosService service;
        /// <summary>
        /// Each write outcome is stored here as one entry built by BitacoraHelper.GetBitacora from
        /// the current Request, the record key, the operation type, a procedure name and the
        /// serialized payload.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the object identifier in every log entry this controller writes.
        /// </summary>
        private static Int32 object_id = 44576;
         
        /// <summary>
        /// Static, so all instances share it; each constructor call assigns the same value, and
        /// only the Tunnel actions read it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi ;
    
        public MusculosController(IMusculosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // A missing DBBaseURL key yields null and ToString then throws, so the controller
            // cannot be built without it. The value is joined to "api/Musculos" with no separator
            // added, so it must end with "/".
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Musculos" ;
        }

        //
        // GET: api/Musculos/

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false argument is passed through as is; its effect lies in the service.
            var varMusculos = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varMusculos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varMusculos = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varMusculos, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Returns one page of rows together with the total row count, so a client can build its
        /// paging from a single response.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var varMusculosListaSelAll = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count query gets the same where text as the page query, so RowCount counts
            // matching rows across all pages, not rows in this page. For example, 45 matches with
            // maximumRows 10 give ten items and RowCount 45.
            varMusculosListaSelAll.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varMusculosListaSelAll, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varMusculos = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varMusculos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload of GetAll that passes the filter and sort text to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varMusculos = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varMusculos, Configuration.Formatters.JsonFormatter);
        }


        
        /// <summary>
        /// When the model is invalid, each error contributes its ErrorMessage, or its Exception
        /// message when ErrorMessage is empty. The errors are joined with commas for the log, so
        /// two errors "a" and "b" are logged as "a,b", and the list itself is returned with 400.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Musculos.Musculos varMusculos)        
        {
            
            //VALIDAR CUERPO DE OBJECT 
            if (this.ModelState.IsValid)
            {
                //PROCESAR DATOS
                string fol = "-1";
                // Only ServiceException is caught. The failure entry uses 0 as the record key
                // because no folio exists yet, and the message is returned with status 500.
                try
                {
                    // The insert result is kept as a string for the response and parsed back with
                    // Convert.ToInt32 to serve as the record key in the success entry.
                    fol = Convert.ToString(service.Insert(varMusculos));
                    //LOG ACCION 
                    serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(fol), BitacoraHelper.TypeSql.INSERT, "sp_InsMusculos", new JavaScriptSerializer().Serialize(varMusculos), true));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                   //LOG ERROR 
                     serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMusculos", new JavaScriptSerializer().Serialize(varMusculos), false, ex.Message));

                    //DATOS INVALIDOS
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                // fol is a string, so the body is a quoted JSON string such as "17", not a number.
                return Request.CreateResponse(HttpStatusCode.OK, fol, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //DATOS INVALIDOS
                var errors = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
   
                //LOG ERROR 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMusculos", new JavaScriptSerializer().Serialize(varMusculos), false, String.Join(",", errors.ToArray())));

                //DATOS INVALIDOS
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }
        
        /// <summary>
        /// The route id must equal the body's Folio. When the model is valid but the two differ,
        /// the 400 branch runs with an empty error list, so the response is an empty array and the
        /// log message is empty.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Musculos.Musculos varMusculos)
        {
            //VALIDAR CUERPO DE OBJECT 
            if (this.ModelState.IsValid && id == varMusculos.Folio)
            {
                //PROCESAR DATOS
                string fol = "-1";
                try
                {
                    // Unlike Post, both the success and failure entries use the route id as the
                    // record key, and the value returned by Update is sent back as the response
                    // body.
                    fol = Convert.ToString(service.Update(varMusculos));
                    //LOG ACCION 
                    serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMusculos", new JavaScriptSerializer().Serialize(varMusculos), true));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //LOG ERROR 
                    serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMusculos", new JavaScriptSerializer().Serialize(varMusculos), false, ex.Message));

                    //DATOS INVALIDOS
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, fol, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //DATOS INVALIDOS
                var errors = this.ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != String.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //LOG ERROR 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMusculos", new JavaScriptSerializer().Serialize(varMusculos), false, String.Join(",", errors.ToArray())));

                //DATOS INVALIDOS
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Takes no model-state check because only the id is bound. The logged payload is the
        /// serialized id, so id 5 is logged as 5.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            //VALIDAR CUERPO DE OBJECT 
            //PROCESAR DATOS
            string fol = "-1";
            try
            {
                fol = Convert.ToString(service.Delete(id));
                //LOG ACCION 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMusculos", new JavaScriptSerializer().Serialize(id), true));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //LOG ERROR 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMusculos", new JavaScriptSerializer().Serialize(id), false, ex.Message));

                //DATOS INVALIDOS
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, fol, Configuration.Formatters.JsonFormatter);
        }

        #region Datos_Generales

        /// <summary>
        /// Checks no model state and takes no separate id, so the record key for both log entries
        /// is the Folio in the body. It is logged under the same procedure name as Put, which makes
        /// the two look alike in the log.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Musculos.Musculos varMusculos_Datos_Generales)
        {
                string fol = "-1";
                try
                {
                     // Calls Update_Datos_Generales rather than Update, and returns its result as
                     // the folio string.
                     fol= Convert.ToString(service.Update_Datos_Generales(varMusculos_Datos_Generales));
                    //LOG ACCION 
                  serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, varMusculos_Datos_Generales.Folio , BitacoraHelper.TypeSql.UPDATE, "sp_UpdMusculos", new JavaScriptSerializer().Serialize(varMusculos_Datos_Generales), true));
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //LOG ERROR 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, varMusculos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMusculos", new JavaScriptSerializer().Serialize(varMusculos_Datos_Generales), false, ex.Message));

                    //DATOS INVALIDOS
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                
                return Request.CreateResponse(HttpStatusCode.OK, fol, Configuration.Formatters.JsonFormatter);
            
         
        }
 
      

        /// <summary>
        /// Reads one row through the paged list query rather than GetByKey and returns a reduced
        /// copy of it.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The filter is built from the id, so id 5 becomes Musculos.Folio='5', with a page
            // start of 1 and a page size of 1. First throws InvalidOperationException when the
            // page is empty, so an unknown id does not return 200.
            var varMusculos = service.ListaSelAll(1, 1, "Musculos.Folio='" + id.ToString() + "'", "").Musculoss.First();
            
            //DTO XRM
            Zalrimex.Core.Classes.Musculos.Musculos tmpDto = new Zalrimex.Core.Classes.Musculos.Musculos();
            
            // Only Folio and Descripcion are copied. Every other property keeps the value it has
            // in a newly constructed instance.
            tmpDto.Folio = varMusculos.Folio;
              
            tmpDto.Descripcion = varMusculos.Descripcion;
            
            return Request.CreateResponse(HttpStatusCode.OK, tmpDto, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Reserves a new folio by inserting a newly constructed, empty Musculos, so each GET
        /// creates a record. The folio is then returned for the client to fill in later.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MusculosGenerateID()
        {
            Zalrimex.Core.Classes.Musculos.Musculos  varMusculosGenerateID = new Zalrimex.Core.Classes.Musculos.Musculos();

            //PROCESAR DATOS
            string fol = "-1";
            try
            {
                // As in Post, the result is parsed back to int for the success entry's record key,
                // and a failed insert is logged with key 0.
                fol = Convert.ToString(service.Insert(varMusculosGenerateID));

                //LOG ACCION 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(fol), BitacoraHelper.TypeSql.INSERT, "sp_MusculosGenerateID", new JavaScriptSerializer().Serialize(varMusculosGenerateID), true));
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //LOG ERROR 
                serviceBitacora.Insert(BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MusculosGenerateID", new JavaScriptSerializer().Serialize(varMusculosGenerateID), false, ex.Message));

                //DATOS INVALIDOS
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, fol, Configuration.Formatters.JsonFormatter);

        

        }
        #endregion


        #region Tunnel
        /// <summary>
        /// The Tunnel actions carry no [Authorize] attribute. They authenticate to the remote API
        /// with the user and password passed in, through the header from TokenManager. WebClient
        /// errors, such as a non-success status, are not caught here.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            //TUNEL HTTPS
            using (WebClient wc = new WebClient())
            {
                    //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"  
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
                    //STATUS
                    string json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                    // The remote JSON is turned into typed objects and then serialized again by
                    // the JSON formatter, so any field not mapped by Musculos is dropped.
                    List<Zalrimex.Core.Classes.Musculos.Musculos> viewStatus = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Musculos.Musculos>>(json);


                    return Request.CreateResponse(HttpStatusCode.OK, viewStatus, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            //TUNEL HTTPS
            using (WebClient wc = new WebClient())
            {
                    //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"  
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            
                    //STATUS
                    string json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
                    // The id is placed in the query string as is because it is an int and needs no
                    // escaping.
                    Zalrimex.Core.Classes.Musculos.Musculos Musculos = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Musculos.Musculos>(json);


                    return Request.CreateResponse(HttpStatusCode.OK, Musculos, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)

        {
            
            //TUNEL HTTPS           
            using (WebClient wc = new WebClient())
            {               
                //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"                
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                // Sets UTF8 for decoding the downloaded text, so non-ASCII characters in the rows
                // survive the relay.
                wc.Encoding = System.Text.Encoding.UTF8;
                // Where and Order are added only when non-empty and are escaped. For example,
                // start 1, size 10 and Where "a b" give
                // ListaSelAll?startRowIndex=1&maximumRows=10&Where=a%20b.
                string json = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" + 
                                                "startRowIndex=" + startRowIndex.ToString() + 
                                                "&maximumRows=" +  maximumRows.ToString() +
                                                (String.IsNullOrEmpty(Where) ? "":"&Where=" + Uri.EscapeDataString(Where))  +
                                                (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                                                );

                // The remote JSON is relayed verbatim as text/plain without being parsed, so
                // RowCount and the rows reach the caller exactly as the remote API sent them.
                HttpResponseMessage msg = new HttpResponseMessage(HttpStatusCode.OK);
                // detalles
                msg.Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain");
                return msg;
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Musculos.Musculos emp, string user, string password)
        {

            //TUNEL HTTPS
            using (WebClient wc = new WebClient())
            {                

                //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                // This must follow the Headers assignment above, because that assignment replaces
                // the whole collection and would drop a header set earlier.
                wc.Headers["Content-Type"] = "application/json";
                string vData = new JavaScriptSerializer().Serialize(emp);
                // The remote body, such as the quoted folio, is passed on as a string value, so
                // the JSON formatter encodes it again as a string.
                string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", vData
                                                  );
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }

        }

      

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Musculos.Musculos emp, string user, string password)
        {

            //TUNEL HTTPS
            using (WebClient wc = new WebClient())
            {

                //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                wc.Headers["Content-Type"] = "application/json";
                string vData = new JavaScriptSerializer().Serialize(emp);

                // The folio goes into the query string as Id, so the remote Put's check that the
                // route id equals Folio compares the value with itself.
                string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", vData
                                                  );
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            //TUNEL HTTPS
            using (WebClient wc = new WebClient())
            {                
                //LOS DATOS DEL TOKEN SE OBTIENEN EN LA CLASE 	"oAuth.WebAPI.Consumer.TokenManager"
                wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                wc.Headers["Content-Type"] = "application/json";

                // UploadString is used so that the DELETE verb can be set; the request carries an
                // empty body, and the remote response is relayed as a string as in PostTunnel.
                string response = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
            }
        }

        #endregion Tunnel

    }
}
