/*
 * Exposes HTTP endpoints that read, page, insert, update and delete
 * Frecuencia_de_pago_Especialistas entities through IFrecuencia_de_pago_EspecialistasService. Each
 * write action calls the service and then builds a Spartan_Bitacora_SQL record with
 * BitacoraHelper.GetBitacora. That call receives the request, the fixed object_id, the entity key,
 * the operation type, a stored-procedure name and the input serialized with JavaScriptSerializer,
 * and the record is stored through ISpartan_Bitacora_SQLService. A ServiceException becomes a 500
 * that carries its message, and invalid model state becomes a 400 listing the errors. The Tunnel
 * actions take a user and password, call this controller's own routes at the configured base URL
 * with WebClient, and relay the answer.
 */
using Autofac;
using oAuth.WebApi;
using Zalrimex.Core.Classes.Frecuencia_de_pago_Especialistas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Frecuencia_de_pago_Especialistas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Results;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System.Net;
using System.Text;
using System.Net.Http;

namespace Zalrimex.WebApi.Controllers
{
    public class Frecuencia_de_pago_EspecialistasController : BaseApiController
    {
        private IFrecuencia_de_pago_EspecialistasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Fixed value passed as the object argument of every GetBitacora call in this controller;
        /// being static, all instances share it.
        /// </summary>
        private static int object_id = 44427;
        /// <summary>
        /// Read from the DBBaseURL app setting. Tunnel URLs are built as baseApi + ApiControllerUrl
        /// + action, so the setting must end with a slash for the path segments to join.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static and reassigned to the same constant on every construction, so tunnel actions can
        /// rely on it once any instance exists.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Frecuencia_de_pago_EspecialistasController(IFrecuencia_de_pago_EspecialistasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // Indexing AppSettings yields null for a missing key, so ToString() then throws and
            // the controller cannot be constructed.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Frecuencia_de_pago_Especialistas";
        }

     #pragma warning disable 1591

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var Frecuencia_de_pago_Especialistas = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, Frecuencia_de_pago_Especialistas, Configuration.Formatters.JsonFormatter);
          }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var lista = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
    
 
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page starting at startRowIndex with at most maximumRows rows, filtered
            // and sorted by the raw where and order strings.
            Frecuencia_de_pago_EspecialistasPagingModel lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a separate count that uses only the where filter, so RowCount
            // covers all matches, not just the page; with 45 matches and maximumRows 10 the page
            // holds 10 rows and RowCount is 45.
            lista.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var lista = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
	
        /// <summary>
        /// Overload chosen when the query string supplies where and order; it passes false as the
        /// first SelAll argument along with both strings.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var lista = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }
  
        [Authorize]
        public HttpResponseMessage Post(Frecuencia_de_pago_Especialistas varFrecuencia_de_pago_Especialistas)
        {
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws; on success it holds the key returned by
                // Insert, as text.
                string id = "-1";
                try
                {
                    id = Convert.ToString(service.Insert(varFrecuencia_de_pago_Especialistas));
                    // The record is written only after Insert succeeds, keyed by the new id
                    // converted back to int, with the flag true.
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                    , object_id
                    , Convert.ToInt32(id)
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_InsFrecuencia_de_pago_Especialistas"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                    , true);
                    serviceBitacora.Insert(varbitacora);
                }
                catch (ServiceException ex)
                {
                    // On ServiceException the record uses key 0 because no id was produced;
                    // exceptions of other types are not caught, so neither this record nor the 500
                    // below is produced for them.
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                    , object_id
                    , 0
                    , BitacoraHelper.TypeSql.INSERT
                    , "sp_InsFrecuencia_de_pago_Especialistas"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                    , true);
                    serviceBitacora.Insert(varbitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                };
                // The new key is returned as a JSON string, so a key of 12 arrives as "12" rather
                // than 12.
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every model-state error into one list, taking ErrorMessage and falling back
            // to the exception's message when ErrorMessage is empty.
            List<string> ListErrores = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();

            // Invalid input is recorded with key 0, the flag false and the messages joined by
            // commas before the 400 is returned.
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request
            , object_id
            , 0
            , BitacoraHelper.TypeSql.INSERT
            , "sp_InsFrecuencia_de_pago_Especialistas"
            , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
            , false
            , string.Join(",", ListErrores.ToArray()));
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrores);
        }

  
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Frecuencia_de_pago_Especialistas varFrecuencia_de_pago_Especialistas)
        {
            // The route id must equal the body's Clave; a valid body whose Clave differs falls
            // through to the 400 branch.
            if (ModelState.IsValid && id == varFrecuencia_de_pago_Especialistas.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varFrecuencia_de_pago_Especialistas));
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                    , object_id
                    , id
                    , BitacoraHelper.TypeSql.UPDATE
                    , "sp_UpdFrecuencia_de_pago_Especialistas"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                    , true);
                    serviceBitacora.Insert(varbitacora);
                }
                catch (ServiceException ex)
                {
                    // Failures here are recorded with the flag false and the exception message,
                    // keyed by the route id.
                    Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                    , object_id
                    , id
                    , BitacoraHelper.TypeSql.UPDATE
                    , "sp_UpdFrecuencia_de_pago_Especialistas"
                    , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                    , false
                    , ex.Message);
                    serviceBitacora.Insert(varbitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                };
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            // When only the id check failed, ModelState holds no errors, so the list is empty and
            // the 400 carries an empty array.
            List<string> ListErrores = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message)).ToList();
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request
            , object_id
            , id
            , BitacoraHelper.TypeSql.UPDATE
            , "sp_UpdFrecuencia_de_pago_Especialistas"
            , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
            , false
            , string.Join(",", ListErrores.ToArray()));
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, ListErrores);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // Only the id is serialized into the record because Delete receives no entity.
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , id
                , BitacoraHelper.TypeSql.DELETE
                , "sp_DelFrecuencia_de_pago_Especialistas"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id)
                , true);
                serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                // A failed delete is still recorded under the requested id, with the flag false
                // and the exception message.
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , id
                , BitacoraHelper.TypeSql.DELETE
                , "sp_DelFrecuencia_de_pago_Especialistas"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id)
                , false
                , ex.Message);
                serviceBitacora.Insert(varbitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            };
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
     
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Frecuencia_de_pago_Especialistas varFrecuencia_de_pago_Especialistas_Datos_Generales)
        {
            // Unlike Put, this action checks neither ModelState nor a route id; the record key
            // comes from the body's Clave.
            string result = "-1";
            try
            {
                // Uses the service's Update_Datos_Generales path, but the record below names the
                // same stored procedure as Put.
                result = Convert.ToString(service.Update_Datos_Generales(varFrecuencia_de_pago_Especialistas_Datos_Generales));
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , varFrecuencia_de_pago_Especialistas_Datos_Generales.Clave
                , BitacoraHelper.TypeSql.UPDATE
                , "sp_UpdFrecuencia_de_pago_Especialistas"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas_Datos_Generales)
                , true);
                serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , varFrecuencia_de_pago_Especialistas_Datos_Generales.Clave
                , BitacoraHelper.TypeSql.UPDATE
                , "sp_UpdFrecuencia_de_pago_Especialistas"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas_Datos_Generales)
                , false
                , ex.Message);
                serviceBitacora.Insert(varbitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            };
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Looks up one row by filtering ListaSelAll on Clave with start 1 and page size 1; for
            // id 7 the filter is Frecuencia_de_pago_Especialistas.Clave='7'. First() throws
            // InvalidOperationException when no row matches.
            Frecuencia_de_pago_Especialistas Frecuencia_de_pago_Especialistas = service.ListaSelAll(1, 1, "Frecuencia_de_pago_Especialistas.Clave='" + id.ToString() + "'").Frecuencia_de_pago_Especialistass.First();
            
        // Only Clave and Nombre are copied into a fresh entity, so the response carries those two
        // fields and default values for the rest.
        Frecuencia_de_pago_Especialistas varFrecuencia_de_pago_Especialistas_Datos_Generales = new Frecuencia_de_pago_Especialistas();
        varFrecuencia_de_pago_Especialistas_Datos_Generales.Clave=Frecuencia_de_pago_Especialistas.Clave;
        varFrecuencia_de_pago_Especialistas_Datos_Generales.Nombre=Frecuencia_de_pago_Especialistas.Nombre;
        
            return Request.CreateResponse(HttpStatusCode.OK, varFrecuencia_de_pago_Especialistas_Datos_Generales, Configuration.Formatters.JsonFormatter);

          }
        
        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Frecuencia_de_pago_EspecialistasGenerateID()
        {

            // A default-constructed entity is inserted so the service produces a new key, which is
            // returned as a JSON string.
            Frecuencia_de_pago_Especialistas varFrecuencia_de_pago_Especialistas= new Frecuencia_de_pago_Especialistas();
            string id = "-1";
            try
            {
                id = Convert.ToString(service.Insert(varFrecuencia_de_pago_Especialistas));
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , Convert.ToInt32(id)
                , BitacoraHelper.TypeSql.INSERT
                , "sp_Frecuencia_de_pago_EspecialistasGenerateID"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                , true);
                serviceBitacora.Insert(varbitacora);
            }
            catch (ServiceException ex)
            {
                // A failure here is recorded under key 0 with the flag true and no message, then
                // answered with a 500.
                Spartan_Bitacora_SQL varbitacora = BitacoraHelper.GetBitacora(Request
                , object_id
                , 0
                , BitacoraHelper.TypeSql.INSERT
                , "sp_Frecuencia_de_pago_EspecialistasGenerateID"
                , new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varFrecuencia_de_pago_Especialistas)
                , true);
                serviceBitacora.Insert(varbitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            };
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

	#pragma warning restore 1591
 
	[HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
	WebClient httpRequest = new WebClient();
	// Headers come from TokenManager for the given user and password and replace any headers the
	// WebClient had.
	httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);            
	// DownloadString throws WebException on a non-success status, and nothing here catches it.
	string json = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
	// MaxJsonLength is raised to int.MaxValue so large lists deserialize; the entities are then
	// re-serialized with the JSON formatter.
	List<Frecuencia_de_pago_Especialistas> list = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 100 }.Deserialize<List<Frecuencia_de_pago_Especialistas>>(json);
	return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

	[HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
	WebClient httpRequest = new WebClient();
            httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);            
	// Calls this controller's Get action on the base URL, passing id in the query string.
	string json = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
	Frecuencia_de_pago_Especialistas obj = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 100 }.Deserialize<Frecuencia_de_pago_Especialistas>(json);
	return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
        }

	[HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
	WebClient httpRequest = new WebClient();
            httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);
	// UTF8 decoding keeps non-ASCII characters in the downloaded page intact.
	httpRequest.Encoding = System.Text.Encoding.UTF8;
	// Where and Order are appended only when non-empty, escaped with Uri.EscapeDataString;
	// startRowIndex 1, maximumRows 10 and no filter give
	// ListaSelAll?startRowIndex=1&maximumRows=10.
	string json = httpRequest.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // The JSON from ListaSelAll is passed through as text/plain without deserializing, so
            // RowCount and the page arrive unchanged.
            response.Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain");
            return response;
	}

	[HttpPost]
        public HttpResponseMessage PostTunnel(Frecuencia_de_pago_Especialistas emp, string user, string password)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);            
	// Set after the headers are replaced so the target Post action binds the body as JSON.
	httpRequest.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 100 };
            string data = serializer.Serialize(emp);
	// UploadString sends the serialized entity and returns the response body, which is the new id
	// as JSON text.
	string json = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
	// The returned body is serialized again by the JSON formatter, so the caller receives a JSON
	// string that contains the inner JSON text.
	return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }

	[HttpPut]
        public HttpResponseMessage PutTunnel(Frecuencia_de_pago_Especialistas emp, string user, string password)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);
	httpRequest.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue, RecursionLimit = 100 };
            string data = serializer.Serialize(emp);
            // Clave supplies the route id, which satisfies Put's check that the id equals the
            // body's Clave.
            string json = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
	return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }

	[HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.Headers = TokenManager.GetAuthenticationHeader(user, password);
	httpRequest.Headers["Content-Type"] = "application/json";
            // DELETE is sent through UploadString with an empty body; the id travels in the query
            // string.
            string json = httpRequest.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
	return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }
    }
}
