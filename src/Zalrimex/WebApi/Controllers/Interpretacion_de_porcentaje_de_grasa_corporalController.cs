/*
 * Exposes authorized Web API endpoints that read, page, insert, update and delete
 * Interpretacion_de_porcentaje_de_grasa_corporal records through the injected service. It also
 * offers Tunnel endpoints that take a user and password and replay the same calls over HTTP
 * against a configured base URL. Each write action (Post, Put, Delete, Put_Datos_Generales and the
 * ID generator) calls the service first. It then stores a Spartan_Bitacora_SQL entry built by
 * BitacoraHelper, both on success and on a ServiceException, before it responds. The Tunnel
 * methods depend on baseApi and ApiControllerUrl, which the constructor fills each time an
 * instance is created.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Results;
using System.Web;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Interpretacion_de_porcentaje_de_grasa_corporal;
using Zalrimex.Services.Interpretacion_de_porcentaje_de_grasa_corporal;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
namespace Zalrimex.WebApi.Controllers
{
    public class Interpretacion_de_porcentaje_de_grasa_corporalController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call in this
        /// controller, so all log entries written here share this value.
        /// </summary>
        private static int object_id = 44385;
        /// <summary>
        /// Data access for the records; every read and write action delegates to it.
        /// </summary>
        IInterpretacion_de_porcentaje_de_grasa_corporalService service;
        /// <summary>
        /// Receives the log entry that each write action builds, whether the write succeeded or
        /// failed.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL of the API that the Tunnel methods call, read from the DBBaseURL app setting in
        /// the constructor.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; each constructor call writes the same route prefix,
        /// which the Tunnel methods append to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public Interpretacion_de_porcentaje_de_grasa_corporalController(IInterpretacion_de_porcentaje_de_grasa_corporalService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // Calling ToString on the setting throws NullReferenceException when the DBBaseURL key
            // is absent, so the controller cannot be constructed without it.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Interpretacion_de_porcentaje_de_grasa_corporal";
        }
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch, so whatever GetByKey yields for the key is sent with
            // status 200.
            Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered, unordered list of every record.
            IList<Interpretacion_de_porcentaje_de_grasa_corporal> varInterpretacion_de_porcentaje_de_grasa_corporal = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporal, Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Fetches one page starting at startRowIndex with at most maximumRows rows, filtered
            // by where and sorted by order; empty strings are passed to the service as given.
            Interpretacion_de_porcentaje_de_grasa_corporalPagingModel iPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page does not carry the total, so a second query counts all rows matching the
            // same where and stores the result in RowCount. With that total a client can work out
            // the page count: RowCount 45 with maximumRows 10 gives 5 pages.
            iPagingModel.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, iPagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Uses the service's SelAllComplete variant instead of SelAll.
            IList<Interpretacion_de_porcentaje_de_grasa_corporal> varInterpretacion_de_porcentaje_de_grasa_corporal = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where ,string order)
        {
            // Overload that takes a filter and a sort; the leading false is passed to SelAll as
            // given.
            IList<Interpretacion_de_porcentaje_de_grasa_corporal> varInterpretacion_de_porcentaje_de_grasa_corporal = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporal, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal)
        {
            // Only a body that passed model binding and validation reaches the service; anything
            // else is logged and answered with 400.
            if (ModelState.IsValid)
            {
                // The success path always overwrites this value, and the failure path returns
                // before it is sent.
                string varInterpretacion_de_porcentaje_de_grasa_corporalId = "-1";
                try
                {
                    // Insert's result is converted to a string for the response and back to int
                    // for the log entry. A non-numeric result would make Convert.ToInt32 throw
                    // FormatException, which the ServiceException handler does not catch.
                    varInterpretacion_de_porcentaje_de_grasa_corporalId = Convert.ToString(service.Insert(varInterpretacion_de_porcentaje_de_grasa_corporal));
                    //Bitacora
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, Convert.ToInt32(varInterpretacion_de_porcentaje_de_grasa_corporalId), BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal));
                    // This runs after the insert has completed, so any exception thrown here
                    // propagates even though the record already exists.
                    serviceBitacora.Insert(varBitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Bitacora
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal), true, null);
                    // The failure entry uses 0 as the key, since no record was created, and passes
                    // true and null as the extra arguments. It is written before the 500 response
                    // that carries the exception message.
                    serviceBitacora.Insert(varBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporalId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one list. Each item is the error message
                // when that is non-empty, otherwise the message of the attached exception, as with
                // values that failed to bind.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal), false, string.Join(",", errors.ToArray()));
                // Invalid input is logged too, with the errors joined by commas: two errors A and
                // B become A,B.
                serviceBitacora.Insert(varBitacora);

                // The 400 response carries the error list as its body.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal)
        {
            // Both a valid model and a route id equal to the body's Folio are required. A valid
            // body with a different Folio falls to the else branch with no model errors, so it
            // returns 400 with an empty list and logs an empty error string.
            if (ModelState.IsValid && id == varInterpretacion_de_porcentaje_de_grasa_corporal.Folio)
            {
                string varInterpretacion_de_porcentaje_de_grasa_corporalId = "-1";
                try
                {
                    // The 200 response sends back Update's return value, not the route id.
                    varInterpretacion_de_porcentaje_de_grasa_corporalId = Convert.ToString(service.Update(varInterpretacion_de_porcentaje_de_grasa_corporal));
                    //Bitacora
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal));
                    serviceBitacora.Insert(varBitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Bitacora
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal), false, ex.Message);
                    // Unlike Post, the failure entry keeps the route id as its key and records the
                    // exception message.
                    serviceBitacora.Insert(varBitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporalId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string varInterpretacion_de_porcentaje_de_grasa_corporalId = "-1";
            try
            {
                // Deletes by key; the log stores the serialized id rather than a record, because
                // no body is received.
                varInterpretacion_de_porcentaje_de_grasa_corporalId = Convert.ToString(service.Delete(id));
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(varBitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelInterpretacion_de_porcentaje_de_grasa_corporal", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(varBitacora);
                // Returns 500 with the service's message once the failure has been logged.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporalId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// This action has no ModelState or id check: the body goes straight to
        /// Update_Datos_Generales, and its Folio is the key written to the log in both outcomes.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales)
        {
            string varInterpretacion_de_porcentaje_de_grasa_corporalId = "-1";
            try
            {
                // The result of Update_Datos_Generales, stringified, is what the 200 response
                // returns.
                varInterpretacion_de_porcentaje_de_grasa_corporalId = Convert.ToString(service.Update_Datos_Generales(varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales));
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_de_porcentaje_de_grasa_corporal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales));
                serviceBitacora.Insert(varBitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdInterpretacion_de_porcentaje_de_grasa_corporal", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporalId, Configuration.Formatters.JsonFormatter);

        }
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Passes 1 and 1 as startRowIndex and maximumRows with a where string built from the
            // id, so id 7 gives Interpretacion_de_porcentaje_de_grasa_corporal.Folio='7'. First
            // throws InvalidOperationException when no record matches.
            Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales = service.ListaSelAll(1, 1, "Interpretacion_de_porcentaje_de_grasa_corporal.Folio='" + id.ToString() + "'", "").Interpretacion_de_porcentaje_de_grasa_corporals.First<Interpretacion_de_porcentaje_de_grasa_corporal>();

            // Copies only the general-data fields into a fresh object, so every other property
            // keeps its default in the response.
            Interpretacion_de_porcentaje_de_grasa_corporal varData = new Interpretacion_de_porcentaje_de_grasa_corporal();
            varData.Folio = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Folio;
            varData.Nombre = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Nombre;
            varData.Descripcion = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Descripcion;
            varData.Sexo = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Sexo;
            varData.Sexo_Sexo = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Sexo_Sexo;
            varData.Limite_inferior_Edad = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Limite_inferior_Edad;
            varData.Limite_superior_Edad = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Limite_superior_Edad;
            varData.Limite_inferior = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Limite_inferior;
            varData.Limite_superior = varInterpretacion_de_porcentaje_de_grasa_corporal_Datos_Generales.Limite_superior;
            return Request.CreateResponse(HttpStatusCode.OK, varData, Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_de_porcentaje_de_grasa_corporalGenerateID()
        {
            // Inserts a new, default-valued record so that the service assigns a key, and returns
            // that key to the caller. The log names the GenerateID procedure rather than the
            // insert one.
            Interpretacion_de_porcentaje_de_grasa_corporal varInterpretacion_de_porcentaje_de_grasa_corporal = new Interpretacion_de_porcentaje_de_grasa_corporal();
            string varInterpretacion_de_porcentaje_de_grasa_corporalId = "-1";
            try
            {
                varInterpretacion_de_porcentaje_de_grasa_corporalId = Convert.ToString(service.Insert(varInterpretacion_de_porcentaje_de_grasa_corporal));
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, Convert.ToInt32(varInterpretacion_de_porcentaje_de_grasa_corporalId), BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_de_porcentaje_de_grasa_corporalGenerateID", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal));
                serviceBitacora.Insert(varBitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Bitacora
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, Interpretacion_de_porcentaje_de_grasa_corporalController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Interpretacion_de_porcentaje_de_grasa_corporalGenerateID", new JavaScriptSerializer().Serialize(varInterpretacion_de_porcentaje_de_grasa_corporal), true, null);
                // The failure entry has the same shape as in Post: key 0 and the extra arguments
                // true and null.
                serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, varInterpretacion_de_porcentaje_de_grasa_corporalId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// The Tunnel methods carry no [Authorize]. Each one builds authentication headers from the
        /// supplied user and password through TokenManager and calls this controller's own route on
        /// baseApi.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The WebClient is disposed when the using block ends. A non-success HTTP status from
            // the remote call surfaces as a WebException rather than as a response here.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                var result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
                // Deserializes the remote JSON into records, then serializes them again through
                // the JSON formatter.
                var myData = new JavaScriptSerializer().Deserialize<List<Interpretacion_de_porcentaje_de_grasa_corporal>>(result);
                return Request.CreateResponse(HttpStatusCode.OK, myData, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The id is appended as a query-string parameter of the remote Get.
                var result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
                var myData = new JavaScriptSerializer().Deserialize<Interpretacion_de_porcentaje_de_grasa_corporal>(result);
                return Request.CreateResponse(HttpStatusCode.OK, myData, Configuration.Formatters.JsonFormatter);
            }
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Where and Order are URL-escaped and left out entirely when null or empty, so a Where
            // of Folio=3 becomes &Where=Folio%3D3.
            dynamic Uri = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + System.Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + System.Uri.EscapeDataString(Order));
            // Setting Encoding to UTF8 makes DownloadString decode the remote body as UTF-8.
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = System.Text.Encoding.UTF8 })
            {
                var r2 = client.DownloadString(Uri);
                // The remote body is returned unchanged as text/plain without deserializing, so
                // the paging model's JSON reaches the caller exactly as received.
                var outgoingQueryResponse = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(r2, System.Text.Encoding.UTF8, "text/plain") };
                return outgoingQueryResponse;
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Interpretacion_de_porcentaje_de_grasa_corporal emp, string user, string password)
        {
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                // The JSON content type lets the remote Post bind the serialized body.
                client.Headers["Content-Type"] = "application/json";
                JavaScriptSerializer json = new JavaScriptSerializer();
                string data = json.Serialize(emp);
                // UploadString returns the remote response body, which for Post is the serialized
                // new key string; that string is wrapped as JSON again with status 200.
                var r2 = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", data);
                return Request.CreateResponse(HttpStatusCode.OK, r2, Configuration.Formatters.JsonFormatter); ;
            }
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Interpretacion_de_porcentaje_de_grasa_corporal emp, string user, string password)
        {
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                client.Headers["Content-Type"] = "application/json";
                JavaScriptSerializer json = new JavaScriptSerializer();
                string data = json.Serialize(emp);
                // The remote Put requires its query id to equal the body's Folio, so both values
                // come from emp.Folio here.
                var r2 = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", data);
                return Request.CreateResponse(HttpStatusCode.OK, r2, Configuration.Formatters.JsonFormatter); ;
            }
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            using (var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) })
            {
                client.Headers["Content-Type"] = "application/json";
                // DELETE is sent with an empty body; the id travels in the query string.
                var r2 = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
                return Request.CreateResponse(HttpStatusCode.OK, r2, Configuration.Formatters.JsonFormatter); ;
            }
        }
    }
}
