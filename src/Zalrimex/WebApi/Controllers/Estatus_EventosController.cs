/*
 * Serves Estatus_Eventos records over HTTP, passing reads and writes to an injected
 * IEstatus_EventosService. Every write action calls the service and then builds a
 * Spartan_Bitacora_SQL entry through BitacoraHelper, storing it with the second injected service.
 * This happens both on success and when a ServiceException is caught, so both outcomes leave a log
 * row. The Tunnel actions never touch the service. They call this same controller's routes on the
 * base address read from DBBaseURL, authenticating with a user and password taken from the query,
 * and relay what comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using Zalrimex.Services;
using Zalrimex.Core.Classes;
using System.Net;
using System.Net.Http;
using Zalrimex.Services.Estatus_Eventos;
using System.Configuration;
using Zalrimex.Core.Classes.Estatus_Eventos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    using Helpers = oAuth.WebApi.Helpers;

    /// <summary>
    /// Each action returns an HttpResponseMessage, using the JSON formatter for object bodies.
    /// </summary>
    public class Estatus_EventosController : BaseApiController
   {
      private IEstatus_EventosService service;
      private ISpartan_Bitacora_SQLService serviceBitacora;
      public string baseApi;
      /// <summary>
      /// Passed unchanged as the object identifier argument of every GetBitacora call in this
      /// controller.
      /// </summary>
      static int object_id=44442;

      /// <summary>
      /// Static, so all instances share one value. Each constructor call rewrites it with the same
      /// route. Tunnel URLs are built as baseApi + this + "/Action", so DBBaseURL must end with a
      /// separator or the route is glued onto its last segment.
      /// </summary>
      public static string ApiControllerUrl { get; set; }

		public Estatus_EventosController(IEstatus_EventosService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
           this.service = service;
           this.serviceBitacora = bitacoraService;
           // AppSettings yields null for an absent key, and calling ToString on that throws, so
           // construction fails when DBBaseURL is not configured.
           this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
           ApiControllerUrl = "api/Estatus_Eventos";
		}

      [System.Web.Http.Authorize]
      public HttpResponseMessage Get(int id)
      {
            // The service result is serialized as returned, with no lookup or reshaping here.
            Estatus_Eventos selVar = service.GetByKey(id, false);
         return Request.CreateResponse(HttpStatusCode.OK, selVar, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      public HttpResponseMessage GetAll()
      {
          IList<Estatus_Eventos> selVars = service.SelAll(false);
         return Request.CreateResponse(HttpStatusCode.OK, selVars, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.HttpGet]
      [System.Web.Http.Authorize]
      public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
      {
          // Fetches one page; where and order are passed straight to the service as given by the
          // caller.
          Estatus_EventosPagingModel pageModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
          // Runs a second query with the same filter, so RowCount holds the total number of
          // matches rather than the size of this page. For example, 3 rows shown of 40 matching
          // gives RowCount 40.
          pageModel.RowCount = service.ListaSelAllCount(where);
          return Request.CreateResponse(HttpStatusCode.OK, pageModel, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      public HttpResponseMessage GetAllComplete()
      {
          IList<Estatus_Eventos> selVars = service.SelAllComplete(false);
          return Request.CreateResponse(HttpStatusCode.OK, selVars, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      public HttpResponseMessage GetAll(string where, string order)
      {
          IList<Estatus_Eventos> selVars = service.SelAll(false, where, order);
           return Request.CreateResponse(HttpStatusCode.OK, selVars, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      public HttpResponseMessage Post(Estatus_Eventos varEstatus_Eventos)
      {
			if (ModelState.IsValid)
			{
  	            string msgErr = "-1";
                try
                {
                   // The insert result goes out as a string body and is parsed back with
                   // Convert.ToInt32 as the log key. This relies on the service returning an
                   // integer; a non-numeric result throws after the insert has already run.
                   msgErr = Convert.ToString(service.Insert(varEstatus_Eventos));
                   Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(msgErr), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), true);
                   serviceBitacora.Insert(bitacora);                  
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the log records 0.
                    Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), false, ex.Message);
                    serviceBitacora.Insert(bitacora);                  
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }				                
                return Request.CreateResponse(HttpStatusCode.OK, msgErr, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				// Collects one message per ModelState error, using the exception's message when
				// ErrorMessage is empty. Two failing fields yield two strings, which are
				// comma-joined for the log and returned as a list with the 400.
				var errorList = ModelState
									.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
									.ToList()).ToList();

                Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), false, string.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);              

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
			}
		}

      [System.Web.Http.Authorize]
      [System.Web.Http.HttpPut]
      public HttpResponseMessage Put(int id, Estatus_Eventos varEstatus_Eventos)
      {
			// The route id must equal the body's Clave. With a valid model, PUT id=5 carrying
			// Clave 7 falls to the else branch and returns 400 with an empty error list, because
			// ModelState holds no errors.
			if (ModelState.IsValid && id == varEstatus_Eventos.Clave)  
			{
  	            string msgErr = "-1";
                try
                {
                   msgErr = Convert.ToString(service.Update(varEstatus_Eventos));
                   // The log key is the route id, which at this point equals
                   // varEstatus_Eventos.Clave.
                   Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), true);
                   serviceBitacora.Insert(bitacora);                  
                }
                catch (ServiceException ex)
                {
                   Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), false,ex.Message);
                   serviceBitacora.Insert(bitacora);                  
                   return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }				                
                return Request.CreateResponse(HttpStatusCode.OK, msgErr, Configuration.Formatters.JsonFormatter);
			}
			else
			{
				var errorList = ModelState
									.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)
									.ToList()).ToList();

                // Logs a failed UPDATE with the route id even when the mismatch, not validation,
                // caused the rejection.
                Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos), false,string.Join(",",errorList.ToArray()));
                serviceBitacora.Insert(bitacora);              

				return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);                                   
			}
      }

      [System.Web.Http.Authorize]
      [System.Web.Http.HttpDelete]
      public HttpResponseMessage Delete(int id)
      {
            string msgErr = "-1";
            try
            {
               // The log payload is the serialized id alone, so deleting 12 records "12".
               msgErr = Convert.ToString(service.Delete(id));
               Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Eventos", new JavaScriptSerializer().Serialize(id), true);
               serviceBitacora.Insert(bitacora);                  
            }
            catch (ServiceException ex)
            {
               Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelEstatus_Eventos", new JavaScriptSerializer().Serialize(id), false,ex.Message);
               serviceBitacora.Insert(bitacora);                  
               return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }				                
            return Request.CreateResponse(HttpStatusCode.OK, msgErr, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      [System.Web.Http.HttpPut]
      public HttpResponseMessage Put_Datos_Generales(Estatus_Eventos varEstatus_Eventos_Datos_Generales)
      {            		
          string msgErr = "-1";
          try
          {
             msgErr = Convert.ToString(service.Update_Datos_Generales(varEstatus_Eventos_Datos_Generales));
             Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Eventos_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos_Datos_Generales), true);
             serviceBitacora.Insert(bitacora);                  
          }
          catch (ServiceException ex)
          {
              Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, varEstatus_Eventos_Datos_Generales.Clave, Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_Eventos", new JavaScriptSerializer().Serialize(varEstatus_Eventos_Datos_Generales), false, ex.Message);
              serviceBitacora.Insert(bitacora);                  
              return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
          }				                
          return Request.CreateResponse(HttpStatusCode.OK, msgErr, Configuration.Formatters.JsonFormatter);			      
      }

      [System.Web.Http.Authorize]
      public HttpResponseMessage Get_Datos_Generales(int id)
      {
          // Reads one record through the paging call, with start 1, size 1 and a filter on Clave.
          // First throws InvalidOperationException when no row matches, so an unknown id produces
          // an error instead of an empty body.
          Estatus_Eventos selVar = service.ListaSelAll(1, 1, "Estatus_Eventos.Clave='" + id.ToString() + "'", "").Estatus_Eventoss.First();
          // Copies only Clave and Descripcion into a fresh object, so every other field is sent
          // with its default value.
          Estatus_Eventos selVarDatosGenerales=new Estatus_Eventos();

          selVarDatosGenerales.Clave = selVar.Clave;
          selVarDatosGenerales.Descripcion = selVar.Descripcion;
 
          return Request.CreateResponse(HttpStatusCode.OK, selVarDatosGenerales, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.Authorize]
      [System.Web.Http.HttpGet]
      public HttpResponseMessage Estatus_EventosGenerateID()
      {
          // Inserts an entity with all default values. The key returned by the service is the
          // generated id, and it is also used as the log key.
          Estatus_Eventos varEstatus_Eventos = new Estatus_Eventos();
          string msgErr = "-1";
          try
          {
             msgErr = Convert.ToString(service.Insert(varEstatus_Eventos));
             Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(msgErr), Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Estatus_EventosGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Eventos), true);
             serviceBitacora.Insert(bitacora);                  
          }
          catch (ServiceException ex)
          {
              Spartan_Bitacora_SQL bitacora = Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Estatus_EventosGenerateID", new JavaScriptSerializer().Serialize(varEstatus_Eventos), false, ex.Message);
              serviceBitacora.Insert(bitacora);                  
			  return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
          }				                
          return Request.CreateResponse(HttpStatusCode.OK, msgErr, Configuration.Formatters.JsonFormatter);			                
      }




      [System.Web.Http.HttpGet]
      public HttpResponseMessage GetAllTunnel(string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        // Replaces the whole header collection with the one built from the supplied credentials.
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // Calls the authorized GetAll on the base API, deserializes the body into entities, then
        // re-serializes it with this API's JSON formatter.
        string resultStr = wc.DownloadString(baseApi+ApiControllerUrl+"/GetAll");
        JavaScriptSerializer serializer=new JavaScriptSerializer();         
        List<Estatus_Eventos> selVars = serializer.Deserialize<List<Estatus_Eventos>>(resultStr);
        return Request.CreateResponse(HttpStatusCode.OK, selVars, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.HttpGet]
      public HttpResponseMessage GetTunnel(int id, string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // The id is appended as a query value. The remote Get returns a single entity,
        // deserialized the same way as GetAll.
        string resultStr = wc.DownloadString(baseApi+ApiControllerUrl+"/Get?id=" + id.ToString());
        JavaScriptSerializer serializer=new JavaScriptSerializer();         
        Estatus_Eventos selVar = serializer.Deserialize<Estatus_Eventos>(resultStr);
        return Request.CreateResponse(HttpStatusCode.OK, selVar, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.HttpGet]
      public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // Sets UTF-8 so DownloadString decodes non-ASCII text in the paged JSON correctly.
        wc.Encoding=System.Text.Encoding.UTF8;
        // Where and Order are added only when non-empty and are escaped with EscapeDataString. The
        // remote ListaSelAll binds them to its where and order parameters, because Web API query
        // binding ignores case.
        string resultStr = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" :"&Where=" + Uri.EscapeDataString(Where) ) + (string.IsNullOrEmpty(Order) ? "" :"&Order=" + Uri.EscapeDataString(Order) ));
        HttpResponseMessage myresponse = new HttpResponseMessage(HttpStatusCode.OK);
        // Relays the remote body untouched as text/plain, without parsing it into a paging model.
        myresponse.Content = new StringContent(resultStr, System.Text.Encoding.UTF8, "text/plain");
        return myresponse;
      }

      [System.Web.Http.HttpPost]
      public HttpResponseMessage PostTunnel(Estatus_Eventos emp, string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
        // Content-Type is set after the header collection is replaced; otherwise the replacement
        // would discard it.
        wc.Headers["Content-Type"] = "application/json";
        JavaScriptSerializer serializer=new JavaScriptSerializer();
        string data=serializer.Serialize(emp);
        // UploadString returns the remote body as a string, which is then wrapped again as a JSON
        // string. A remote body of "15" in quotes therefore reaches the client as a string whose
        // content includes those quotes.
        string resultStr = wc.UploadString(new Uri(baseApi+ApiControllerUrl+"/Post"), "POST", data);
        return Request.CreateResponse(HttpStatusCode.OK, resultStr, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.HttpPut]
      public HttpResponseMessage PutTunnel(Estatus_Eventos emp, string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
        wc.Headers["Content-Type"] = "application/json";
          JavaScriptSerializer serializer=new JavaScriptSerializer();
        string data=serializer.Serialize(emp);
        // Takes the route id from emp.Clave, so the remote Put's id-equals-Clave check passes for
        // the same entity.
        string resultStr = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", data);
        return Request.CreateResponse(HttpStatusCode.OK, resultStr, Configuration.Formatters.JsonFormatter);
      }

      [System.Web.Http.HttpDelete]
      public HttpResponseMessage DeleteTunnel(int id, string user, string password)
      {
        System.Net.WebClient wc = new System.Net.WebClient();
        wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
        wc.Headers["Content-Type"] = "application/json";
        // Sends DELETE through UploadString with an empty body. The id travels only in the query
        // string.
        string resultStr = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
        return Request.CreateResponse(HttpStatusCode.OK, resultStr, Configuration.Formatters.JsonFormatter);
      }

   }
}
