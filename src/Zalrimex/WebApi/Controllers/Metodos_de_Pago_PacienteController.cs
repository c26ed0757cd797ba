/*
 * Exposes authorized HTTP endpoints that read, page, insert, update and delete
 * Metodos_de_Pago_Paciente records through the injected service, and writes an audit entry through
 * the Spartan_Bitacora_SQL service after each write attempt. Reads pass straight to the service
 * and return its result as JSON. Write actions call the service first. They then build an entry
 * with BitacoraHelper.GetBitacora from the request, the fixed object_id, the record key, the
 * operation type, a procedure name and the JSON of the input, with a success flag and error text.
 * The tunnel actions at the end carry no Authorize attribute: they turn a user and password into
 * authentication headers, call this same controller over HTTP at the configured base address and
 * relay the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Metodos_de_Pago_Paciente;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Metodos_de_Pago_Paciente;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using oAuth.WebApi.Helpers;
using System.Net.Http.Headers;
using System.Web.Http.Controllers;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Nearly every action passes the JSON formatter to CreateResponse explicitly, so the body is
    /// JSON whatever the Accept header asks for; ListaSelAllTunnel is the one exception and returns
    /// text/plain.
    /// </summary>
    public class Metodos_de_Pago_PacienteController : BaseApiController
    {
        /// <summary>
        /// Data service used by every action outside the tunnel region; the tunnel actions reach it
        /// only indirectly, through HTTP calls back into this controller.
        /// </summary>
        private IMetodos_de_Pago_PacienteService service;
        /// <summary>
        /// Receives one audit entry per write attempt, whether the attempt succeeded, threw a
        /// ServiceException or failed model validation.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix for every tunnel URL; the tunnel actions append ApiControllerUrl and an action
        /// path to it directly, so the configured value must end with a slash for the joined
        /// address to be valid.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Passed unchanged as the object identifier of every audit entry this controller writes;
        /// being static, it is shared by all instances.
        /// </summary>
        private static int object_id = 44788;

        /// <summary>
        /// Static, so every instance shares it; each constructor assigns the same value again, and
        /// the tunnel actions read it to build their request paths.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Metodos_de_Pago_PacienteController(IMetodos_de_Pago_PacienteService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // When the DBBaseURL key is absent, AppSettings returns null and ToString throws a
            // NullReferenceException, so the controller cannot be constructed and no action runs.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Metodos_de_Pago_Paciente";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no not-found branch: whatever GetByKey returns is serialized with status
            // 200.
            Metodos_de_Pago_Paciente varMetodos_de_Pago_Paciente = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pago_Paciente, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var varMetodos_de_Pago_Pacientes = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pago_Pacientes, Configuration.Formatters.JsonFormatter);
        }

 
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and its total come from two separate service calls. RowCount is overwritten
            // by a count over the same where filter, so a pager gets both the current slice (for
            // example startRowIndex 1, maximumRows 10) and the full total. A change to the data
            // between the two calls can make the count disagree with the rows.
            Metodos_de_Pago_PacientePagingModel varMetodos_de_Pago_Paciente = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            varMetodos_de_Pago_Paciente.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pago_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var varMetodos_de_Pacientes = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pacientes, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API selects this overload over the parameterless GetAll when the request
            // supplies both where and order, and it passes them to the service unchanged.
            var varMetodos_de_Pago_Paciente = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pago_Paciente, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Metodos_de_Pago_Paciente varMetodos_de_Pago_Paciente)
        {
            // When model binding or validation fails, no insert is attempted; the audit entry and
            // 400 response below are produced instead.
            if (ModelState.IsValid)
            {
                string id = "-1";
                try
                {
                    // Convert.ToInt32 on the next statement parses this string back into the audit
                    // key, so Insert must produce a numeric value or the parse throws.
                    id = Convert.ToString(service.Insert(varMetodos_de_Pago_Paciente));
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    // A successful insert is logged with the new key, the procedure name and the
                    // full input serialized to JSON.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id),
                                                                                          BitacoraHelper.TypeSql.INSERT,
                                                                                          "sp_InsMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              varMetodos_de_Pago_Paciente),
                                                                                          true, null);

                    // The audit write is inside the try. If it throws a ServiceException after the
                    // row was inserted, the catch logs a second entry with key 0 and the client
                    // gets a 500 even though the record exists.
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);


                }
                catch (ServiceException ex)
                {
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    // Key 0 is logged here because the failed insert produced no key.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0,
                                                                                          BitacoraHelper.TypeSql.INSERT,
                                                                                          "sp_InsMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              varMetodos_de_Pago_Paciente),
                                                                                          true, null);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    // Only ServiceException is caught; any other exception type leaves the action
                    // without an audit entry.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

            
                // The new key is returned as a JSON string; an insert that produced 15 yields the
                // body "15".
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every model-state error into one list of messages. An error with an empty
            // message falls back to the message of its exception. Two errors "A" and "B" become
            // the list ["A","B"] in the response and the text "A,B" in the audit entry.
            var errors = ModelState.SelectMany(
                        m => m.Value.Errors.
                            Select(
                             err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            var oJavaScriptSerializerBP = new JavaScriptSerializer();
            // Validation failures are logged with key 0, the success flag false and the joined
            // error text.
            Spartan_Bitacora_SQL oSpartan_Bitacora_SQLBP = BitacoraHelper.GetBitacora(Request, object_id, 0,
                                                                                  BitacoraHelper.TypeSql.INSERT,
                                                                                  "sp_InsMetodos_de_Pago_Paciente",
                                                                                  oJavaScriptSerializerBP.Serialize(
                                                                                      varMetodos_de_Pago_Paciente),
                                                                                  false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(oSpartan_Bitacora_SQLBP);
            // The 400 body is the list of messages, not the joined string.
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Metodos_de_Pago_Paciente varMetodos_de_Pago_Paciente)
        {
            // The route id must equal the body's Folio. With id 5 and Folio 6 a valid model still
            // falls to the 400 branch, where the error list can be empty, so the client gets an
            // empty list and the audit error text is "".
            if ((ModelState.IsValid) && (id == varMetodos_de_Pago_Paciente.Folio))
            {
                string resultado = "-1";
                try
                {
                    // Whatever Update returns is turned into a string and sent back as the
                    // response body.
                    resultado = Convert.ToString(service.Update(varMetodos_de_Pago_Paciente));
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                          BitacoraHelper.TypeSql.UPDATE,
                                                                                          "sp_UpdMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              varMetodos_de_Pago_Paciente),
                                                                                          true, null);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                }
                catch (ServiceException ex)
                {
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    // Unlike the insert failure path, this entry keeps the route id and records
                    // the success flag false with the exception message.
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                          BitacoraHelper.TypeSql.UPDATE,
                                                                                          "sp_UpdMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              varMetodos_de_Pago_Paciente),
                                                                                          false, ex.Message);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

          

                // The OK body is the update result as a JSON string.
                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }

            var errors = ModelState.SelectMany(
                        m => m.Value.Errors.
                            Select(
                             err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            var oJavaScriptSerializerBP = new JavaScriptSerializer();
            Spartan_Bitacora_SQL oSpartan_Bitacora_SQLBP = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                  BitacoraHelper.TypeSql.UPDATE,
                                                                                  "sp_UpdMetodos_de_Pago_Paciente",
                                                                                  oJavaScriptSerializerBP.Serialize(
                                                                                      varMetodos_de_Pago_Paciente),
                                                                                  false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(oSpartan_Bitacora_SQLBP);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // For an int parameter, ModelState reflects only whether id could be bound from the
            // request.
            if (ModelState.IsValid)
            {
                string resultado = "-1";
                try
                {
                    // The delete result is stringified the same way as in Put and returned as the
                    // response body.
                    resultado = Convert.ToString(service.Delete(id));
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                          BitacoraHelper.TypeSql.DELETE,
                                                                                          "sp_DelMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              id),
                                                                                          true, null);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);

                }
                catch (ServiceException ex)
                {
                    var oJavaScriptSerializer = new JavaScriptSerializer();
                    Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                          BitacoraHelper.TypeSql.DELETE,
                                                                                          "sp_DelMetodos_de_Pago_Paciente",
                                                                                          oJavaScriptSerializer.Serialize(
                                                                                              id),
                                                                                          false, ex.Message);
                    serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

          

                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }

            // Same flattening as in Post and Put, here reporting why the id could not be bound.
            var errors = ModelState.SelectMany(
                        m => m.Value.Errors.
                            Select(
                             err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

            var oJavaScriptSerializerBP = new JavaScriptSerializer();
            Spartan_Bitacora_SQL oSpartan_Bitacora_SQLBP = BitacoraHelper.GetBitacora(Request, object_id, id,
                                                                                  BitacoraHelper.TypeSql.DELETE,
                                                                                  "sp_DelMetodos_de_Pago_Paciente",
                                                                                  oJavaScriptSerializerBP.Serialize(
                                                                                      id),
                                                                                  false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(oSpartan_Bitacora_SQLBP);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Metodos_de_Pago_Paciente varMetodos_de_Pago_Paciente_Datos_Generales)
        {
            // No ModelState check and no id match happen here. The audit key is taken from the
            // body's Folio, and the entry reuses the procedure name of the full Put, so the two
            // kinds of update look alike in the log.
            string resultado = "-1";

            try
            {
                // Only the general-data section is saved here, through the separate
                // Update_Datos_Generales service call.
                resultado = Convert.ToString(service.Update_Datos_Generales(varMetodos_de_Pago_Paciente_Datos_Generales));
                var oJavaScriptSerializer = new JavaScriptSerializer();
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varMetodos_de_Pago_Paciente_Datos_Generales.Folio,
                                                                                      BitacoraHelper.TypeSql.UPDATE,
                                                                                      "sp_UpdMetodos_de_Pago_Paciente",
                                                                                      oJavaScriptSerializer.Serialize(
                                                                                          varMetodos_de_Pago_Paciente_Datos_Generales),
                                                                                      true, null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                var oJavaScriptSerializer = new JavaScriptSerializer();
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, varMetodos_de_Pago_Paciente_Datos_Generales.Folio,
                                                                                      BitacoraHelper.TypeSql.UPDATE,
                                                                                      "sp_UpdMetodos_de_Pago_Paciente",
                                                                                      oJavaScriptSerializer.Serialize(
                                                                                          varMetodos_de_Pago_Paciente_Datos_Generales),
                                                                                      false, ex.Message);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
         

            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a filter from the id and asks for one row starting at index 1; id 7 gives the
            // filter Metodos_de_Pago_Paciente.Folio='7'. First throws InvalidOperationException
            // when no row matches, so a missing record produces an error response rather than a
            // 404.
            Metodos_de_Pago_Paciente varMetodos_de_Pago_Paciente = service.ListaSelAll(1, 1, "Metodos_de_Pago_Paciente.Folio='" + id.ToString() + "'", "").Metodos_de_Pago_Pacientes.First();
            // Copies only the general-data fields into a fresh object, leaving all other
            // properties at their defaults so the response carries just that section.
            var varMetodos_de_Pago_Paciente_Datos_Generales = new Metodos_de_Pago_Paciente()
            {

                Folio = varMetodos_de_Pago_Paciente.Folio,
                Fecha_de_Registro = varMetodos_de_Pago_Paciente.Fecha_de_Registro,
                Hora_de_Registro = varMetodos_de_Pago_Paciente.Hora_de_Registro,
                Usuario_que_Registra = varMetodos_de_Pago_Paciente.Usuario_que_Registra,
                Usuario_que_Registra_Spartan_User = varMetodos_de_Pago_Paciente.Usuario_que_Registra_Spartan_User,
                Paciente = varMetodos_de_Pago_Paciente.Paciente,
                Paciente_Spartan_User = varMetodos_de_Pago_Paciente.Paciente_Spartan_User
            };
            return Request.CreateResponse(HttpStatusCode.OK, varMetodos_de_Pago_Paciente_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Metodos_de_Pago_PacienteGenerateID()
        {
            // An empty entity is inserted only to obtain a new key. Because this is an HttpGet
            // action, every call creates a row.
            var varMetodos_de_Pago_Paciente = new Metodos_de_Pago_Paciente();
            string id = "-1";
            try
            {
                id = Convert.ToString(service.Insert(varMetodos_de_Pago_Paciente));
                var oJavaScriptSerializer = new JavaScriptSerializer();
                // The audit entry names the GenerateID procedure rather than the regular insert
                // procedure.
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id),
                                                                                      BitacoraHelper.TypeSql.INSERT,
                                                                                      "sp_Metodos_de_Pago_PacienteGenerateID",
                                                                                      oJavaScriptSerializer.Serialize(
                                                                                          varMetodos_de_Pago_Paciente),
                                                                                      true, null);

                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
            }
            catch (ServiceException ex)
            {
                var oJavaScriptSerializer = new JavaScriptSerializer();
                // Logged with key 0 because no key was produced.
                Spartan_Bitacora_SQL oSpartan_Bitacora_SQL = BitacoraHelper.GetBitacora(Request, object_id, 0,
                                                                                      BitacoraHelper.TypeSql.INSERT,
                                                                                      "sp_Metodos_de_Pago_PacienteGenerateID",
                                                                                      oJavaScriptSerializer.Serialize(
                                                                                          varMetodos_de_Pago_Paciente),
                                                                                      true, null);
                serviceBitacora.Insert(oSpartan_Bitacora_SQL);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }


            // Returns the generated key as a JSON string, in the same form as Post.
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        #region Tunnlet Commands
        /// <summary>
        /// The tunnel actions carry no Authorize attribute. Each turns the supplied user and
        /// password into authentication headers through TokenManager, then calls the matching
        /// authorized action over HTTP.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Assigning Headers replaces the client's header collection with the one TokenManager
            // builds.
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };

            // WebClient throws a WebException for an error status from the downstream call, and
            // nothing here catches it. On success the list is deserialized and serialized again,
            // so the client receives the same shape GetAll produces.
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var json_serializer = new JavaScriptSerializer();
            var routes_list =
            json_serializer.Deserialize<List<Metodos_de_Pago_Paciente>>(responseString);

            return Request.CreateResponse(HttpStatusCode.OK, routes_list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // The id goes in the query string of the downstream Get; the single object is
            // deserialized and returned again as JSON.
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var json_serializer = new JavaScriptSerializer();
            var routes_list =
            json_serializer.Deserialize<Metodos_de_Pago_Paciente>(responseString);
            return Request.CreateResponse(HttpStatusCode.OK, routes_list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Only this tunnel action sets UTF-8 for decoding, so non-ASCII text in the paged
            // result is read correctly; the other tunnel actions use the WebClient default
            // encoding.
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            };
            // Empty filters are left out, and non-empty ones are escaped; a Where of Folio=3 is
            // sent as &Where=Folio%3D3.
            string responseString = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The downstream JSON, including RowCount, is returned unchanged as text/plain instead
            // of being deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(responseString, System.Text.Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Metodos_de_Pago_Paciente emp, string user, string password)
        {
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // Set after the Headers assignment, because setting it before would be lost when the
            // collection is replaced.
            client.Headers["Content-Type"] = "application/json";
            string inputJson = (new JavaScriptSerializer()).Serialize(emp);
            // The body returned by Post is already JSON, for example "15" with its quotes, so
            // passing it through the JSON formatter wraps it as a JSON string a second time.
            string responseString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", inputJson);
            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Metodos_de_Pago_Paciente emp, string user, string password)
        {
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            client.Headers["Content-Type"] = "application/json";
            string inputJson = (new JavaScriptSerializer()).Serialize(emp);
            // The route id is taken from emp.Folio, which satisfies the id-equals-Folio check in
            // Put.
            string responseString = client.UploadString(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString(), "PUT", inputJson);
            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var client = new System.Net.WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };


            // The Content-Type header is set here as well, even though the request body is empty.
            client.Headers["Content-Type"] = "application/json";

            // UploadString is used because it lets the verb be set to DELETE; the body is an empty
            // string, and the key travels in the query.
            string responseString = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, responseString, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
