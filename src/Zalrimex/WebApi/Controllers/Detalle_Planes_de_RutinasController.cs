/*
 * Exposes Web API endpoints that read and write Detalle_Planes_de_Rutinas records through
 * IDetalle_Planes_de_RutinasService. After each insert, update or delete, it writes a
 * Spartan_Bitacora_SQL entry through ISpartan_Bitacora_SQLService, whether the service call
 * succeeded or threw a ServiceException. Read actions return the service result as JSON with 200.
 * Write actions return the resulting key as a string with 200, the exception message with 500, or
 * the validation messages with 400. The Tunnel actions take a user and password, get an auth
 * header from TokenManager, and replay the call with WebClient against this controller's own
 * routes at the configured base URL.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Net.Http;
using System.Net;
using System.Text;
using Zalrimex.Services.Detalle_Planes_de_Rutinas;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Detalle_Planes_de_Rutinas;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Net.Http.Formatting;
using System.Web.Http.Routing;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Configuration;
using Zalrimex.Core.Exceptions.Service;
using System.Linq;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers

{
public class Detalle_Planes_de_RutinasController : BaseApiController
{   
    /// <summary>
    /// Service that performs all storage for this entity; every action except the Tunnel ones goes
    /// through it.
    /// </summary>
    IDetalle_Planes_de_RutinasService service;
    ISpartan_Bitacora_SQLService serviceBitacora;
    public static string ApiControllerUrl { get; set; }

    /// <summary>
    /// Passed as the object id to every GetBitacora call, so each log entry written here carries
    /// it; it is static and shared by all instances.
    /// </summary>
    private static int object_id = 44571;//Object ID Detalle_Planes_de_Rutinass
    public string baseApi;
    /// <summary>
    /// Both services come from the dependency resolver. If the DBBaseURL setting is missing, the
    /// indexer returns null and the ToString call throws, so construction fails. ApiControllerUrl
    /// is static and is reset to the same value on each construction. The Tunnel actions join
    /// baseApi and ApiControllerUrl with no separator, so baseApi must supply the trailing slash.
    /// </summary>
    public Detalle_Planes_de_RutinasController(IDetalle_Planes_de_RutinasService service, ISpartan_Bitacora_SQLService bitacoraService)
    {
        this.service = service;
        this.serviceBitacora = bitacoraService;
        baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
        ApiControllerUrl = "api/Detalle_Planes_de_Rutinas";
    }

    
    //API
    [Authorize]
    public HttpResponseMessage Get(int id)
    {
        // The service result is returned as is with 200; there is no separate not-found branch
        // here.
        Detalle_Planes_de_Rutinas vardb = service.GetByKey(id, false);
        return Request.CreateResponse(HttpStatusCode.OK, vardb, Configuration.Formatters.JsonFormatter);
    }
    [Authorize]
    public HttpResponseMessage GetAll()
    {
        IList<Detalle_Planes_de_Rutinas> lst = service.SelAll(false);
        return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
    }

    /// <summary>
    /// Makes two service calls with the same where text: one for the requested page and one for the
    /// count. RowCount is therefore the total number of matching rows, not the page size. The where
    /// and order strings reach the service unchanged.
    /// </summary>
    [Authorize]
    [HttpGet]
    public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
    {
        Detalle_Planes_de_RutinasPagingModel lst = service.ListaSelAll(startRowIndex, maximumRows, where, order);
        lst.RowCount = service.ListaSelAllCount(where);

        return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
    }
     [Authorize]
    public HttpResponseMessage GetAllComplete()
    {
        IList<Detalle_Planes_de_Rutinas> lst = service.SelAllComplete(false);
        return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
    }
    /// <summary>
    /// Overload of GetAll that forwards the caller's filter and sort text to SelAll.
    /// </summary>
    [Authorize]
    public HttpResponseMessage GetAll(string where, string order)
    {
        IList<Detalle_Planes_de_Rutinas> lst = service.SelAll(false, where, order);
        return Request.CreateResponse(HttpStatusCode.OK, lst, Configuration.Formatters.JsonFormatter);
    }

    /// <summary>
    /// Inserts a record only when model binding and validation passed. Otherwise no service call is
    /// made and the failure is logged instead.
    /// </summary>
    [Authorize]
    public HttpResponseMessage Post(Detalle_Planes_de_Rutinas varDetalle_Planes_de_Rutinas)
    {
        if (ModelState.IsValid)
        {
            string idAux = "-1";
            try
            {
                idAux = Convert.ToString(service.Insert(varDetalle_Planes_de_Rutinas));
                 // The key returned as a string is parsed back to int for the log. The success
                 // entry is written only after Insert returned.
                 Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(idAux), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), true);
                 serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // Insert threw, so there is no key; the entry uses 0 and carries no error text.
                // Only ServiceException is caught here, and any other exception propagates without
                // a log entry.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

		    return Request.CreateResponse(HttpStatusCode.OK, idAux, Configuration.Formatters.JsonFormatter);
        }
        else
        {
            // Flattens every binding error into one list. It takes ErrorMessage when that is
            // non-empty and falls back to the attached exception's message otherwise. The list is
            // joined with commas for the log and returned as is in the 400 body.
            var errorList = (from m in ModelState.Values
                                from err in m.Errors
                                select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), false, String.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }
    }

    [Authorize]
    [HttpPut]
    public HttpResponseMessage Put(int id, Detalle_Planes_de_Rutinas varDetalle_Planes_de_Rutinas)
    {
        // The route id must equal the body's Folio. For example, a PUT with id 5 and Folio 6 takes
        // the else branch even when the model is valid.
        if (ModelState.IsValid && id == varDetalle_Planes_de_Rutinas.Folio) 
        {
            string idAux = "-1";
            try
            {
                idAux= Convert.ToString(service.Update(varDetalle_Planes_de_Rutinas));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, idAux, Configuration.Formatters.JsonFormatter);
        }
        else
        {
            // When the model is valid and only the id differs, there are no binding errors, so
            // this list is empty. The response is then 400 with an empty array, and the log
            // message is an empty string.
            var errorList = (from m in ModelState.Values
                                from err in m.Errors
                                select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
            
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), false, String.Join(",",errorList.ToArray()));
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }
    }

    [Authorize]
    [HttpDelete]
    public HttpResponseMessage Delete(int id)
    {
        string idAux = "-1";
        try
        {
            idAux= Convert.ToString(service.Delete(id));
            // Only the id is serialized into the log, since there is no body.
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(id), true);
            serviceBitacora.Insert(bitacora);
        }
        catch (ServiceException ex)
        {
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(id), false, ex.Message);
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, idAux, Configuration.Formatters.JsonFormatter);
    }

	/// <summary>
	/// Unlike Put, this action has no ModelState check and no route id. The log key is read from
	/// the body's Folio, and the entry reuses the regular update procedure name.
	/// </summary>
	[Authorize]
	[HttpPut]
    public HttpResponseMessage Put_Datos_Generales(Detalle_Planes_de_Rutinas varDetalle_Planes_de_Rutinas_Datos_Generales) 
    {
           string idAux = "-1";
            try
            {
                idAux= Convert.ToString(service.Update_Datos_Generales(varDetalle_Planes_de_Rutinas_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Planes_de_Rutinas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Planes_de_Rutinas_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_de_Rutinas", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, idAux, Configuration.Formatters.JsonFormatter);
    }
    
    [Authorize]
    public HttpResponseMessage Get_Datos_Generales(int id)
    {
        // Builds a filter on Folio from the integer id and asks for page 1 with size 1. First
        // throws InvalidOperationException when no row matches, so an unknown id does not produce
        // a 200.
        Detalle_Planes_de_Rutinas varTmp = service.ListaSelAll(1, 1, "Detalle_Planes_de_Rutinas.Folio='" + id.ToString() + "'", "").Detalle_Planes_de_Rutinass.First();

        // Copies a fixed set of fields into a fresh object, so only these values are filled in the
        // response. Every other property keeps its default.
        Detalle_Planes_de_Rutinas vardb = new Detalle_Planes_de_Rutinas();
        vardb.Folio = varTmp.Folio;
vardb.Numero_de_Dia = varTmp.Numero_de_Dia;
vardb.Numero_de_Dia_Dias_de_la_semana = varTmp.Numero_de_Dia_Dias_de_la_semana;
vardb.Fecha = varTmp.Fecha;
vardb.Orden_de_Realizacion = varTmp.Orden_de_Realizacion;
vardb.Secuencia_del_Ejercicio = varTmp.Secuencia_del_Ejercicio;
vardb.Enfoque_del_Ejercicio = varTmp.Enfoque_del_Ejercicio;
vardb.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio = varTmp.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio;
vardb.Ejercicio = varTmp.Ejercicio;
vardb.Ejercicio_Ejercicios = varTmp.Ejercicio_Ejercicios;
vardb.Realizado = varTmp.Realizado;

        return Request.CreateResponse(HttpStatusCode.OK, vardb, Configuration.Formatters.JsonFormatter);
    }
    /// <summary>
    /// Inserts a blank record through the ordinary Insert path and returns the key the service
    /// assigns. A failure is logged with key 0, the same way Post logs one.
    /// </summary>
    [Authorize]
    [HttpGet]
    public HttpResponseMessage Detalle_Planes_de_RutinasGenerateID()
    {
        Detalle_Planes_de_Rutinas varDetalle_Planes_de_Rutinas = new Detalle_Planes_de_Rutinas();
        string idAux = "-1";
        try
        {
            idAux = Convert.ToString(service.Insert(varDetalle_Planes_de_Rutinas));
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(idAux), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Planes_de_RutinasGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), true);
            serviceBitacora.Insert(bitacora);
        }
        catch (ServiceException ex)
        {
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Planes_de_RutinasGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Planes_de_Rutinas), true);
            serviceBitacora.Insert(bitacora);
            return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, idAux, Configuration.Formatters.JsonFormatter);
    }
    //FIN - API

    [HttpGet]
    public HttpResponseMessage GetAllTunnel(string user, string password)
    {
        // Calls this controller's GetAll over HTTP with the header built from the given
        // credentials. It then deserializes the JSON text into a list and serializes that list
        // again for the response.
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
        string req = c.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
        var DesObj = new JavaScriptSerializer();
        List<Detalle_Planes_de_Rutinas> detalles = DesObj.Deserialize<List<Detalle_Planes_de_Rutinas>>(req);
        return Request.CreateResponse(HttpStatusCode.OK, detalles, Configuration.Formatters.JsonFormatter);
    }
    [HttpGet]
    public HttpResponseMessage GetTunnel(int id, string user, string password)
    {
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // The id is appended to the query string as its integer text, so no escaping is needed.
        string req = c.DownloadString(baseApi + ApiControllerUrl + "/Get" + "?id=" + id);
        var DesObj = new JavaScriptSerializer();
        Detalle_Planes_de_Rutinas detalles = DesObj.Deserialize<Detalle_Planes_de_Rutinas>(req);
        return Request.CreateResponse(HttpStatusCode.OK, detalles, Configuration.Formatters.JsonFormatter);
    }

    /// <summary>
    /// Unlike the other Tunnel reads, this action does not deserialize. The downloaded text is
    /// returned as is with a text/plain content type.
    /// </summary>
    [HttpGet]
    public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
    {
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // The downstream JSON is decoded as UTF-8, so non-ASCII text in the results keeps its
        // characters.
        c.Encoding = Encoding.UTF8;
        // Where and Order are URL-escaped and added only when non-empty. For example,
        // startRowIndex 1, maximumRows 10 and an empty Where and Order produce
        // "…/ListaSelAll?startRowIndex=1&maximumRows=10".
        string req = c.DownloadString(
            baseApi + ApiControllerUrl + "/ListaSelAll" +
            "?startRowIndex=" + startRowIndex.ToString() +
            "&maximumRows=" + maximumRows.ToString() +
            (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
            (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

        var response = new HttpResponseMessage(HttpStatusCode.OK)
        {
            Content = new StringContent(req, Encoding.UTF8, "text/plain"),
        };
        return response;
    }

    [HttpPost]
    public HttpResponseMessage PostTunnel(Detalle_Planes_de_Rutinas emp,string user,string password)
    {
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        // The JSON content type lets the downstream Post bind the serialized body to its model
        // parameter.
        c.Headers["Content-Type"] = "application/json";
        string data = new JavaScriptSerializer().Serialize(emp);
        // The downstream response text, the new key or an error body, is returned as a JSON string
        // value rather than parsed.
        string req = c.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
        return Request.CreateResponse(HttpStatusCode.OK, req, Configuration.Formatters.JsonFormatter);
    }

    [HttpPut]
    public HttpResponseMessage PutTunnel(Detalle_Planes_de_Rutinas emp,string user,string password)
    {
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        c.Headers["Content-Type"] = "application/json";
        string data = new JavaScriptSerializer().Serialize(emp);
        // The query id is taken from the body's Folio, so the downstream Put's id check compares
        // equal values.
        string req = c.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put" + "?Id=" + emp.Folio), "PUT", data);
        return Request.CreateResponse(HttpStatusCode.OK, req, Configuration.Formatters.JsonFormatter);
    }

    [HttpDelete]
    public HttpResponseMessage DeleteTunnel(int id,string user,string password)
    {
        System.Net.WebClient c = new System.Net.WebClient();
        c.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
        c.Headers["Content-Type"] = "application/json";
        // DELETE is sent through UploadString with an empty body, and the id travels only in the
        // query string.
        string req = c.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete" + "?id=" + id), "DELETE", "");
        return Request.CreateResponse(HttpStatusCode.OK, req, Configuration.Formatters.JsonFormatter);
    }
}
}
