/*
 * Serves Seleccion_de_Rangos records over Web API by passing each request to the injected service
 * and returning the result as JSON. Insert, update and delete actions record each attempt through
 * serviceBitacora, then answer 200 with the service result as a string, 500 on ServiceException,
 * or 400 with model errors. The Tunnel actions do no data work themselves. They call this
 * controller's own routes over HTTP at the configured DBBaseURL, with auth headers built from a
 * user and password, and relay the reply. Those URLs rely on baseApi and ApiControllerUrl, which
 * the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Net.Http;

namespace Zalrimex.WebApi.Controllers
{
  public class Seleccion_de_RangosController : Zalrimex.WebApi.Controllers.BaseApiController
  {
    /// <summary>
    /// Every GetBitacora call in this controller passes this value, so all log entries written here
    /// carry the same object identifier.
    /// </summary>
    private static int object_id = 44287;
    private Zalrimex.Services.Seleccion_de_Rangos.ISeleccion_de_RangosService service;
    private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

    /// <summary>
    /// The tunnel actions build URLs by plain concatenation: baseApi + ApiControllerUrl +
    /// "/GetAll". The configured DBBaseURL must therefore end with a slash, or the route runs into
    /// the host part.
    /// </summary>
    public string baseApi;
    /// <summary>
    /// This property is static, so all controller instances share it. Each construction writes the
    /// same value again.
    /// </summary>
    public static string ApiControllerUrl { get; set; }
    public Seleccion_de_RangosController(Zalrimex.Services.Seleccion_de_Rangos.ISeleccion_de_RangosService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService) {
      this.service = service;    
      this.serviceBitacora = bitacoraService;
      // If the DBBaseURL key is absent, the indexer returns null and ToString throws, so the
      // controller cannot be constructed.
      baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
      ApiControllerUrl = "api/Seleccion_de_Rangos";
    }

    // GET api/Seleccion_de_Rangos/<id>
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage Get(int id) {
      // The record is returned as the service produced it. The false flag goes through unchanged,
      // as it does in GetAll and GetAllComplete.
      var varSeleccion_de_Rangos = service.GetByKey(id, false);
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSeleccion_de_Rangos, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage GetAll() {
      var Seleccion_de_Rangoss = service.SelAll(false);
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, Seleccion_de_Rangoss, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    [System.Web.Http.HttpGet]
    public System.Net.Http.HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "") {
      // The service returns one page of rows for the given offset and page size, filtered and
      // sorted by the raw where and order strings.
      Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_RangosPagingModel Seleccion_de_Rangoss = service.ListaSelAll(startRowIndex, maximumRows, where, order);
      // A separate count query with the same where fills RowCount, so the client gets the total
      // number of matching rows, not just the size of this page.
      Seleccion_de_Rangoss.RowCount = service.ListaSelAllCount(where);

      return Request.CreateResponse(System.Net.HttpStatusCode.OK, Seleccion_de_Rangoss, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage GetAllComplete() {
      var Seleccion_de_Rangoss = service.SelAllComplete(false);
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, Seleccion_de_Rangoss, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage GetAll(string where, string order) {
      var Seleccion_de_Rangoss = service.SelAll(false, where, order);
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, Seleccion_de_Rangoss, Configuration.Formatters.JsonFormatter);
    }

    // POST api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage Post(Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos varSeleccion_de_Rangos) {
      // The insert and the success log run only when model binding and validation passed.
      // Otherwise control goes to the 400 path below.
      if(ModelState.IsValid) {
        var result = "-1";
        try {
          result = Convert.ToString(service.Insert(varSeleccion_de_Rangos));
          // The string result is converted back to an int to serve as the logged key, so the
          // service's insert result must be an integer.
          var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSeleccion_de_Rangos", 
            new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), true, null);
          serviceBitacora.Insert(varBitacora);
        } catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) {
          // Only ServiceException is caught here. No key exists after a failed insert, so 0 is
          // logged. The client gets 500 with the exception message.
          var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSeleccion_de_Rangos",
            new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), true, null);
          serviceBitacora.Insert(varBitacora);
          return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
        }
        return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
      }
      // Errors from every model-state entry are flattened into one list. Each entry uses its
      // message, or its exception's message when the message is empty.
      var modelError = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
      var varBitacoraError = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsSeleccion_de_Rangos", 
        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), false, string.Join(",", modelError.ToArray()));
      serviceBitacora.Insert(varBitacoraError);
      return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, modelError);
    }

    // PUT api/Seleccion_de_Rangos/5
    [System.Web.Http.Authorize()]
    [System.Web.Http.HttpPut]
    public System.Net.Http.HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos varSeleccion_de_Rangos) {
      // The route id must equal the body's Clave. For example, id 5 with Clave 7 skips the update
      // and falls to the 400 path. If the model is otherwise valid, modelError is then an empty
      // list.
      if(ModelState.IsValid && id == varSeleccion_de_Rangos.Clave) {
        var result = "-1";
        try {
          result = Convert.ToString(service.Update(varSeleccion_de_Rangos));
          var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSeleccion_de_Rangos",
            new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), true, null);
          serviceBitacora.Insert(varBitacora);
        }
        catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) {
          // A failed update is logged with false and the exception message, under the route id.
          var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSeleccion_de_Rangos",
            new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), false, ex.Message);
          serviceBitacora.Insert(varBitacora);
          return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
        }
        return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
      }
      var modelError = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
      var varBitacoraError = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSeleccion_de_Rangos",
        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), false, string.Join(",", modelError.ToArray()));
      serviceBitacora.Insert(varBitacoraError);
      return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, modelError);
    }

    [System.Web.Http.Authorize()]
    [System.Web.Http.HttpDelete]
    public System.Net.Http.HttpResponseMessage Delete(int id)
    {
      // Delete has no body to validate, so only ServiceException from the service leads to the
      // error path.
      var result = "-1";
      try {
        result = Convert.ToString(service.Delete(id));
        // Only the id is serialized into the log payload, since no entity is sent.
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSeleccion_de_Rangos",
          new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
        serviceBitacora.Insert(varBitacora);
      }
      catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) {
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelSeleccion_de_Rangos",
          new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
        serviceBitacora.Insert(varBitacora);
        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
      }
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
    }

    // PUT api/Seleccion_de_Rangos/5
    [System.Web.Http.Authorize()]
    [System.Web.Http.HttpPut]
    public System.Net.Http.HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos varSeleccion_de_Rangos_Datos_Generales)
    {
      // Unlike Put, this action has no route id and no ModelState check. The key comes from the
      // body's Clave and is used for both the update and the log entries.
      var result = "-1";
      try {
        // Update_Datos_Generales receives the whole object. Which of its fields are written is up
        // to the service.
        result = Convert.ToString(service.Update_Datos_Generales(varSeleccion_de_Rangos_Datos_Generales));
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSeleccion_de_Rangos_Datos_Generales.Clave,
          oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdSeleccion_de_Rangos",
          new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos_Datos_Generales), true, null);
        serviceBitacora.Insert(varBitacora);
      }
      catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
      {
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varSeleccion_de_Rangos_Datos_Generales.Clave, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE,
          "sp_UpdSeleccion_de_Rangos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos_Datos_Generales), false, ex.Message);
        serviceBitacora.Insert(varBitacora);
        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
      }
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos
    [System.Web.Http.Authorize()]
    public System.Net.Http.HttpResponseMessage Get_Datos_Generales(int id) {
      // The id is placed into a quoted where clause, so id 5 gives Seleccion_de_Rangos.Clave='5'.
      // One row is requested starting at index 1. First() throws InvalidOperationException when no
      // row matches.
      var _temp = service.ListaSelAll(1, 1, "Seleccion_de_Rangos.Clave='" + id + "'", "").Seleccion_de_Rangoss.First();
      var varSeleccion_de_Rangos = new Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos();
      // Only Clave and Descripcion are copied into a fresh object, so the response carries
      // defaults for every other property.
      varSeleccion_de_Rangos.Clave = _temp.Clave;varSeleccion_de_Rangos.Descripcion = _temp.Descripcion;
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSeleccion_de_Rangos, Configuration.Formatters.JsonFormatter);
    }

    // GET api/Seleccion_de_Rangos/5
    [System.Web.Http.Authorize()]
    [System.Web.Http.HttpGet]
    public System.Net.Http.HttpResponseMessage Seleccion_de_RangosGenerateID() {
      // A default-constructed entity is inserted so the service creates a record and returns its
      // new key. That key is sent back to the caller.
      var varSeleccion_de_Rangos = new Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos();
      var result = "-1";
      try {
        result = Convert.ToString(service.Insert(varSeleccion_de_Rangos));
        // The log uses the generated key and names the operation sp_Seleccion_de_RangosGenerateID
        // instead of the regular insert procedure.
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Seleccion_de_RangosGenerateID", 
        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), true, null);
        serviceBitacora.Insert(varBitacora);
      }
      catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) {
        var varBitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Seleccion_de_RangosGenerateID", 
        new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varSeleccion_de_Rangos), true, null);
        serviceBitacora.Insert(varBitacora);
        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
      }
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
    }
    
    
    [System.Web.Http.HttpGet]
    public System.Net.Http.HttpResponseMessage GetAllTunnel(string user, string password) {
      // TokenManager builds the request headers from the user and password, which this
      // controller's authorized routes then receive.
      var client = new System.Net.WebClient() {
        Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
      };

      // WebClient throws WebException for a non-success status, so a failed remote call propagates
      // out of this action instead of becoming a response code here.
      var response = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

      // The JSON text is parsed into a typed list and serialized again by the Web API JSON
      // formatter on the way out.
      var varList = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos>>(response);

      return Request.CreateResponse(System.Net.HttpStatusCode.OK, varList, Configuration.Formatters.JsonFormatter);
    }

    [System.Web.Http.HttpGet]
    public System.Net.Http.HttpResponseMessage GetTunnel(int id, string user, string password) {
      var client = new System.Net.WebClient() {
        Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
      };

      // The id is appended as a query-string value to the remote Get route.
      var response = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
      Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos varSeleccion_de_Rangos = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos>(response);

      return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSeleccion_de_Rangos, Configuration.Formatters.JsonFormatter);
    }

    [System.Web.Http.HttpGet]
    public System.Net.Http.HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,
      string user, string password) {
      // Encoding is set so the downloaded body is decoded as UTF-8. The other tunnel actions use
      // the client's default.
      var client = new System.Net.WebClient() {
        Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
        Encoding = System.Text.Encoding.UTF8
      };
      // Where and Order are escaped and added only when non-empty. For example, startRowIndex 1,
      // maximumRows 10 and an empty Where and Order give
      // "/ListaSelAll?startRowIndex=1&maximumRows=10".
      var response = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
        (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

      // The remote body is relayed as text/plain without being parsed, unlike the other tunnel
      // reads.
      return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK) {
        Content = new System.Net.Http.StringContent(response, System.Text.Encoding.UTF8, "text/plain")
      };
    }

    [System.Web.Http.HttpPost]
    public System.Net.Http.HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos emp, string user, string password) {
      var client = new System.Net.WebClient();
      // Assigning Headers replaces the whole collection, so this must come before Content-Type is
      // set, or that header would be lost.
      client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
      client.Headers["Content-Type"] = "application/json";
      var objSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
      string parameters = objSerializer.Serialize(emp);
      // The entity is sent as JSON in a POST body to the remote Post action. The raw reply text is
      // kept as a string.
      var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", parameters);
      // The reply string is serialized again as a JSON string, so the caller receives the remote
      // result quoted inside JSON.
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
    }

    [System.Web.Http.HttpPut]
    public System.Net.Http.HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Seleccion_de_Rangos.Seleccion_de_Rangos emp, string user, string password) {
      var client = new System.Net.WebClient();
      client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
      client.Headers["Content-Type"] = "application/json";
      var objSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
      string parameters = objSerializer.Serialize(emp);
      // The route Id is taken from emp.Clave, so the id check in the remote Put always sees
      // matching values.
      var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", parameters);
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
    }

    [System.Web.Http.HttpDelete()]
    public System.Net.Http.HttpResponseMessage DeleteTunnel(int id, string user, string password) {
      var client = new System.Net.WebClient();
      client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
      client.Headers["Content-Type"] = "application/json";
      // UploadString is used with method DELETE and an empty body, so the id travels only in the
      // query string.
      var response = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
      return Request.CreateResponse(System.Net.HttpStatusCode.OK, response, Configuration.Formatters.JsonFormatter);
    }
  }
}
