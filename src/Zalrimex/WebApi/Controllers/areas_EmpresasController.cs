/*
 * Serves the areas_Empresas records over HTTP by handing each call to the injected areas_Empresas
 * service and returning the result as JSON. Every write (insert, update, delete and ID generation)
 * is followed by an entry sent to the Spartan_Bitacora_SQL service, built by BitacoraHelper with
 * this controller's object_id, an operation type and a procedure name. The Tunnel actions do not
 * touch the service. They call this same controller path again at the configured base URL, using a
 * header built from a user and password, and pass the remote answer back. The constructor sets
 * both URL parts that the Tunnel calls need.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.areas_Empresas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.areas_Empresas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Clase areas_EmpresasController 
    /// </summary>
    public class areas_EmpresasController : BaseApiController
    {
        #region Private Members
         /// <summary>
         /// Passed as the object identifier in every bitacora entry this controller writes. It is
         /// static, so all instances share one value.
         /// </summary>
         static int object_id = 44409;

        /// <summary>
        /// Static and reassigned by every constructor, so all requests see the same value. The
        /// Tunnel actions append it straight to baseApi with no separator, so baseApi must end in a
        /// slash for the URL to be well formed.
        /// </summary>
        public  static string  ApiControllerUrl { get; set; }

        public string baseApi;

        private Iareas_EmpresasService service;

         private  ISpartan_Bitacora_SQLService serviceBitacora;

        #endregion

        #region Public Constructors

        /// <param name="service"></param>
        /// <param name="bitacoraService"></param>
        public areas_EmpresasController(Iareas_EmpresasService service,ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, and calling ToString on null
            // throws. The controller therefore cannot be constructed unless DBBaseURL is
            // configured.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/areas_Empresas";
        }

        #endregion

        #region Public Methods

        [Authorize]
         public HttpResponseMessage Get(int id)
        {
            // Responds with OK whatever the service returns for the key. Any exception from the
            // service is not caught here and goes to the Web API pipeline.
            areas_Empresas item = this.service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<areas_Empresas> listaVarareas_Empresass = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, listaVarareas_Empresass, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        ///Lista los registros paginados del área de Empresas
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,string where="",string order="")
        {
            // The page and the total are two separate service calls, and both use the same where
            // filter. RowCount then holds the count of all rows that match, not just this page, so
            // a client asking for startRowIndex 1 and maximumRows 10 over 35 matching rows gets 10
            // items with RowCount 35.
            areas_EmpresasPagingModel ListavarareasServicesPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            ListavarareasServicesPagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, ListavarareasServicesPagingModel, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<areas_Empresas> listaVarareas_Empresass = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, listaVarareas_Empresass, Configuration.Formatters.JsonFormatter);
        }

        /// <param name="where"></param>
        /// <param name="order"></param>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<areas_Empresas> listaVarareas_Empresass = this.service.SelAll(false, where,order);
            return Request.CreateResponse(HttpStatusCode.OK, listaVarareas_Empresass, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(areas_Empresas varareas_Empresas)
        {
           // Invalid input skips the service entirely and goes to the error-message branch below.
           if (ModelState.IsValid)
            {
                 // Stays "-1" only if the try block exits early. Every path that reaches the OK
                 // response has replaced it.
                 string result = "-1";
                 try
                 {
                   // The inserted key comes back as a string and is parsed again with
                   // Convert.ToInt32 for the log. A value that does not parse as an int would
                   // throw FormatException, which the ServiceException catch does not handle.
                   result = Convert.ToString(service.Insert(varareas_Empresas));

                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Insareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), true);
                    // The log insert sits inside the same try block. A ServiceException raised by
                    // it is caught below and produces a 500, even though the record itself was
                    // already inserted.
                    serviceBitacora.Insert(bitacoraLog);
                 }
                 catch (ServiceException sex)
                 {
                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Insareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), true);
                    // No key is known when the insert fails, so the entry is recorded against key
                    // 0.
                    serviceBitacora.Insert(bitacoraLog);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                 }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }

            // Takes each validation error's text, or the exception's message when the text is
            // empty, and joins them with " | " for the log entry.
            var message = string.Join(" | ", ModelState.Values
                                       .SelectMany(v => v.Errors)
                                       .Select(e => e.ErrorMessage != string.Empty ? e.ErrorMessage : e.Exception.Message));

            //LOG
            Spartan_Bitacora_SQL bitacoraLogError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Insareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), false, message);
            serviceBitacora.Insert(bitacoraLogError);

            // The body is rebuilt from ModelState as a list, not the joined string, so the client
            // receives one array element per error.
            return this.Request.CreateResponse(HttpStatusCode.BadRequest, ModelState.Values
                                       .SelectMany(v => v.Errors)
                                       .Select(e => e.ErrorMessage != string.Empty ? e.ErrorMessage : e.Exception.Message).ToList());
       }


        /// <param name="id"></param>
        /// <param name="varareas_Empresas"></param>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, areas_Empresas varareas_Empresas)
        {
           

            // The route id must equal the body's Clave. For example, id 5 with Clave 7 and
            // otherwise valid data falls to the branch below; ModelState then has no errors, so
            // the log message is empty and the 400 body is an empty list.
            if (ModelState.IsValid && (id == varareas_Empresas.Clave))
            {
                 string result = "-1";
                 try
                 { 
                    result = Convert.ToString(this.service.Update(varareas_Empresas));

                   
                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_Updareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), true);
                    serviceBitacora.Insert(bitacoraLog);
                 }
                 catch (ServiceException sex)
                 {
                   //LOG
                    Spartan_Bitacora_SQL bitacoraLogError2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_Updareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), false, sex.Message);
                    serviceBitacora.Insert(bitacoraLogError2);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                 }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
               
            }
            
            // Errors are joined with a comma here, unlike the " | " used in Post.
            var message = string.Join(",", ModelState.Values
                                       .SelectMany(v => v.Errors)
                                       .Select(e => e.ErrorMessage != string.Empty ? e.ErrorMessage : e.Exception.Message));

            //LOG
            Spartan_Bitacora_SQL bitacoraLogError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_Updareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), false, message);
            serviceBitacora.Insert(bitacoraLogError);

            return this.Request.CreateResponse(HttpStatusCode.BadRequest, ModelState.Values
                                       .SelectMany(v => v.Errors)
                                       .Select(e => e.ErrorMessage != string.Empty ? e.ErrorMessage : e.Exception.Message).ToList());
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete does no ModelState check. The id goes straight to the service.
            string result = "-1";
            try
            { 
               result = Convert.ToString(this.service.Delete(id));


               //LOG
               Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_Delareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true);
               // Only the id is serialized as the log payload, because no entity is received.
               serviceBitacora.Insert(bitacoraLog);
            }
            catch (ServiceException sex)
            {
              //LOG
               Spartan_Bitacora_SQL bitacoraLogError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_Delareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, sex.Message);
               serviceBitacora.Insert(bitacoraLogError);

               return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
            }

           return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion

        #region Datos Generales

        /// <param name="varareas_Empresas_Datos_Generales"></param>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(areas_Empresas varareas_Empresas_Datos_Generales)
        {
            
                // There is no ModelState check and no route id. The record to update is chosen
                // only by the body's Clave, which is also the key used in the log. The entry
                // carries the same procedure name as Put.
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update_Datos_Generales(varareas_Empresas_Datos_Generales));

                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, varareas_Empresas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_Updareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas_Datos_Generales), true);
                    serviceBitacora.Insert(bitacoraLog);
                }
                catch (ServiceException sex)
                {

                   //LOG
                    Spartan_Bitacora_SQL bitacoraLogError = BitacoraHelper.GetBitacora(Request, object_id, varareas_Empresas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_Updareas_Empresas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas_Datos_Generales), false, sex.Message);
                    serviceBitacora.Insert(bitacoraLogError);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            
        }

        /// <param name="id"></param>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Asks for a one-row page filtered on Clave. If no row matches, First throws
            // InvalidOperationException, which is not caught here.
            areas_Empresas areaObjAux = service.ListaSelAll(1, 1, "areas_Empresas.Clave='" + id.ToString() + "'", "").areas_Empresass.First<areas_Empresas>();
            // Only Clave and Nombre are copied into a fresh object, so every other field reaches
            // the client at its default value.
            areas_Empresas varareas_Empresas_Datos_Generales = new Core.Classes.areas_Empresas.areas_Empresas();
            varareas_Empresas_Datos_Generales.Clave = areaObjAux.Clave;
            varareas_Empresas_Datos_Generales.Nombre = areaObjAux.Nombre;
            return Request.CreateResponse(HttpStatusCode.OK, varareas_Empresas_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        #region AutoGenerate
        [Authorize]
        [HttpGet]
        public HttpResponseMessage areas_EmpresasGenerateID()
        {
            // An entity with every field left at its default is inserted only to obtain a new key.
            // The key comes back as the response body.
            areas_Empresas varareas_Empresas = new Core.Classes.areas_Empresas.areas_Empresas();
           
            string result = "-1";
            try
                {
                    result = Convert.ToString(service.Insert(varareas_Empresas));

                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_areas_EmpresasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), true);
                    serviceBitacora.Insert(bitacoraLog);
                }
                catch (ServiceException sex)
                {
                    //LOG
                    Spartan_Bitacora_SQL bitacoraLog = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_areas_EmpresasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varareas_Empresas), true);
                    serviceBitacora.Insert(bitacoraLog);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

           
        }
        #endregion

        #endregion

        #region Tunnel

        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            string result = "-1";
            // Headers is replaced, not merged, with the authentication header built from the user
            // and password given in the query.
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Calls the GetAll action of this controller path at the configured base URL. The JSON
            // is deserialized and serialized again, so only the fields of areas_Empresas survive
            // the round trip.
            result = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            List<areas_Empresas> listaVarareas_Empresass = new JavaScriptSerializer().Deserialize<List<areas_Empresas>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, listaVarareas_Empresass, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            string result = "-1";
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Forwards to the remote Get action with the id in the query string and passes the
            // single record back the same way.
            result = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            areas_Empresas item = new JavaScriptSerializer().Deserialize<areas_Empresas>(result);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            string var;
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding is set only in this Tunnel action. The remote body is passed back as
            // text/plain without being parsed.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are URL-escaped and left out when null or empty. For example,
            // startRowIndex 1, maximumRows 10 and an empty Where and Order give
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10".
            var = webClient.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex="+startRowIndex.ToString()+"&maximumRows="+maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where="+Uri.EscapeDataString(Where) )+ (String.IsNullOrEmpty(Order) ? "" : "&Order="+Uri.EscapeDataString(Order) ) );
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(var, Encoding.UTF8, "text/plain") };
            return response;
        }
        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(areas_Empresas emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after Headers is replaced, so Content-Type is added to the authentication header
            // collection. Setting it before the replacement would lose it.
            webClient.Headers["Content-Type"] = "application/json";
            string javascript = new JavaScriptSerializer().Serialize(emp);
            // The remote answer is kept as its raw string, so the client receives that text
            // wrapped once more as a JSON string.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", javascript);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(areas_Empresas emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string javascript = new JavaScriptSerializer().Serialize(emp);
            // The query Id is taken from emp.Clave, so the remote Put's check that the route id
            // equals Clave passes whenever the body arrives intact.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", javascript);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Metodo Generado por Herramienta
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString is used with an empty body just to send a DELETE with the
            // authentication header. The remote response text is returned wrapped as a JSON
            // string.
            string result = webClient.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion



    }
}
