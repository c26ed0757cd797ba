/*
 * Exposes the Dificultad_de_platillos entity over ASP.NET Web API. Read actions pass their
 * arguments straight to the injected IDificultad_de_platillosService and return its result as
 * JSON. Write actions call the service, then write an audit record through
 * ISpartan_Bitacora_SQLService. BitacoraHelper.GetBitacora builds that record from the request,
 * object_id, the affected key, the operation type, a stored-procedure name and the input
 * serialized to JSON. A ServiceException from a write is logged and then answered with 500 and its
 * message, while invalid model state in Post and Put becomes a 400 listing the errors. The Tunnel
 * actions call this same API over HTTP with WebClient, so they depend on baseApi and
 * ApiControllerUrl as set by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Script.Serialization;
using System.Linq;
using Zalrimex.Core.Classes.Dificultad_de_platillos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;
using System.Text;
using Zalrimex.Services.Dificultad_de_platillos;
using Zalrimex.Services.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{

    /// <summary>
    /// Both services come only through the constructor, so Web API must be able to resolve
    /// IDificultad_de_platillosService and ISpartan_Bitacora_SQLService when it creates this
    /// controller.
    /// </summary>
    public class Dificultad_de_platillosController : BaseApiController
    {
        /// <summary>
        /// Used by every action outside the Tunnel region and never reassigned after construction.
        /// </summary>
        IDificultad_de_platillosService service;
        /// <summary>
        /// Receives one audit record per write attempt, whether it succeeds, fails with a
        /// ServiceException or is rejected by validation; read actions write nothing here.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Tunnel actions join this directly to ApiControllerUrl by string concatenation, so the
        /// configured value needs a trailing slash for the combined address to be well formed.
        /// </summary>
        public string baseApi; // Endpoint Actual
        /// <summary>
        /// Static, so every controller instance shares one value; each constructor call sets it
        /// again to the same relative path.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Identifies this entity in every audit record; it is the second argument of each
        /// GetBitacora call.
        /// </summary>
        private static int object_id = 43964;

        /// <summary>
        /// Constructor of the BLL+Cache WebAPI.
        /// </summary>
        /// <param name="service">Dificultad_de_platillos service que resolverá las consultas a BaseDatos.</param>        
        /// <param name="bitacoraService">Spartan_Bitacora_SQL service que resolverá las consultas a BaseDatos.</param>        
        public Dificultad_de_platillosController(IDificultad_de_platillosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString on a missing DBBaseURL setting throws NullReferenceException, so without
            // that key the controller cannot be built and no action runs.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Tunnel actions build their target URLs from this value, so it has to be set before
            // any of them runs.
            ApiControllerUrl = "api/Dificultad_de_platillos";
        }

        /// <summary>
        /// Gets the Dificultad_de_platillos entity based on the id provided .
        /// </summary>
        /// <param name="id">Primary key of the Dificultad_de_platillos.<see>
        ///                                                                  <cref>int</cref>
        ///                                                              </see>
        /// </param>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag goes to GetByKey unchanged; whatever the service returns for an
            // unknown key is sent with status 200, because this action sets no 404 itself.
            Dificultad_de_platillos varDificultad_de_platillos = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// It brings all the records of Dificultad_de_platillos entity.
        /// </summary>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list, read with the same false flag as Get.
            System.Collections.Generic.IList<Dificultad_de_platillos> varDificultad_de_platillos = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// It brings all the records of Dificultad_de_platillos entity that satisfy the conditions of the search (Paging).
        /// </summary>
        /// <param name="startRowIndex">Index from which to start the search. <see>
        ///                                                                       <cref>Int32</cref>
        ///                                                                   </see>
        /// </param>
        /// <param name="maximumRows">Maximum of rows that the search will bring. <see>
        ///                                                                            <cref>Int32</cref>
        ///                                                                        </see>
        /// </param>
        /// <param name="where">Conditions of the search. <see>
        ///                                                   <cref>string</cref>
        ///                                               </see>
        /// </param>        
        /// <param name="order">Order of the result of the search. <see>
        ///                                                             <cref>string</cref>
        ///                                                         </see>
        /// </param>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page of rows comes from one service call and the total from a second one.
            Dificultad_de_platillosPagingModel lista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // ListaSelAllCount gets the same where filter but no paging, so RowCount counts all
            // matching rows; for example, 10 requested rows over 35 matches return one page with
            // RowCount 35.
            lista.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Same response shape as GetAll, but the rows come from SelAllComplete.
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Dificultad_de_platillos> varDificultad_de_platillos = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// It brings all the records of Dificultad_de_platillos entity, based on the settings given as arguments.
        /// </summary>
        /// <param name="where">Conditions of the search. <see>
        ///                                                   <cref>string</cref>
        ///                                               </see>
        /// </param>        
        /// <param name="order">Order of the result of the search. <see>
        ///                                                             <cref>string</cref>
        ///                                                         </see>
        /// </param>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // where and order reach the service unchanged; this action builds no filter of its
            // own.
            System.Collections.Generic.IList<Dificultad_de_platillos> varDificultad_de_platillos = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Inserts records into Dificultad_de_platillos.
        /// </summary>
        /// <param name="varDificultad_de_platillos">Zalrimex.Core.Classes.Dificultad_de_platillos required to insert.<see>
        ///                                                                                                <cref>Zalrimex.Core.Classes.Dificultad_de_platillos</cref>
        ///                                                                                            </see>
        /// </param>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Post(Dificultad_de_platillos varDificultad_de_platillos)
        {
            // Valid input is inserted; invalid input is audited and answered with 400 without
            // service.Insert being called.
            if (ModelState.IsValid)
            {
                // Overwritten by the insert result; on failure the catch returns before this value
                // is used.
                string returnData = "-1";
                try
                {
                    // The insert result becomes the response body and, parsed with
                    // Convert.ToInt32, the key in the audit record; a result of 12 is returned as
                    // "12" and logged against key 12.
                    returnData = Convert.ToString(service.Insert(varDificultad_de_platillos));
                    // Registro en bitácora
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(returnData), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), true, null);
                    // Written only after Insert returns, so the record carries the new key.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException servEx)
                {
                    // Registro en bitácora
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), true, null);
                    // The failure record uses key 0 because no new id exists, and it is written
                    // before the 500 response so the failed attempt is still kept.
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
                }
                // The key goes out as a JSON string value, not as a number.
                return Request.CreateResponse(HttpStatusCode.OK, returnData, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every error of every ModelState entry into one list, taking each
                // error's message or, when it is empty, its exception's message; the list is the
                // 400 body and, comma-joined, the audit error text.
                List<string> modelStateErrors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Rejected input is audited with key 0 and the false flag before the 400 goes out.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), false, String.Join(",", modelStateErrors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, modelStateErrors);
            }
        }

        /// <summary>
        /// Updates record (s) in Dificultad_de_platillos.
        /// </summary>
        /// <param name="id">Primary Key required to update the record in the database.<see>
        ///                                                                                  <cref>int</cref>
        ///                                                                              </see>
        /// </param>
        /// <param name="varDificultad_de_platillos">Entity of Dificultad_de_platillos.cs required to update.<see>
        ///                                                                                   <cref>Dificultad_de_platillos</cref>
        ///                                                                               </see>
        /// </param>
        /// <returns>APIDataObject of Dificultad_de_platillos.<see>
        ///                                                       <cref>APIDataObject</cref>
        ///                                                   </see>
        /// </returns>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put(int id, Dificultad_de_platillos varDificultad_de_platillos)
        {
            // A body whose Clave differs from the route id also goes to the else branch; for
            // example, id 5 with Clave 7 is never updated and gets a 400.
            if (ModelState.IsValid && id == varDificultad_de_platillos.Clave)
            {
                string returnData = "-1";
                try
                {
                    // The audit record uses the route id, which equals Clave at this point.
                    returnData = Convert.ToString(service.Update(varDificultad_de_platillos));
                    // Registro en bitácora
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException servEx)
                {
                    // Registro en bitácora
                    Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), false, servEx.Message);
                    // Failure is audited with the false flag and the exception message before the
                    // 500 is returned.
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, returnData, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Built the same way as in Post; when the only problem is the id mismatch,
                // ModelState holds no errors, so the client gets a 400 with an empty array.
                List<string> modelStateErrors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

                // Logged against the route id, not against Clave.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), false, String.Join(",", modelStateErrors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, modelStateErrors);
            }
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // No model validation in this action: the id goes straight to service.Delete.
            string returnData = "-1";
            try
            {
                returnData = Convert.ToString(service.Delete(id));
                // Registro en bitácora
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDificultad_de_platillos", new JavaScriptSerializer().Serialize(id), true, null);
                // The audit payload is just the id serialized to JSON, since no entity is
                // received.
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException servEx)
            {
                // Registro en bitácora
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDificultad_de_platillos", new JavaScriptSerializer().Serialize(id), false, servEx.Message);
                // A failed delete is audited with the exception message and answered with 500.
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnData, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action has no route id and no model-state check; the key written to the
        /// audit record comes from the body's Clave.
        /// </summary>
        [System.Web.Http.Authorize]
        [System.Web.Http.HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Dificultad_de_platillos varDificultad_de_platillos_Datos_Generales)
        {
            string returnData = "-1";
            try
            {
                // Update_Datos_Generales receives the whole entity; which columns it writes is up
                // to the service.
                returnData = Convert.ToString(service.Update_Datos_Generales(varDificultad_de_platillos_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varDificultad_de_platillos_Datos_Generales.Clave, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos_Datos_Generales), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException servEx)
            {
                // Audit records here use the same stored-procedure name as Put.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, varDificultad_de_platillos_Datos_Generales.Clave, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDificultad_de_platillos", new JavaScriptSerializer().Serialize(varDificultad_de_platillos_Datos_Generales), false, servEx.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, returnData, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Returns only the fields of the Datos_Generales group for one key.
        /// </summary>
        [System.Web.Http.Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads one row through the paging query with a filter built from the id, so id 8
            // gives Dificultad_de_platillos.Clave='8'; First throws InvalidOperationException when
            // no row matches.
            Dificultad_de_platillos varDificultad_de_platillos_temp = service.ListaSelAll(1, 1, "Dificultad_de_platillos.Clave='" + id.ToString() + "'", "").Dificultad_de_platilloss.First();
            // Only Clave and Categoria are copied into a fresh entity, so every other property in
            // the response keeps its default value.
            Dificultad_de_platillos varDificultad_de_platillos = new Dificultad_de_platillos();
            varDificultad_de_platillos.Clave = varDificultad_de_platillos_temp.Clave;
            varDificultad_de_platillos.Categoria = varDificultad_de_platillos_temp.Categoria;
            
            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.Authorize]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage Dificultad_de_platillosGenerateID()
        {
            // An entity with only default values is inserted, so the service creates a row and
            // hands back its new key.
            Dificultad_de_platillos varDificultad_de_platillos = new Dificultad_de_platillos();
            string returnData = "-1";
            try
            {
                returnData = Convert.ToString(service.Insert(varDificultad_de_platillos));

                // The parsed new key is the audit key, as in Post.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(returnData), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Dificultad_de_platillosGenerateID", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException servEx)
            {
                // Key 0 is logged because no row was created.
                Spartan_Bitacora_SQL bitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Dificultad_de_platillosGenerateID", new JavaScriptSerializer().Serialize(varDificultad_de_platillos), true, null);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, servEx.Message);
            }
            // The new key goes out as a JSON string value.
            return Request.CreateResponse(HttpStatusCode.OK, returnData, Configuration.Formatters.JsonFormatter);
        }
        #region Tunnel
        /// <summary>
        /// Calls this API's GetAll over HTTP with headers that TokenManager builds from user and
        /// password, then deserializes the list and sends it back as JSON.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wb = new WebClient();

            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The address is baseApi followed by api/Dificultad_de_platillos/GetAll;
            // DownloadString throws WebException on an error status, and this action does not
            // catch it.
            string resultJSON = wb.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            List<Dificultad_de_platillos> lstDificultad_de_platillos =
                serializer.Deserialize<List<Dificultad_de_platillos>>(resultJSON);

            return Request.CreateResponse(HttpStatusCode.OK, lstDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Same round trip as GetAllTunnel, but for a single entity.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wb = new WebClient();

            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The id goes into the query string so the call reaches the authorized Get action.
            string resultJSON = wb.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Dificultad_de_platillos varDificultad_de_platillos =
                serializer.Deserialize<Dificultad_de_platillos>(resultJSON);

            return Request.CreateResponse(HttpStatusCode.OK, varDificultad_de_platillos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards a paged query and returns the target's JSON text unchanged.
        /// </summary>
        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this Tunnel action sets UTF-8, so non-ASCII text in the paged JSON decodes
            // correctly; the other reads keep WebClient's default encoding.
            wb.Encoding = Encoding.UTF8;
            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString, so spaces, quotes or & cannot split the query; for example,
            // Where Clave=3 becomes &Where=Clave%3D3.
            string resultJSON = wb.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Sent as text/plain without deserializing, unlike the other Tunnel reads.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(resultJSON, Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Posts the serialized entity to Post, which does its own validation and auditing.
        /// </summary>
        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Dificultad_de_platillos emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is assigned, because that assignment replaces the
            // whole header collection.
            wb.Headers["Content-Type"] = "application/json";

            string jsonEmp = new JavaScriptSerializer().Serialize(emp);
            // The target's reply is already JSON text and is serialized again here as a string
            // value.
            string result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonEmp);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards an update to Put, using the entity's own key as the id.
        /// </summary>
        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Dificultad_de_platillos emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wb.Headers["Content-Type"] = "application/json";

            string jsonEmp = new JavaScriptSerializer().Serialize(emp);

            // The query id comes from emp.Clave, so Put's id-equals-Clave check passes for the
            // forwarded body.
            string result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", jsonEmp);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards a delete to the Delete action.
        /// </summary>
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            wb.Headers["Content-Type"] = "application/json";


            // UploadString with the DELETE verb and an empty body reaches Delete; any error status
            // surfaces as an uncaught WebException.
            string result = wb.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
