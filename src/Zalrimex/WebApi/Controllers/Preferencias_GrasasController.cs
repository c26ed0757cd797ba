/*
 * Serves Preferencias_Grasas records over HTTP. Read actions pass their arguments to the injected
 * service and return its result as JSON. Write actions call the service and then store an audit
 * entry, built by BitacoraHelper and saved through serviceBitacora, on both the success path and
 * the ServiceException path. The Tunnel actions never touch the service: they take a user and
 * password, get an authentication header from TokenManager and call this controller's own routes
 * again at baseApi plus ApiControllerUrl through WebClient, passing the reply back.
 */
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Preferencias_Grasas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Preferencias_Grasas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.Http;
using Newtonsoft.Json;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
	 	//Preferencias_Grasas
	public class Preferencias_GrasasController : BaseApiController
	{
	 	///<summary>
		///This will be use to get the value of "Preferencias_Grasas"
		///and to create the Url to route
		///</summary>
     	public static string ApiControllerUrl { get; set; }
		
		 /// <summary>
		 /// Static value passed as the object identifier to every BitacoraHelper.GetBitacora call
		 /// in this controller, so all audit entries from these actions share it.
		 /// </summary>
		 private static int object_id = 44322;
		 private IPreferencias_GrasasService service;
		 private ISpartan_Bitacora_SQLService serviceBitacora;
         /// <summary>
         /// Root URL for the Tunnel actions. Those actions concatenate it directly with
         /// "api/Preferencias_Grasas" and add no separator, so the configured value must supply its
         /// own trailing slash.
         /// </summary>
         public string baseApi = "";

        public Preferencias_GrasasController(IPreferencias_GrasasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
			this.serviceBitacora = bitacoraService;

			// AppSettings returns null for a missing key, so without DBBaseURL in the
			// configuration this ToString call throws and the controller cannot be constructed.
			baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static property reassigned on every construction; the Tunnel actions read it to
            // build their request URLs.
            ApiControllerUrl = "api/Preferencias_Grasas";
        }
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200; this action does not branch on
            // the result.
            var item = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }
		
		 [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            var list = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }
		
		[System.Web.Http.HttpGet]
		[System.Web.Http.Authorize]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
			// Fetches one page of rows matching the where filter in the given order.
			Preferencias_GrasasPagingModel preferencias_GrasasPaging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// Overwrites RowCount with a separate count query using the same filter, so the client
			// gets the total number of matches rather than the page size: with 45 matching rows
			// and maximumRows 10, the page holds 10 items and RowCount is 45.
			preferencias_GrasasPaging.RowCount = service.ListaSelAllCount(where);
			return Request.CreateResponse(HttpStatusCode.OK, preferencias_GrasasPaging, Configuration.Formatters.JsonFormatter);
		}

		 [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var list = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Forwards the caller's where and order text to SelAll unchanged, with false as the
            // first argument.
            var list = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Preferencias_Grasas varPreferencias_Grasas)
        {
			 // The service is called only when model binding and validation succeeded; otherwise
			 // the else branch logs the errors and returns 400.
			 if (ModelState.IsValid)
            {
                // Keeps "-1" until Insert returns; the catch block returns early, so a 200
                // response carries the value Insert returned.
                string Id = "-1";
                try
                {
                    Id = Convert.ToString(service.Insert(varPreferencias_Grasas));

                    // Convert.ToInt32 turns the new key back into a number for the audit entry. If
                    // Insert returned something non-numeric, the resulting FormatException is not
                    // a ServiceException and would not be handled by the catch below.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException se)
                {
                    // No key exists after a failed insert, so the audit entry uses 0, and the
                    // client gets status 500 with the service's message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), true);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model error to one string, using ErrorMessage or, when that is
                // empty, the message of the attached exception. The list is joined with commas for
                // the audit entry and returned as-is in the 400 body.
                var lstErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), false, String.Join(",", lstErrors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
            }			 
        }

		[System.Web.Http.HttpPut]
		[System.Web.Http.Authorize]
        public HttpResponseMessage Put(int id, Preferencias_Grasas varPreferencias_Grasas)
        {
			
			 // The route id must equal the body's Clave. If the model is valid but the keys differ
			 // (for example id 5 and Clave 6), ModelState holds no errors, so the else branch
			 // returns 400 with an empty list and writes an audit entry with empty error text.
			 if (ModelState.IsValid && id == varPreferencias_Grasas.Clave)
            {
                string Id = "-1";
                try
                {
                    // The value returned by Update is converted to a string and becomes the 200
                    // body.
                    Id = Convert.ToString(service.Update(varPreferencias_Grasas));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException se)
                {
                    // Unlike the success entry, this audit entry is marked false and stores the
                    // service's message before the 500 response.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), false, se.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var lstErrors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != string.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), false, String.Join(",", lstErrors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, lstErrors);
            }			
        }

		[System.Web.Http.HttpDelete]
		[System.Web.Http.Authorize]
        public HttpResponseMessage Delete(int id)
        {
             string Id = "-1";
             try
             {
                 // Delete receives only the key, and the audit payload below is just that id
                 // serialized.
                 Id = Convert.ToString(service.Delete(id));
                 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Grasas", new JavaScriptSerializer().Serialize(id), true);
                 serviceBitacora.Insert(bitacora);

             }
             catch (ServiceException se)
             {
                 var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPreferencias_Grasas", new JavaScriptSerializer().Serialize(id), false, se.Message);
                 serviceBitacora.Insert(bitacora);
                 return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
             }
             return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

		[System.Web.Http.HttpPut]
		[System.Web.Http.Authorize]
        public HttpResponseMessage Put_Datos_Generales(Preferencias_Grasas varPreferencias_Grasas_Datos_Generales)
        {			
			 // This action does no ModelState check and takes no route id; the key it audits comes
			 // from the body's Clave.
			 string Id = "-1";
             try
             {
                 // Update_Datos_Generales is a separate service call from Update, but both log
                 // under the same "sp_UpdPreferencias_Grasas" label.
                 Id = Convert.ToString(service.Update_Datos_Generales(varPreferencias_Grasas_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Grasas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);

             }
             catch (ServiceException se)
             {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPreferencias_Grasas_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPreferencias_Grasas", new JavaScriptSerializer().Serialize(varPreferencias_Grasas_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
             }
             return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
			 // Asks for a page of at most one row filtered on Clave and takes its first item. When
			 // no row matches, First throws InvalidOperationException, which this action does not
			 // catch.
			 Preferencias_Grasas varPreferencias_Grasas = service.ListaSelAll(1, 1, "Preferencias_Grasas.Clave='" + id + "'", "").Preferencias_Grasass.First();
            // A fresh entity receives only Clave and Descripcion, so every other field in the
            // response keeps its default value.
            Preferencias_Grasas varPreferencias_GrasasEnt = new Preferencias_Grasas();
      
			 varPreferencias_GrasasEnt.Clave = varPreferencias_Grasas.Clave;
			 varPreferencias_GrasasEnt.Descripcion = varPreferencias_Grasas.Descripcion;
			
			 return Request.CreateResponse(HttpStatusCode.OK, varPreferencias_GrasasEnt, Configuration.Formatters.JsonFormatter);

        }

		[System.Web.Http.HttpGet]
		[System.Web.Http.Authorize]
        public HttpResponseMessage Preferencias_GrasasGenerateID()
        {
            //create
            Preferencias_Grasas varPreferencias_Grasas = new Preferencias_Grasas();

            string Id = "-1";
            try
            {
                // Inserts an empty entity so the service assigns a new key, which is returned to
                // the caller as the generated ID.
                Id = Convert.ToString(service.Insert(varPreferencias_Grasas));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(Id), BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_GrasasGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException se)
            {
                // A failed generation is audited with key 0 before the 500 response.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Preferencias_GrasasGenerateID", new JavaScriptSerializer().Serialize(varPreferencias_Grasas), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, Id, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// This action carries no Authorize attribute. Access to the data instead depends on the
        /// user and password it receives, which TokenManager turns into an authentication header
        /// for the inner call.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            var webClient = new WebClient { Headers = tokenClient };
            
            var method = "GetAll";

            // The request goes to the GetAll route; WebClient throws WebException on a non-success
            // status, and nothing here catches it.
            var stringResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/" + method);

            var serializer = new JavaScriptSerializer();
            
            // The downloaded JSON is deserialized into a list and then serialized again by the
            // JSON formatter.
            var resultado = serializer.Deserialize<List<Preferencias_Grasas>>(stringResult);

            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // The id travels as a query string parameter to the Get route.
            var addId = "?id=" + id;
           
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            var webClient = new WebClient { Headers = tokenClient };
            
            var method = "Get";
            // The inner call is built the same way as in GetAllTunnel, but its reply is
            // deserialized into a single record.
            var stringResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/" + method + addId);

            var serializer = new JavaScriptSerializer();
            
            var resultado = serializer.Deserialize<Preferencias_Grasas>(stringResult);
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            

        }
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            // Only this action sets UTF-8 on the WebClient, so characters outside ASCII in the
            // paged reply are decoded correctly.
            var webClient = new WebClient { Headers = tokenClient, Encoding = Encoding.UTF8 };

            var method = "ListaSelAll";

            // Where and Order are appended only when non-empty and are escaped with
            // Uri.EscapeDataString, so "Clave=3" is sent as "Clave%3D3" and survives as one
            // parameter value.
            var stringResult = webClient.DownloadString(baseApi + ApiControllerUrl + "/" + method + "?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            
            // The raw body is passed back as text/plain rather than re-serialized, so the caller
            // receives ListaSelAll's JSON exactly as produced, including RowCount.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(stringResult, Encoding.UTF8, "text/plain") };

        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Preferencias_Grasas emp, string user, string password)
        {

           
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            var webClient = new WebClient { Headers = tokenClient };
            
            // The Content-Type header is added to the collection returned by TokenManager, so the
            // authentication header is kept alongside it.
            webClient.Headers["Content-Type"] = "application/json";
            var js = new JavaScriptSerializer();
            
            var Json = js.Serialize(emp);
            // UploadString returns the inner Post response body, the JSON-encoded Id, which is
            // then wrapped again as a JSON string in this response.
            var stringResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Json);
            
            return Request.CreateResponse(HttpStatusCode.OK, stringResult, Configuration.Formatters.JsonFormatter);
            
        }


        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Preferencias_Grasas emp, string user, string password)
        {
            
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            var webClient = new WebClient { Headers = tokenClient };
            
            webClient.Headers["Content-Type"] = "application/json";
            var js = new JavaScriptSerializer();
            
            var Json = js.Serialize(emp);
            // The Put route's id is taken from emp.Clave, so the inner Put's id-equals-Clave check
            // passes for the same record.
            var stringResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", Json);

            return Request.CreateResponse(HttpStatusCode.OK, stringResult, Configuration.Formatters.JsonFormatter);
            
        }


        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var addId = "?id=" + id; 
            var tokenClient = TokenManager.GetAuthenticationHeader(user, password);
            var webClient = new WebClient { Headers = tokenClient };

            webClient.Headers["Content-Type"] = "application/json";
                 
            // UploadString with the "DELETE" verb and an empty body calls the Delete route and
            // returns its response text, the JSON-encoded result of service.Delete.
            var stringResult = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + addId), "DELETE", "");
                        
            return Request.CreateResponse(HttpStatusCode.OK, stringResult, Configuration.Formatters.JsonFormatter);
            
        }
    }
}
