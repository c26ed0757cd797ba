/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Clasificacion_Ingredientes
 * records through an injected service. After each write it builds a log record with
 * BitacoraHelper.GetBitacora and stores it through a second service. A write that hits a
 * ServiceException is also logged, and the endpoint returns 500 with the exception message. The
 * tunnel methods take a user and password and obtain an authentication header from TokenManager.
 * They then call this same controller's endpoints over HTTP at baseApi plus ApiControllerUrl and
 * relay the answer. They carry no Authorize attribute, while every other endpoint does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using Zalrimex.Services.Clasificacion_Ingredientes;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System.Configuration;


namespace Zalrimex.WebApi.Controllers
{
    public class Clasificacion_IngredientesController : BaseApiController
    {
        /// <summary>
        /// Data access for Clasificacion_Ingredientes; every non-tunnel endpoint delegates its
        /// reads and writes here.
        /// </summary>
        private IClasificacion_IngredientesService service;
        /// <summary>
        /// Receives one log record per write attempt, whether it succeeded, failed in the service
        /// or failed validation.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root address the tunnel methods call back into. It comes from the DBBaseURL app setting;
        /// if that key is absent, ToString on null throws and the controller cannot be constructed.
        /// </summary>
        public string baseApi; 

        /// <summary>
        /// Static and reassigned by every constructor, so all instances share the same value.
        /// Tunnel URLs are plain concatenations, so a baseApi of "X/" yields
        /// "X/api/Clasificacion_Ingredientes/GetAll"; without a trailing slash on baseApi, the
        /// segments run together.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Clasificacion_IngredientesController(IClasificacion_IngredientesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/" + "Clasificacion_Ingredientes";
        }
        /// <summary>
        /// Passed as the object identifier in every log record this controller writes.
        /// </summary>
        private static int object_id = 44302;

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Get(int id)
        {
            // The false flag is passed through unchanged; this method adds no handling of its own
            // for a missing key.
            var varClasificacion_Ingredientes = service.GetByKey(id, false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientes, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll()
        {
            var varClasificacion_Ingredientes = service.SelAll(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientes, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpGet()]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
          // The where and order strings go to the service as given, and the paging values are not
          // checked here.
          var varClasificacion_IngredientesPagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
          // RowCount comes from a second call that receives only the where filter, so it does not
          // depend on startRowIndex or maximumRows.
          varClasificacion_IngredientesPagingModel.RowCount = service.ListaSelAllCount(where);
          return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_IngredientesPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAllComplete()
        {
            var varClasificacion_Ingredientes = service.SelAllComplete(false);
            return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientes, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var varClasificacion_Ingredientes = service.SelAll(false, where, order);
            return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientes, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes varClasificacion_Ingredientes)
        {
            // Invalid models skip the service entirely and go to the 400 branch, which logs the
            // validation messages.
            if (ModelState.IsValid)
            {

              // Stays "-1" only until Insert returns; on a ServiceException the method returns
              // before this value is used.
              String varId = "-1";
              try
              {
                // The insert result is turned into a string here, then back into an int for the
                // log record. A result that is not numeric therefore throws FormatException, which
                // the ServiceException handler does not catch.
                varId = Convert.ToString(service.Insert(varClasificacion_Ingredientes));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varId), BitacoraHelper.TypeSql.INSERT, "sp_InsClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), true);
                // Logging comes after the insert. A ServiceException thrown while logging reaches
                // the handler below, so the row may already exist even though the caller gets a
                // 500.
                serviceBitacora.Insert(bitacora);
              }
              catch (Zalrimex.Core.Exceptions.Service.ServiceException serviceEx)
              {
                // No id is known after a failed insert, so the log record uses 0.
                Spartan_Bitacora_SQL error = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), true);
                serviceBitacora.Insert(error);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
              }
              return Request.CreateResponse(HttpStatusCode.OK, varId, this.Configuration.Formatters.JsonFormatter);

            }
            else
            {
              // Collects one message per model error from every property. When ErrorMessage is
              // empty it falls back to the exception message, which is typical of body conversion
              // errors. Two field errors give a two-item list, joined with commas for the log and
              // returned as a JSON array.
              var r1 = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
              Spartan_Bitacora_SQL e = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), false, String.Join(",", r1.ToArray()));
              serviceBitacora.Insert(e);
              return this.Request.CreateResponse(HttpStatusCode.BadRequest, r1);
            }
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpPut()]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes varClasificacion_Ingredientes)
        {
          // The route id must match the body's Clave. A valid model with id 5 and Clave 7 lands in
          // the else branch with no model errors, so the caller gets 400 with an empty array.
          if (ModelState.IsValid && id == varClasificacion_Ingredientes.Clave)
          {
            String ret = "-1";
            try
            {
              // The text form of whatever Update returns is sent back as the response body.
              ret = Convert.ToString(service.Update(varClasificacion_Ingredientes));
              Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), true);
              serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException serviceEx)
            {
              // Unlike the failed insert, the failed update logs the route id, a false flag and
              // the exception message.
              Spartan_Bitacora_SQL error = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), false, serviceEx.Message);
              serviceBitacora.Insert(error);
              return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ret, this.Configuration.Formatters.JsonFormatter);
          }
          else
          {
            var r1 = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
            Spartan_Bitacora_SQL e = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), false, String.Join(",", r1.ToArray()));
            serviceBitacora.Insert(e);
            return this.Request.CreateResponse(HttpStatusCode.BadRequest, r1);
          }
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
          // Delete needs no body and does no validation, so any id reaches the service.
          String ret = "-1";
          try
          {
            ret = Convert.ToString(service.Delete(id));
            // The logged payload is only the serialized id; for id 12 it is "12".
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(id), true);
            serviceBitacora.Insert(bitacora);
          }
          catch (Zalrimex.Core.Exceptions.Service.ServiceException serviceEx)
          {
            Spartan_Bitacora_SQL error = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(id), false, serviceEx.Message);
            serviceBitacora.Insert(error);
            return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
          }
          return Request.CreateResponse(HttpStatusCode.OK, ret, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpPut()]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes varClasificacion_Ingredientes_Datos_Generales)
        {
          // Applies no ModelState or id check; the record's own Clave is the only key used, both
          // by the service call and by the log records.
          String ret = "-1";
          try
          {
            ret = Convert.ToString(service.Update_Datos_Generales(varClasificacion_Ingredientes_Datos_Generales));
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varClasificacion_Ingredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes_Datos_Generales), true);
            serviceBitacora.Insert(bitacora);
          }
          catch (Zalrimex.Core.Exceptions.Service.ServiceException serviceEx)
          {
            Spartan_Bitacora_SQL error = BitacoraHelper.GetBitacora(Request, object_id, varClasificacion_Ingredientes_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdClasificacion_Ingredientes", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes_Datos_Generales), false, serviceEx.Message);
            serviceBitacora.Insert(error);
            return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
          }
          return Request.CreateResponse(HttpStatusCode.OK, ret, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
          // Asks for one row filtered on the key. For id 7 the filter is
          // "Clasificacion_Ingredientes.Clave='7'". If nothing matches, First throws
          // InvalidOperationException instead of returning 404.
          var varClasificacion_Ingredientes = service.ListaSelAll(1, 1, "Clasificacion_Ingredientes.Clave='" + id + "'", "").Clasificacion_Ingredientess.First();

          // Only Clave and Descripcion are copied into a fresh object, so every other property in
          // the response keeps its default value.
          var varClasificacion_IngredientesLimited = new Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes();
          varClasificacion_IngredientesLimited.Clave = varClasificacion_Ingredientes.Clave;
          varClasificacion_IngredientesLimited.Descripcion = varClasificacion_Ingredientes.Descripcion;

          return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_IngredientesLimited, this.Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize()]
        [System.Web.Http.HttpGet()]
        public HttpResponseMessage Clasificacion_IngredientesGenerateID()
        {
          // Inserts a default-constructed record and returns the new key as text, so this GET
          // endpoint creates a row on every call.
          var varClasificacion_Ingredientes = new Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes();
          String ret = "-1";
          try
          {
            ret = Convert.ToString(service.Insert(varClasificacion_Ingredientes));
            Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(ret), BitacoraHelper.TypeSql.INSERT, "sp_Clasificacion_IngredientesGenerateID", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), true);
            serviceBitacora.Insert(bitacora);
          }
          catch (Zalrimex.Core.Exceptions.Service.ServiceException serviceEx)
          {
            // As in Post, the failure record uses id 0 because no key was produced.
            Spartan_Bitacora_SQL error = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Clasificacion_IngredientesGenerateID", new JavaScriptSerializer().Serialize(varClasificacion_Ingredientes), true);
            serviceBitacora.Insert(error);
            return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceEx.Message);
          }
          return Request.CreateResponse(HttpStatusCode.OK, ret, this.Configuration.Formatters.JsonFormatter);
        }

        #region tunnel methods

        /// <summary>
        /// Uses the given credentials to call GetAll on this same API, then deserializes the list
        /// and serializes it again with the JSON formatter.
        /// </summary>
        [System.Web.Http.HttpGet()]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The returned header collection becomes the WebClient's Headers, so every outgoing
            // request carries it.
            var authenticationHeader = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = authenticationHeader })
            {
                String varClasificacion_IngredientessString = wc.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
                var serializer = new JavaScriptSerializer();
                var varClasificacion_Ingredientess = serializer.Deserialize<List<Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes>>(varClasificacion_IngredientessString);
                return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientess, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [System.Web.Http.HttpGet()]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Same round trip as GetAllTunnel, but for a single key passed as the id query value.
            var authenticationHeader = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user,password);
            
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = authenticationHeader })
            {
                String varClasificacion_IngredientesString = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
                var serializer = new JavaScriptSerializer();
                var varClasificacion_Ingredientes = serializer.Deserialize<Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes>(varClasificacion_IngredientesString);
                return this.Request.CreateResponse(HttpStatusCode.OK, varClasificacion_Ingredientes, this.Configuration.Formatters.JsonFormatter);
            }

        }

        [System.Web.Http.HttpGet()]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            var authenticationHeader = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF8 on the WebClient, so non-ASCII text in the downloaded
            // page decodes correctly.
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = authenticationHeader, Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are escaped and appended only when they are non-empty. For 0, 10
                // and a Where of "Clave=1", the query becomes
                // "?startRowIndex=0&maximumRows=10&Where=Clave%3D1". The capitalized names still
                // bind to where and order because Web API matches query names without regard to
                // case.
                String varClasificacion_IngredientessString = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

                // The downstream JSON is passed on untouched as text/plain, unlike the other
                // tunnels, which re-wrap it with the JSON formatter.
                HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.OK);
                resp.Content = new StringContent(varClasificacion_IngredientessString, System.Text.Encoding.UTF8, @"text/plain");

                return resp;
            }
        }

        [System.Web.Http.HttpPost()]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes emp, string user, string password)
        {
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                // Added after the authentication headers are assigned, so it joins that same
                // collection.
                wc.Headers["Content-Type"] = "application/json";
                var serializer = new JavaScriptSerializer();
                string json = serializer.Serialize(emp);
                // The downstream reply is kept as a raw string and then formatted as JSON again,
                // so the caller receives a JSON string whose content is the reply text.
                var respuesta = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, respuesta, this.Configuration.Formatters.JsonFormatter);
            }

        }

        [System.Web.Http.HttpPut()]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes emp, string user, string password)
        {
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                wc.Headers["Content-Type"] = "application/json";
                var serializer = new JavaScriptSerializer();
                string json = serializer.Serialize(emp);
                // The Id query value is taken from emp.Clave, which satisfies the key check inside
                // Put.
                var respuesta = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", json);
                return this.Request.CreateResponse(HttpStatusCode.OK, respuesta, this.Configuration.Formatters.JsonFormatter);
            }
        }

        [System.Web.Http.HttpDelete()]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (System.Net.WebClient wc = new System.Net.WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password) })
            {
                wc.Headers["Content-Type"] = "application/json";
                // Sends DELETE with an empty body; the key travels only in the query string.
                var respuesta = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
                return this.Request.CreateResponse(HttpStatusCode.OK, respuesta, this.Configuration.Formatters.JsonFormatter);
            }
        }

        #endregion
    }
}
