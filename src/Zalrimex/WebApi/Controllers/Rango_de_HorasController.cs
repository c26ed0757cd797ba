/*
 * Exposes Rango_de_Horas records over ASP.NET Web API. Authorized actions read, page, insert,
 * update and delete through IRango_de_HorasService. Each authorized write action also inserts a
 * Spartan_Bitacora_SQL record, built by BitacoraHelper, through ISpartan_Bitacora_SQLService,
 * whether it succeeds or fails with a ServiceException. Write actions return the service result as
 * a string, or a 500 with the exception message. The tunnel actions take a user and password, get
 * headers from TokenManager and call this controller's own routes at the configured base URL, so
 * they depend on baseApi and ApiControllerUrl being set in the constructor.
 */
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Rango_de_Horas;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Rango_de_Horas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Rango_de_HorasController : BaseApiController
    {
        /// <summary>
        /// Both services are injected through the constructor and are used by every non-tunnel
        /// action; serviceBitacora receives one record per authorized write attempt.
        /// </summary>
        IRango_de_HorasService service;
        ISpartan_Bitacora_SQLService serviceBitacora;

		/// <summary>
		/// Static, so every instance shares one value; each constructor call reassigns it to the
		/// same route prefix that the tunnel actions append to baseApi.
		/// </summary>
		public static string ApiControllerUrl { get; set; }
      
        /// <summary>
        /// Base address for the tunnel calls, read per instance from the DBBaseURL app setting; it
        /// is concatenated directly with ApiControllerUrl, so any separator between them must come
        /// from the setting.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Passed unchanged as the object identifier in every Spartan_Bitacora_SQL record this
        /// controller writes.
        /// </summary>
        private static int object_id = 44288;

        public Rango_de_HorasController(IRango_de_HorasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;            
            this.serviceBitacora = bitacoraService;
            // If DBBaseURL is missing, the AppSettings indexer returns null and ToString throws,
            // so the controller cannot be constructed.
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Rango_de_Horas";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var retval = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var retval = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }
      
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var spr = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is counted with the same filter but without paging, so a client requesting
            // 10 rows out of 45 matches gets 10 items and RowCount 45.
            spr.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, spr, Configuration.Formatters.JsonFormatter);
        }
  
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var retval = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var retval = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Rango_de_Horas varRango_de_Horas)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if the insert throws, and in that case the catch returns before
                // this value is sent.
                string retval = "-1";
                try
                {
                    retval = Convert.ToString(service.Insert(varRango_de_Horas));
                    // The new key comes from parsing retval, so Insert's result must convert to an
                    // Int32 or this line throws an exception that is not a ServiceException.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(retval), BitacoraHelper.TypeSql.INSERT, "sp_InsRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // On failure no key exists, so the record is written with key 0 and the
                    // success flag false, carrying the exception message.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model-state error contributes its ErrorMessage, or its Exception's message
                // when ErrorMessage is empty; the list is joined with commas for the record and
                // returned as-is in the 400 body.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), false, string.Join(",", errors));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Rango_de_Horas varRango_de_Horas)
        {
            // The route id must equal the body's Clave; with a valid model but id 5 and Clave 6,
            // the else branch runs and errors is empty, so the client gets 400 with an empty list.
            if (ModelState.IsValid && id == varRango_de_Horas.Clave)
            {
                string retval = "-1";
                try
                {
                    retval = Convert.ToString(service.Update(varRango_de_Horas));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas), false, string.Join(",", errors));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string retval = "-1";
            try
            {
                // The service result is converted to a string and returned; the record stores the
                // id serialized as JSON, so id 12 is stored as 12.
                retval = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRango_de_Horas", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelRango_de_Horas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Rango_de_Horas varRango_de_Horas_Datos_Generales)
        {
            string retval = "-1";
            try {
                
                retval = Convert.ToString(service.Update_Datos_Generales(varRango_de_Horas_Datos_Generales));
                // The record names sp_UpdRango_de_Horas, the same procedure name that Put uses.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRango_de_Horas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varRango_de_Horas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdRango_de_Horas", new JavaScriptSerializer().Serialize(varRango_de_Horas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
            
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds the filter as text, so id 7 becomes Rango_de_Horas.Clave='7', and asks for
            // one row starting at index 1.
            var spr =service.ListaSelAll(1, 1, "Rango_de_Horas.Clave='" + id + "'", "");
            // First throws InvalidOperationException when no row matches, and nothing here catches
            // it.
            Rango_de_Horas retval1 = spr.Rango_de_Horass.First<Rango_de_Horas>();
            var retval = new Rango_de_Horas();
            retval.Clave = retval1.Clave;
            retval.Descripcion = retval1.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Rango_de_HorasGenerateID()
        {
            // A default-constructed Rango_de_Horas is inserted, and the key that Insert returns is
            // sent back to the client as a string.
            Rango_de_Horas mod = new Rango_de_Horas();
            var retval = "-1";
            try
            {

                retval = Convert.ToString(service.Insert(mod));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(retval), BitacoraHelper.TypeSql.INSERT, "sp_Rango_de_HorasGenerateID", new JavaScriptSerializer().Serialize(mod), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Rango_de_HorasGenerateID", new JavaScriptSerializer().Serialize(mod), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, retval, Configuration.Formatters.JsonFormatter);
        }

        #region Services API Tunneling

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            var retval = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var json_serializer = new JavaScriptSerializer();
            List<Rango_de_Horas> llista = json_serializer.Deserialize<List<Rango_de_Horas>>(retval);
            return Request.CreateResponse(HttpStatusCode.OK, llista, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string; the downloaded JSON is deserialized into one
            // Rango_de_Horas and serialized again for the response.
            var retval = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var json_serializer = new JavaScriptSerializer();
            var varDatos = json_serializer.Deserialize<Rango_de_Horas>(retval);
            return Request.CreateResponse(HttpStatusCode.OK, varDatos, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF8 decoding is set here so that non-ASCII text in the page survives, because the
            // body is passed through without being deserialized.
            wc.Encoding = Encoding.UTF8;
            // Empty Where or Order parameters are left out, and others are percent-escaped; for
            // example, 1, 10 and empty filters request ListaSelAll?startRowIndex=1&maximumRows=10.
            var retval = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll"
                + "?startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
             );
            HttpResponseMessage httpResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            // Returns the downstream JSON as text/plain rather than through the JSON formatter, so
            // the client receives the text exactly as downloaded.
            httpResponseMessage.Content = new StringContent(retval, Encoding.UTF8, "text/plain");
            return httpResponseMessage;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Rango_de_Horas emp, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers are assigned, because assigning Headers
            // replaces the whole collection.
            wc.Headers["Content-Type"] = "application/json";
            var json_serializer = new JavaScriptSerializer();
            string jsonRequest = json_serializer.Serialize(emp);
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonRequest);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Rango_de_Horas emp, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            var json_serializer = new JavaScriptSerializer();
            string jsonRequest = json_serializer.Serialize(emp);
            // The target key comes from emp.Clave, which keeps Put's id == Clave check satisfied
            // downstream.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", jsonRequest);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

		#endregion

   
    }
}
