/*
 * Exposes HTTP actions for reading and changing Parentescos_Empleados records. The read and write
 * actions pass the data work to the injected IParentescos_EmpleadosService. The insert, update,
 * delete and ID-generation actions share one pattern: call the service, then write an audit entry
 * built by BitacoraHelper.GetBitacora through the bitacora service, flagged true on success or
 * false with the error text on failure, turning a ServiceException into a 500 that carries its
 * message. The "Tunnel" actions skip the service. They turn a user and password into an
 * authentication header through TokenManager and call this controller's own routes over HTTP, at
 * the DBBaseURL setting joined with ApiControllerUrl, then relay the reply.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Parentescos_Empleados;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Parentescos_Empleados;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Net.Http.Formatting;
using System.Text;
using System.Net.Http.Headers;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Instance state is the two injected services plus baseApi. Only the tunnel actions read
    /// baseApi, but every action needs the constructor to succeed.
    /// </summary>
    public class Parentescos_EmpleadosController : BaseApiController
    {
        //The service instance and Contructor

        private IParentescos_EmpleadosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed as the object identifier to every audit entry written here, so all log rows from
        /// this controller are filed under the same object.
        /// </summary>
        static int object_id = 44438;
        /// <summary>
        /// Static and publicly settable, but each constructor overwrites it with the same relative
        /// path. The tunnel URLs are plain concatenation, so a base address ending in '/' joined
        /// with this path and "/GetAll" gives a well-formed route.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public string baseApi;

        public Parentescos_EmpleadosController(IParentescos_EmpleadosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer yields null for a missing key, and ToString on null throws.
            // A missing DBBaseURL therefore makes construction fail for every action, not just the
            // tunnels.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = @"api/Parentescos_Empleados";
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Get the specified object
            Parentescos_Empleados varParentescos_Empleados = service.GetByKey(id, false);

            // Return result to client
            return Request.CreateResponse(HttpStatusCode.OK, varParentescos_Empleados, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Get the requested resource(s)
            IList<Parentescos_Empleados> parentescos_empleadoss = service.SelAll(false);

            // Return result to client

            return Request.CreateResponse<IList<Parentescos_Empleados>>(HttpStatusCode.OK, parentescos_empleadoss, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Get the requested resource(s)
            Parentescos_EmpleadosPagingModel list = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count uses the same filter but no paging, so RowCount is the total number of
            // matching rows. For example, 45 matches with maximumRows 10 return 10 items and
            // RowCount 45, which lets the client work out the page count.
            list.RowCount = service.ListaSelAllCount(where);

            // Return result to client

            return Request.CreateResponse<Parentescos_EmpleadosPagingModel>(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Get the requested resource(s)
            IList<Parentescos_Empleados> parentescos_empleadoss = service.SelAllComplete(false);

            // Return result to client
            return Request.CreateResponse<IList<Parentescos_Empleados>>(HttpStatusCode.OK, parentescos_empleadoss, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Get the requested resource(s)
            IList<Parentescos_Empleados> parentescos_empleadoss = service.SelAll(false, where, order);

            // Return result to client
            return Request.CreateResponse<IList<Parentescos_Empleados>>(HttpStatusCode.OK, parentescos_empleadoss, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Parentescos_Empleados varParentescos_Empleados)
        {
            // Insert new pattern
            if (ModelState.IsValid)
            {
                // Insert the new object
                string strInsertedObject = "-1";

                try
                {
                    // The service result becomes text that serves as the response body. It is
                    // parsed back with Convert.ToInt32 as the audit key, so that logging relies on
                    // Insert returning integer text.
                    strInsertedObject = Convert.ToString(service.Insert(varParentescos_Empleados));
                    // The audit entry is written only after the insert returned. It has the
                    // success flag true, no error text, and the serialized entity as its payload.
                    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strInsertedObject), BitacoraHelper.TypeSql.INSERT, "sp_InsParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // No record exists on this path, so the audit key is 0. The exception message
                    // is stored with the flag false. Exceptions other than ServiceException are
                    // not caught here and leave no audit entry.
                    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Return result to client
                return Request.CreateResponse(HttpStatusCode.OK, strInsertedObject, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens every model-state error into one list. The code takes ErrorMessage when
                // it is non-empty, otherwise the attached exception's message. A value that failed
                // type conversion usually has an empty ErrorMessage, so its exception text is used
                // instead.
                List<string> erros = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                // The invalid input is still audited, with key 0, the flag false, and the errors
                // joined by commas as the error text.
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), false, string.Join(",", erros.ToArray()));
                serviceBitacora.Insert(bitacora);

                // The service is never called on this path. The client gets 400 with the error
                // list as a JSON array.
                return Request.CreateResponse(HttpStatusCode.BadRequest, erros);
            }
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        // PUT Parentescos_Empleados/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Parentescos_Empleados varParentescos_Empleados)
        {
            // Update existing pattern
            if (ModelState.IsValid && id == varParentescos_Empleados.Folio)
            {
                // Update the object
                string strUpdatedObject = "-1";
                // This branch is reached only when the model is valid and the route id equals the
                // body's Folio. That is why the audit entries below can use id as the record key.
                try
                {
                    strUpdatedObject = Convert.ToString(service.Update(varParentescos_Empleados));
                    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // Return result to client
                return Request.CreateResponse(HttpStatusCode.OK, strUpdatedObject, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // The else branch also catches a valid model whose Folio differs from the route
                // id. For example, id 5 with Folio 6 gives an empty error list, so the client gets
                // 400 with [] and the audit error text is empty.
                List<string> erros = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados), false, string.Join(",", erros.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, erros);
            }
        }

        /// <summary>
        /// Delete takes only the key, so there is no model-state check. It still writes success and
        /// failure audit entries like the other write actions.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Update existing pattern
            // Update the object
            string strUpdatedObject = "-1";
            try
            {
                strUpdatedObject = Convert.ToString(service.Delete(id));
                // Serializing a bare int gives its JSON number, so id 7 is logged with the payload
                // 7.
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelParentescos_Empleados", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelParentescos_Empleados", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // Return result to client
            return Request.CreateResponse(HttpStatusCode.OK, strUpdatedObject, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Parentescos_Empleados varParentescos_Empleados_Datos_Generales)
        {
            // Unlike Put, there is no model-state check and no route id. The audit key is taken
            // from the body's Folio, and the entry is logged under the same procedure name as the
            // full update.
            string strUpdatedObject = "-1";
            try
            {
                strUpdatedObject = Convert.ToString(service.Update_Datos_Generales(varParentescos_Empleados_Datos_Generales));
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varParentescos_Empleados_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varParentescos_Empleados_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentescos_Empleados", new JavaScriptSerializer().Serialize(varParentescos_Empleados_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // Return result to client
            return Request.CreateResponse(HttpStatusCode.OK, strUpdatedObject, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Runs the paging query with a filter on Folio, asking for one row starting at row
            // index 1. First throws InvalidOperationException when nothing matches, and nothing
            // here catches it.
            Parentescos_Empleados parentescos_empleados = service.ListaSelAll(1, 1, "Parentescos_Empleados.Folio='" + id.ToString() + "'", "").Parentescos_Empleadoss.First();
            // Only Folio and Descripcion are copied into a fresh object, so every other property
            // is returned at its default value.
            Parentescos_Empleados ParentescosDatosGenrales = new Parentescos_Empleados
            {
                Folio = parentescos_empleados.Folio,
                Descripcion = parentescos_empleados.Descripcion
            };

            // Return result to client
            return Request.CreateResponse(HttpStatusCode.OK, ParentescosDatosGenrales, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Operation for Parentescos_Empleados
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Parentescos_EmpleadosGenerateID()
        {
            // Get new parentescos_empleados
            Parentescos_Empleados Parentescos_Empleados = new Parentescos_Empleados();

            // Insert the new object
            string strInsertedParentescos_EmpleadosID = "-1";

            // Generates a key by inserting a freshly constructed, empty entity and returning the
            // new key. Its audit entries use a procedure name of their own, which sets them apart
            // from ordinary inserts.
            try
            {
                strInsertedParentescos_EmpleadosID = Convert.ToString(service.Insert(Parentescos_Empleados));
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strInsertedParentescos_EmpleadosID), BitacoraHelper.TypeSql.INSERT, "sp_Parentescos_EmpleadosGenerateID", new JavaScriptSerializer().Serialize(Parentescos_Empleados), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                var bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Parentescos_EmpleadosGenerateID", new JavaScriptSerializer().Serialize(Parentescos_Empleados), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // Return result to client
            return Request.CreateResponse(HttpStatusCode.OK, strInsertedParentescos_EmpleadosID, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// This action carries no [Authorize]. Instead it exchanges the caller's user and password
        /// for an authentication header and calls the authorized GetAll route over HTTP.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient webClient = new WebClient();
            // The whole header collection is replaced by the one TokenManager returns, rather than
            // merged into it.
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // DownloadString sends a GET. A non-success status surfaces as a WebException, which
            // is not caught here.
            string JSON = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The list is deserialized and then serialized again through the JSON formatter, so
            // the client gets the list, not the raw upstream text.
            var searchTableJsonToArray = new JavaScriptSerializer().Deserialize<List<Parentescos_Empleados>>(JSON);
            return Request.CreateResponse(HttpStatusCode.OK, searchTableJsonToArray, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Targets the single-record Get route with the key as a query value.
            string JSON = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            // Deserializes into one entity rather than a list, matching the Get route's
            // single-object reply.
            var searchTableJsonToArray = new JavaScriptSerializer().Deserialize<Parentescos_Empleados>(JSON);
            return Request.CreateResponse(HttpStatusCode.OK, searchTableJsonToArray, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the reply as UTF-8 so that accented text survives. The other tunnels keep
            // WebClient's default encoding.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are percent-escaped and appended only when non-empty, so ListaSelAll
            // otherwise falls back to its empty defaults. For example, a Where of "Folio = 3" is
            // sent as "Folio%20%3D%203".
            string url = baseApi + ApiControllerUrl
                + "/ListaSelAll?startRowIndex=" + startRowIndex
                                         + "&maximumRows=" + maximumRows
                                         + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                                         + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            string result = webClient.DownloadString(url);

            // The upstream JSON is passed through untouched as text/plain, not parsed and
            // re-serialized like the other read tunnels.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Parentescos_Empleados emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the Post route's JSON formatter bind the body to the
            // entity.
            webClient.Headers["Content-Type"] = "application/json";
            string jsonDeSobregiro = new JavaScriptSerializer().Serialize(emp);
            // The raw reply text is wrapped again as a JSON string. If Post answers "12" with
            // quotes, the client receives that text escaped inside another JSON string.
            string respuesta = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), WebRequestMethods.Http.Post, jsonDeSobregiro);
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Parentescos_Empleados emp, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string jsonDeSobregiro = new JavaScriptSerializer().Serialize(emp);
            // Putting the body's Folio in the query keeps the route id equal to Folio, so the
            // remote Put passes its id check.
            string respuesta = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), WebRequestMethods.Http.Put, jsonDeSobregiro);  //HTTP PUT CON ADREESS COMO VARIABLE
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient();
            webClient.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString with the "DELETE" method and an empty body sends a DELETE request. The
            // key travels only in the query string.
            string respuesta = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", string.Empty);
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }
    }
}
